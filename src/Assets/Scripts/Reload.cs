/*
 * Toggles a magazine out and in by playing Animation clips named from imePuske. A toggle comes
 * from a touch on this object or dugme, or from a magazineClick call. Disable pulls it out and
 * Enable puts it back, and both set the static Repertir.outMagazin and Prebacaj.magOut that other
 * scripts read. Enable also refills Prebacaj.countt from GlobalTime.Count. Each toggle starts
 * DisableClick, which blocks further toggles for 0.7 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[Serializable]
public class Reload : MonoBehaviour
{
    private GameObject magBullet;
    private Animation anim;
    private bool isOpen;
    private AudioSource MagSoundOut;
    private AudioSource MagSoundIn;
    private GlobalTime myglobalTime;
    private Text TextBulletInfo;
    private bool disableM;
    /// <summary>
    /// Start overwrites any Inspector value with prebacaj.ImePuske, so the clips must be named that
    /// prefix plus SanzerOut and SanzerIn.
    /// </summary>
    public String imePuske;
    private Prebacaj prebacaj;
    private Repertir repertir;

    /// <summary>
    /// Static, so one DisableTouch call pauses touch input for every Reload instance at once.
    /// </summary>
    [NonSerialized]
    public static Boolean isOptions;
    public GameObject dugme;

    
    /// <summary>
    /// Every reference is found by tag or hierarchy path, so the scene needs objects tagged ok,
    /// rep, text and magazin bullet plus the sounds children, or GetComponent on a null result
    /// throws.
    /// </summary>
    public virtual void Start()
    {
        prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        imePuske = prebacaj.ImePuske;
        isOptions = false;
        disableM = false;
        anim = GetComponent<Animation>();
        MagSoundIn = GameObject.Find("sounds/mag in").GetComponent<AudioSource>();
        MagSoundOut = GameObject.Find("sounds/mag out").GetComponent<AudioSource>();
        magBullet = GameObject.FindGameObjectWithTag("magazin bullet");
        myglobalTime = GameObject.FindGameObjectWithTag("ok").GetComponent<GlobalTime>();
        repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
        TextBulletInfo = GameObject.FindGameObjectWithTag("text").GetComponent<Text>();
    }

    
    public virtual void Update()
    {

        if (isOptions == false)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.touches[0];
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit, 1000))
                {
                    if (hit.collider.gameObject == this.gameObject || hit.collider.gameObject == dugme.gameObject)
                    {

                        switch (touch.phase)
                        {
                            // Only the Began phase acts, so a held touch toggles once; while
                            // disableM is set the tap is ignored.
                            case TouchPhase.Began:
                                if (disableM == false)
                                {

                                    if (isOpen == false)
                                        Disable();
                                    else
                                        StartCoroutine(Enable());
                                }
                                else
                                    break;
                                break;
                        }
                    }

                }
            }
        }

    }
    public virtual void Disable()
    {
        isOpen = true;
        // Speed and time are reset because Enable leaves this clip set to run backwards from its
        // end.
        anim[imePuske + "SanzerOut"].speed = 1;
        anim[imePuske + "SanzerOut"].time = 0;
        anim.Play(imePuske + "SanzerOut");
        Repertir.outMagazin = true;
        Prebacaj.magOut = true;
        StartCoroutine(DisableClick());
    }

    public virtual void magazineClick()
    {
        if (isOptions == false && disableM == false)
        {

            if (isOpen == false)
                Disable();
            else
                StartCoroutine(Enable());
        }
    }

    public virtual IEnumerator Enable()
    {
        isOpen = false;
        anim[imePuske + "SanzerOut"].speed = -1;
        anim[imePuske + "SanzerOut"].time = anim[imePuske + "SanzerOut"].length;
        anim.Play(imePuske + "SanzerIn");
        // The flags and count change only after this 0.5 s wait, so the gun stays marked as
        // magazine-out while the in animation runs.
        yield return new WaitForSeconds(0.5f);
        Prebacaj.countt = myglobalTime.Count;
        Repertir.outMagazin = false;
        Prebacaj.magOut = false;
        TextBulletInfo.text = "x " + myglobalTime.Count;
        StartCoroutine(DisableClick());
    }

    private IEnumerator DisableClick()
    {
        disableM = true;
        yield return new WaitForSeconds(0.7f);
        disableM = false;
    }

    public virtual void PlaySoundIn()
    {
        MagSoundIn.Play();
    }

    public virtual void PlaySoundOut()
    {
        MagSoundOut.Play();
    }

    public virtual void DisableTouch(Boolean setBool)
    {
        isOptions = setBool;
    }

    /// <summary>
    /// When the shared count is zero, hides the round graphic and clears Repertir.firstTimeRep so
    /// the next pull does not eject and use a round.
    /// </summary>
    public virtual void CheckForCount()
    {
        if (Prebacaj.countt == 0)
        {
            magBullet.SetActive(false);
            Repertir.firstTimeRep = false;	
        }
    }

    public virtual void SetActive()
    {
        magBullet.SetActive(true);
    }
}
