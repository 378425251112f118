/*
 * Steps a shared position counter on each tap and plays the matching animations. A Began touch on
 * this object is handled while Prebacaj.isOptions is false. It disables the SmithtRep component on
 * the rep object when the revolver has a hammer, then calls PlayAnim. PlayAnim restarts the
 * lrcbure1 state and steps Prebacaj.posCount through 1 to 5 and back to 1. It pushes the same
 * value to bureAnimator's PosCount parameter.
 */
using UnityEngine;
using System;

[Serializable]
public class SmithPlayAnim : MonoBehaviour
{
    private Animator animBure;
    private Prebacaj preb;
    private SmithBureRotate rotate;
    private GameObject bureImage;

    [NonSerialized]
    public static Boolean locked;
    private GameObject hammer;
    public AudioSource SpinSound;
    public Animator bureAnimator;

    
    public virtual void Start()
    {
        this.animBure = this.GetComponent<Animator>();
        hammer = GameObject.FindGameObjectWithTag("rep");
        bureImage = GameObject.FindGameObjectWithTag("burence image");
        preb = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        rotate = GameObject.FindGameObjectWithTag("burence image").GetComponent<SmithBureRotate>();
    }

    
    public virtual void Update()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit, 1000))
                if (hit.collider.gameObject == this.gameObject)
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            // Repertir holds Prebacaj.isOptions true during its pull cycle, so
                            // taps in that time are ignored.
                            if (Prebacaj.isOptions == false)

                            {
                                if (preb.revolver.withHammer == true)
                                    hammer.GetComponent<SmithtRep>().enabled = false;

                                PlayAnim();
                            }

                            break;
                    }
        }
    }

    public virtual void PlayAnim()
    {
        // Layer 0 at normalized time 0 restarts the state even if it is already playing.
        this.animBure.Play("lrcbure1", 0, 0.0f);
        // Example: posCount 5 wraps to 1. A value outside 1 to 5, such as 0, matches no branch and
        // is left unchanged, so nothing advances.
        int position = Prebacaj.posCount;
        if(position == 1)
        {
            Prebacaj.posCount = 2;
            bureAnimator.SetInteger("PosCount", 2);
        }
        else if (position == 2)
        {
            Prebacaj.posCount = 3;
            bureAnimator.SetInteger("PosCount", 3);
        }
        else if (position == 3)
        {
            Prebacaj.posCount = 4;
            bureAnimator.SetInteger("PosCount", 4);
        }
        else if (position == 4)
        {
            Prebacaj.posCount = 5;
            bureAnimator.SetInteger("PosCount", 5);
        }
        else if (position == 5)
        {
            Prebacaj.posCount = 1;
            bureAnimator.SetInteger("PosCount", 1);
        }
    }

    public virtual void PlaySound()
    {
        SpinSound.Play();
    }
}
