/*
 * Moves a slide or hammer that the player pulls by touch, and shows rounds being ejected and
 * loaded. A Began touch on this object calls DetectTargetPos. It either slides the object to
 * pointB and back with MoveObject, or on a revolver rotates this object and the ok object with
 * RotateObject and RotateOk. MoveObject reads the static outMagazin, firstTimeRep and
 * Prebacaj.countt to eject a round and use ammo. It also slides a new round in with BulletIn and
 * sets Prebacaj.readyToFire. Start resets the shared static flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;

[Serializable]
public class Repertir : MonoBehaviour
{
    /// <summary>
    /// Copied into the static horizontalLimit in Start; pointB lies this far left of the starting
    /// x.
    /// </summary>
    public float horizontalLimitSet;
    /// <summary>
    /// How far below its resting local y the round starts when BulletIn slides it up.
    /// </summary>
    public float bulletInValue;
    private AudioSource repPull;
    private AudioSource repRealease;
    private bool repPullBool;
    private bool repRealeaseBool;
    private Vector3 pointA;
    private Vector3 pointB;
    private bool isTouching;
    public bool isShotgun;
    public GlobalTime myglobalTime;
    private GameObject bullet;

    /// <summary>
    /// Set on each frame of the revolver rotation coroutines; in this script it is cleared only in
    /// Start, so after a revolver pull further touches here no longer call DetectTargetPos.
    /// </summary>
    [NonSerialized]
    public static Boolean lockedTouch;
    [NonSerialized]
    public static Single horizontalLimit;
    [NonSerialized]
    public static Single horizontalLimitDefault;
    private GameObject ejectBullet;
    private GameObject ejectShell;
    /// <summary>
    /// When true, the next slide pull ejects the shown round and uses one from the count;
    /// MoveObject sets it again at the end of a normal cycle.
    /// </summary>
    [NonSerialized]
    public static Boolean firstTimeRep;
    private Prebacaj prebacaj;
    private Text text;
    private Vector3 startPosB;
    private Vector3 EndPos;

    public Repertir()
    {
        this.repRealeaseBool = true;
        this.isTouching = true;
    }

    [NonSerialized]
    public static Boolean isOptions;
    /// <summary>
    /// Set by Reload while the magazine is out; a pull then ejects a round without loading a new
    /// one.
    /// </summary>
    [NonSerialized]
    public static Boolean outMagazin;
    public bool isRevolver;
    private GameObject ok;
    private float clampedz;
    private Quaternion rotateTo;
    private Quaternion rotateFrom;

    
    public virtual void Start()
    {
        if (this.isRevolver == true)
        {
            rotateTo = to.rotation;
            rotateFrom = from.rotation;
            rotateToOk = toOk.rotation;
            rotateFromOk = fromOk.rotation;
            this.hammer = GameObject.Find("sounds/hammer").GetComponent<AudioSource>();
        }

        ok = GameObject.FindGameObjectWithTag("ok");
        horizontalLimit = this.horizontalLimitSet;
        outMagazin = false;
        isOptions = false;
        firstTimeRep = true;
        prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        lockedTouch = false;
        if (prebacaj.revolver.isRevolver == false)
            bullet = GameObject.FindGameObjectWithTag("bullet");
        this.pointA = this.transform.position;
        // Example: starting at x = 2 with horizontalLimit 0.5, pointB is at x = 1.5 with y and z
        // unchanged.
        this.pointB = new Vector3(this.pointA.x - horizontalLimit, this.pointA.y, this.pointA.z);
        this.repPull = GameObject.Find("sounds/rep pull").GetComponent<AudioSource>();
        this.repRealease = GameObject.Find("sounds/rep release").GetComponent<AudioSource>();
        ejectBullet = GameObject.FindGameObjectWithTag("eject bullet");
        ejectShell = GameObject.FindGameObjectWithTag("eject shell");
        text = GameObject.Find("Canvas/Text").GetComponent<Text>();
        myglobalTime = GameObject.FindGameObjectWithTag("ok").GetComponent<GlobalTime>();
        if (bullet != null)
        {
            // The round's resting local position becomes EndPos and it starts bulletInValue lower,
            // then stays hidden until a pull shows it.
            this.startPosB = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y - this.bulletInValue, bullet.transform.localPosition.z);
            this.EndPos = bullet.transform.localPosition;
            bullet.SetActive(false);
        }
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

                // Canceled and Ended clear isTouching except on a shotgun, where it stays set.
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (Physics.Raycast(ray, out hit, 1000))
                            if (hit.collider.gameObject == this.gameObject)
                            {
                                isTouching = true;
                                if (lockedTouch == false)
                                    DetectTargetPos();
                            }

                        break;

                    case TouchPhase.Canceled:
                        if (this.isTouching)
                            if (this.isShotgun == false)
                                this.isTouching = false;

                        break;

                    case TouchPhase.Ended:

                        if (this.isTouching)
                            if (this.isShotgun == false)
                                this.isTouching = false;

                        break;
                }
            }
        }
    }

    public virtual void DetectTargetPos()
    {
        if (isOptions == false)
        {
            if (isRevolver == false)
            {
                this.repPull.Play();
                StartCoroutine(this.MoveObject(this.transform, this.pointA, this.pointB, 0.3f));
            }

                else{
                StartCoroutine(RotateObject(this.transform, rotateFrom, rotateTo, 0.2f));
                this.hammer.Play();
                StartCoroutine(RotateOk(this.transform, rotateFromOk, rotateToOk, 0.2f));
            }
        }
    }

    /// <summary>
    /// The forward leg runs at rate 1/time/0.5, twice the return speed: with time 0.3 the slide
    /// reaches pointB in about 0.15 s and returns in about 0.3 s.
    /// </summary>
    public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        // Both isOptions flags stay true for the whole cycle, so no new pull starts here and
        // SmithPlayAnim ignores taps mid-animation.
        Prebacaj.isOptions = true;
        isOptions = true;
        float rate = 1.0f / time / 0.5f;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            
            yield return null;
        }
        // At the back of the stroke, with the magazine in and rounds left, the gun becomes ready
        // unless Prebacaj.modeOfFire is 1. With the magazine out, a shown round is ejected and the
        // gun is made not ready.
        if (outMagazin == false)
        {
            if (Prebacaj.countt != 0 && Prebacaj.modeOfFire != 1)
                Prebacaj.readyToFire = true;
        }
        else if (bullet.activeSelf)
        {
            bullet.SetActive(false);

            ejectBullet.GetComponent<ParticleSystem>().playbackSpeed = 1;
            ejectBullet.GetComponent<ParticleSystem>().Play();
            firstTimeRep = false;
            Prebacaj.readyToFire = false;
        }


        // A normal repeat pull also ejects the shown round and, unless Prebacaj.ammo is set, uses
        // one: countt 5 becomes 4 and the text shows x 4.
        if (firstTimeRep)
        {
            if (outMagazin == false)
            {
                if (Prebacaj.countt != 0)
                {
                    {
                        bullet.SetActive(false);

                        ejectBullet.GetComponent<ParticleSystem>().playbackSpeed = 1;
                        ejectBullet.GetComponent<ParticleSystem>().Play();
                        if (!Prebacaj.ammo)
                            Prebacaj.countt--;


                        text.text = "x " + Prebacaj.countt;
                    }
                }
            }
        }
        // If no round is shown now and rounds remain, a fresh one slides in from startPosB during
        // the return stroke.
        if (bullet.activeSelf == false)
        {
            if (Prebacaj.countt != 0)
            {
                if (outMagazin == false && Prebacaj.modeOfFire != 1)
                {

                    bullet.SetActive(true);
                    StartCoroutine(BulletIn(bullet.transform, startPosB, EndPos, 0.3f));

                }
            }
        }
        i = 0.0f;
        rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(endPos, startPos, i);
            yield return null;
        }

        isOptions = false;
        Prebacaj.isOptions = false;
        this.repPullBool = false;
        // With the magazine in and Prebacaj.modeOfFire not 1, the cycle re-arms ejection on the
        // next pull and, with rounds left, ends ready with a round shown; otherwise both are
        // cleared.
        if (outMagazin == false && Prebacaj.modeOfFire != 1)
        {
            firstTimeRep = true;
            if (Prebacaj.countt != 0)
            {
                Prebacaj.readyToFire = true;
                bullet.SetActive(true);
            }
        }
        else
        {
            firstTimeRep = false;
            Prebacaj.readyToFire = false;
        }
    }

    public virtual IEnumerator BulletIn(Transform bullettransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            bullettransform.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }

        Prebacaj.isFired = false;
    }

    public virtual void CallRepertir()
    {
        StartCoroutine(BulletIn(bullet.transform, startPosB, EndPos, 0.35f));
    }

    public virtual void DisableTouch(Boolean setBool)
    {
        isOptions = setBool;
    }

    /// <summary>
    /// Interpolates to endPos over time seconds; after each frame lockedTouch is set, so touches
    /// here stop starting new pulls.
    /// </summary>
    public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
            yield return null;

            lockedTouch = true;
            clampedz = 0;
        }
    }

    public virtual IEnumerator RotateOk(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            ok.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
            yield return null;

            lockedTouch = true;
            clampedz = 0;
        }
    }

    public Transform from;
    public Transform to;
    public Transform fromOk;
    public Transform toOk;
    private Quaternion rotateToOk;
    private Quaternion rotateFromOk;
    private AudioSource hammer;
}
