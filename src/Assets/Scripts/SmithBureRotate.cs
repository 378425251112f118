/*
 * Forwards integers to this object's Animator: RotateWhell sets the PosCount parameter and
 * RotateWhellRulet sets rulet, leaving transitions to the Animator controller.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class SmithBureRotate : MonoBehaviour
{
    public GameObject bullet1;
    public GameObject bullet2;
    public GameObject bullet3;
    public GameObject bullet4;
    public GameObject bullet5;
    public GameObject bullet6;
    public Text text1;
    /// <summary>
    /// Cached in Start, so the Rotate methods must not be called before Start runs.
    /// </summary>
    private Animator animtor;

    
    public virtual void Start()
    {
        this.animtor = this.GetComponent<Animator>();
    }

    
    public virtual void Update()
    {
    }

    public virtual void RotateWhell(Int32 broj)
    {
        this.animtor.SetInteger("PosCount", broj);
    }

    public virtual void RotateWhellRulet(Int32 broj1)
    {
        this.animtor.SetInteger("rulet", broj1);
    }
}
