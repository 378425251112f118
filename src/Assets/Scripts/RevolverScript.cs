/*
 * Holds the revolver's sound effects and the sprite objects in kapisle. Small public methods play
 * each sound or show and hide those sprites, and there is no per-frame work.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class RevolverScript : MonoBehaviour
{
    private Animation bulletsResetAnim;
    public GameObject[] kapisle;
    public Text textColor;
    private AudioSource bulletIn;
    private AudioSource Shelldrop;
    private AudioSource revclosechamber;
    private AudioSource revOpenchamber;

    
    public virtual void Start()
    {
        bulletIn = GameObject.Find("sounds/bullet in").GetComponent<AudioSource>();
        Shelldrop = GameObject.Find("sounds/shell drop").GetComponent<AudioSource>();
        revclosechamber = GameObject.Find("sounds/rev close chamber").GetComponent<AudioSource>();
        revOpenchamber = GameObject.Find("sounds/rev open chamber").GetComponent<AudioSource>();
    }

    
    public virtual void Update()
    {
    }

    public virtual void RRbulletsOff()
    {
        // Hides every sprite in kapisle; RRbulletsOn then shows one by index, so it needs 0 <=
        // broj < kapisle.Length.
        for (int i = 0; i < kapisle.Length; i++)
            kapisle[i].GetComponent<SpriteRenderer>().enabled = false;

    }

    public virtual void RRbulletsOn(int broj)
    {
        kapisle[broj].GetComponent<SpriteRenderer>().enabled = true;
    }

    public virtual void BulletIn()
    {
        bulletIn.Play();
    }

    public virtual void revCloseChamber()
    {
        revclosechamber.Play();
    }

    public virtual void revOpenChamber()
    {
        revOpenchamber.Play();
    }

    public virtual void ShellDrop()
    {
        // PlayOneShot lets overlapping drops sound together instead of restarting the clip as Play
        // would.
        Shelldrop.PlayOneShot(Shelldrop.clip, 1);
    }
}
