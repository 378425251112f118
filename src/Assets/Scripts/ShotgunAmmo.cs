/*
 * Loads shotgun shells by touch. A ray from the options camera that hits this object, while the
 * rep-tagged object sits at x 0, calls TestAnimClone. That raises Prebacaj.countt by one up to six
 * and updates the bullet text. It also spawns a shell prefab that plays its load animation and is
 * destroyed after 4.03 s. The delay flag is cleared on each load and restored by myWait 0.3 s
 * later, which spaces out loads while a finger stays down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

[Serializable]
public class ShotgunAmmo : MonoBehaviour
{
    private Animation animationAmmo;
    private Text text;
    private Camera cameraOptions;
    public Transform point;
    public Transform shellPrefab;
    public Boolean delay;
    private Prebacaj prebacaj;
    private GameObject rep;

    public ShotgunAmmo()
    {
        this.delay = true;
    }

    [NonSerialized]
    public static Boolean isOptions;

    
    public virtual void Start()
    {
        this.delay = true;
        isOptions = false;
        this.animationAmmo = this.GetComponent<Animation>();
        this.prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        text = GameObject.Find("Canvas/BulletInfoText").GetComponent<Text>();
        this.rep = GameObject.FindGameObjectWithTag("rep");
        this.cameraOptions = GameObject.FindGameObjectWithTag("camera options").GetComponent<Camera>();
    }

    
    /// <summary>
    /// Runs per physics step and ignores touch phase, so a held touch keeps hitting; only delay
    /// spaces the loads out.
    /// </summary>
    public virtual void FixedUpdate()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            Ray ray = cameraOptions.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit, 1000))
                if (hit.collider.gameObject == this.gameObject)
                    if (this.rep.transform.position.x == 0)
                        TestAnimClone();
        }
    }

    public virtual void TestAnimClone()
    {
        // Example: countt 5 becomes 6 and shows x 6; at 6 further taps do nothing.
        if (Prebacaj.countt < 6 && delay)
        {
            delay = false;
            Prebacaj.countt++;


            text.text = "x " + Prebacaj.countt;
            Transform itemClone = Instantiate(shellPrefab, point.position, point.rotation) as Transform;
            Animation animationClone = itemClone.GetComponent<Animation>();
            animationClone.Play("shotgun ammo in");
            Destroy(itemClone.gameObject, 4.03f);
            StartCoroutine(myWait());
        }
    }

    public virtual IEnumerator myWait()
    {
        yield return new WaitForSeconds(0.3f);
        delay = true;
    }

    public virtual void DisableTouch(Boolean setBool)
    {
        isOptions = setBool;
    }
}
