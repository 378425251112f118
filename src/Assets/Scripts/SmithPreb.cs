/*
 * Drives a six-chamber firing cycle from touch input. Each frame Update advances a cooldown timer
 * and Fire raycasts every touch against this object; a fresh touch starts DisableSprite and Shoot.
 * DisableSprite checks the chamber after the current posCount. It either fires that chamber
 * through PlayAnimationFire and hides its sprite, or clicks empty through Empty, then advances
 * posCount, with 6 wrapping to 1. The static flags fire1 to fire6, posCount, countt and
 * readyToFire are shared state, and Start must run first to reload all six chambers and reset the
 * position and count.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SmithPreb : MonoBehaviour
{
  /// <summary>
  /// Base delay in seconds. Fire only accepts a touch once counter is above 1.4 times this value
  /// (0.49 s at 0.35), and a normal shot hides the chamber sprite after two thirds of it (about
  /// 0.233 s).
  /// </summary>
  [NonSerialized]
  public static float delayedTime = 0.35f;

  [NonSerialized]
  public static bool modeSemi = true;

  [NonSerialized]
  public static bool modeAuto;

  [NonSerialized]
  public static bool modeLock;

  /// <summary>
  /// Rounds left. PlayAnimationFire decrements it once per real shot and shows it in text1; Start
  /// resets it to 6.
  /// </summary>
  [NonSerialized]
  public static int countt = 6;

  public AudioSource gunShot;

  public AudioSource gunShotSilence;

  public AudioSource noAmmoSound;

  public GameObject OkGameObj;

  public Animator animatorHelp;

  public GameObject parts;

  private float startAnim = 2;

  /// <summary>
  /// Set from countt when the component is created; Fire later overwrites it with posCount as read
  /// right after DisableSprite starts.
  /// </summary>
  public int CountSee = countt;

  public float fireRate;

  public float Damage = 10;

  public LayerMask notToHit;

  /// <summary>
  /// While true, the Ready animations are chosen and the wheel rotation is skipped. Every shot or
  /// empty click sets it back to false, and Start clears it.
  /// </summary>
  [NonSerialized]
  public static bool readyToFire;

  [NonSerialized]
  public static bool vibrateOn;

  private float timeToFire;

  public float timeToSpawnEffect;

  public float effectSpawnRate = 10;

  public ParticleSystem smoke;

  public ParticleSystem shellSmoke;

  public bool slowMotion;

  [NonSerialized]
  public static bool ammo;

  public TextMesh text1;

  [NonSerialized]
  public static bool smokeBool = true;

  [NonSerialized]
  public static bool slow = false;

  public Animation animationObj;

  public Animation animationObj2;

  public AndroidJavaClass jc;

  public AndroidJavaObject jo;

  public Animator BureAnimator;

  /// <summary>
  /// Current wheel position from 1 to 6; a trigger pull checks the chamber after it, so position 6
  /// checks fire1.
  /// </summary>
  [NonSerialized]
  public static int posCount = 6;

  /// <summary>
  /// One loaded flag per chamber: true means the chamber still fires, and a shot clears it until
  /// Start runs again.
  /// </summary>
  [NonSerialized]
  public static bool fire1;

  [NonSerialized]
  public static bool fire2;

  [NonSerialized]
  public static bool fire3;

  [NonSerialized]
  public static bool fire4;

  [NonSerialized]
  public static bool fire5;

  [NonSerialized]
  public static bool fire6;

  public GameObject kapisla1;

  public GameObject kapisla2;

  public GameObject kapisla3;

  public GameObject kapisla4;

  public GameObject kapisla5;

  public GameObject kapisla6;

  public SmithBureRotate rotate;

  public GameObject bureImage;

  /// <summary>
  /// Seconds since the last shot, grown in Update and zeroed by PlayAnimationFire and Empty; Fire
  /// ignores taps until it passes the gate.
  /// </summary>
  private float counter;

  public virtual void Start()
  {
    fire1 = true;
    fire2 = true;
    fire3 = true;
    fire4 = true;
    fire5 = true;
    fire6 = true;
    Input.multiTouchEnabled = false;
    SmithPreb.readyToFire = false;
    SmithPreb.modeSemi = true;
    SmithPreb.modeAuto = false;
    SmithPreb.modeLock = false;
    // Taken from the inspector-assigned parts before the Find below replaces that reference, while
    // the speed settings later act on the Animation of the found object.
    animationObj = parts.GetComponentInChildren<Animation>();
    SmithPreb.countt = 6;
    // Position 1 means the first pull checks chamber 2 through fire2.
    SmithPreb.posCount = 1;
    parts = GameObject.Find("parts");
    Input.multiTouchEnabled = false;
  }

  public virtual void Update()
  {
    counter += Time.deltaTime;
    Fire();
  }

  public virtual void Fire()
  {
    for (int i = 0; i < Input.touches.Length; i++)
    {
      var touch = Input.touches[i];
      var ray = Camera.main.ScreenPointToRay(touch.position);
      RaycastHit hit = default(RaycastHit);
      
      // The ray must hit this object's own collider within 1000 units, semi mode must be on and
      // the cooldown gate must be passed. Only the Began phase then fires, so a held finger counts
      // once.
      if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject && SmithPreb.modeSemi && !(counter <= SmithPreb.delayedTime * 1.4f))
      {
        if (touch.phase == TouchPhase.Began)
        {
          StartCoroutine(DisableSprite());
          // DisableSprite runs synchronously up to its first wait. This therefore reads the
          // advanced position on the ready and empty paths, but the old position on a normal shot,
          // which waits before advancing.
          CountSee = SmithPreb.posCount;
          Shoot();
        }
      }
    }
  }

  public virtual IEnumerator DisableSprite()
  {
    // Position p checks chamber p plus one; each branch is the same except for the chamber it
    // uses.
    var position = SmithPreb.posCount;
    
    if (position == 1)
    {
      if (SmithPreb.fire2)
      {
        SmithPreb.fire2 = false;
        
        // Without readyToFire the fire animation starts first and the chamber sprite disappears
        // after two thirds of delayedTime; with it the sprite is hidden at once.
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla2.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          kapisla2.GetComponent<SpriteRenderer>().enabled = false;
          StartCoroutine(PlayAnimationFire());
        }
        
        SmithPreb.posCount = 2;
      }
      else
      {
        // An already fired chamber still advances the wheel and plays the empty hammer action.
        noAmmoSound.Play();
        SmithPreb.posCount = 2;
        StartCoroutine(Empty());
      }
    }
    else if (position == 2)
    {
      if (SmithPreb.fire3)
      {
        SmithPreb.fire3 = false;
        
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla3.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          kapisla3.GetComponent<SpriteRenderer>().enabled = false;
          StartCoroutine(PlayAnimationFire());
        }
        
        SmithPreb.posCount = 3;
      }
      else
      {
        noAmmoSound.Play();
        SmithPreb.posCount = 3;
        StartCoroutine(Empty());
      }
    }
    else if (position == 3)
    {
      if (SmithPreb.fire4)
      {
        SmithPreb.fire4 = false;
        
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla4.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          StartCoroutine(PlayAnimationFire());
          kapisla4.GetComponent<SpriteRenderer>().enabled = false;
        }
        
        SmithPreb.posCount = 4;
      }
      else
      {
        noAmmoSound.Play();
        SmithPreb.posCount = 4;
        StartCoroutine(Empty());
      }
    }
    else if (position == 4)
    {
      if (SmithPreb.fire5)
      {
        SmithPreb.fire5 = false;
        
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla5.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          kapisla5.GetComponent<SpriteRenderer>().enabled = false;
          StartCoroutine(PlayAnimationFire());
        }
        
        SmithPreb.posCount = 5;
      }
      else
      {
        noAmmoSound.Play();
        SmithPreb.posCount = 5;
        StartCoroutine(Empty());
      }
    }
    else if (position == 5)
    {
      if (SmithPreb.fire6)
      {
        SmithPreb.fire6 = false;
        
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla6.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          StartCoroutine(PlayAnimationFire());
          kapisla6.GetComponent<SpriteRenderer>().enabled = false;
        }
        
        SmithPreb.posCount = 6;
      }
      else
      {
        noAmmoSound.Play();
        SmithPreb.posCount = 6;
        StartCoroutine(Empty());
      }
    }
    else if (position == 6)
    {
      // Position 6 wraps round to chamber 1 and back to position 1.
      if (SmithPreb.fire1)
      {
        SmithPreb.fire1 = false;
        
        if (!SmithPreb.readyToFire)
        {
          StartCoroutine(PlayAnimationFire());
          yield return new WaitForSeconds(SmithPreb.delayedTime - SmithPreb.delayedTime / 3);
          kapisla1.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
          kapisla1.GetComponent<SpriteRenderer>().enabled = false;
          StartCoroutine(PlayAnimationFire());
        }
        
        SmithPreb.posCount = 1;
      }
      else
      {
        noAmmoSound.Play();
        SmithPreb.posCount = 1;
        StartCoroutine(Empty());
      }
    }
  }

  public virtual void Shoot()
  {
    // Limits the effect to effectSpawnRate per second: with 10, a second call within 0.1 s does
    // nothing.
    if (!(Time.time < timeToSpawnEffect))
    {
      MuzzleFlash();
      timeToSpawnEffect = Time.time + 1 / effectSpawnRate;
    }
  }

  public virtual void MuzzleFlash()
  {
    // Zeroed here, then overwritten by Shoot with the next allowed time.
    timeToSpawnEffect = 0;
  }

  public virtual IEnumerator PlayAnimationFire()
  {
    // Held true for the two seconds this sequence waits, then released.
    SmithPlayAnim.locked = true;
    
    if (SmithPreb.smokeBool)
    {
      smoke.GetComponent<ParticleSystem>().Play();
    }
    
    // Slow mode halves both gunshot pitches and plays the fire clips at a tenth of their speed;
    // otherwise pitch is 1.1 and speed is normal.
    if (SmithPreb.slow)
    {
      gunShot.pitch = 0.5f;
      gunShotSilence.pitch = 0.5f;
      parts.GetComponent<Animation>()["SmithFire"].speed = 0.1f;
      parts.GetComponent<Animation>()["SmithFireReady"].speed = 0.1f;
    }
    else
    {
      gunShot.pitch = 1.1f;
      gunShotSilence.pitch = 1.1f;
      parts.GetComponent<Animation>()["SmithFire"].speed = 1;
      parts.GetComponent<Animation>()["SmithFireReady"].speed = 1;
    }
    
    if (!SmithPreb.readyToFire)
    {
      animationObj.Play("SmithFire");
      // This runs before DisableSprite advances posCount, so the wheel gets the position held
      // before the shot.
      rotate.RotateWhell(SmithPreb.posCount);
    }
    else
    {
      animationObj.Play("SmithFireReady");
    }
    
    SmithPreb.readyToFire = false;
    SmithPreb.countt--;
    text1.text = "x " + SmithPreb.countt;
    // Reset before the wait, so at the default delay the touch gate reopens 0.49 s after the shot.
    counter = 0;
    yield return new WaitForSeconds(2);
    SmithPlayAnim.locked = false;
  }

  public virtual IEnumerator Empty()
  {
    SmithPlayAnim.locked = true;
    
    if (SmithPreb.slow)
    {
      gunShot.pitch = 0.5f;
      gunShotSilence.pitch = 0.5f;
      parts.GetComponent<Animation>()["SmithHammer"].speed = 0.1f;
      parts.GetComponent<Animation>()["SmithHammerReady"].speed = 0.1f;
    }
    else
    {
      gunShot.pitch = 1.1f;
      gunShotSilence.pitch = 1.1f;
      parts.GetComponent<Animation>()["SmithHammer"].speed = 1;
      parts.GetComponent<Animation>()["SmithHammerReady"].speed = 1;
    }
    
    if (!SmithPreb.readyToFire)
    {
      animationObj.Play("SmithHammer");
      // Empty starts after posCount has advanced, so the wheel gets the new position.
      rotate.RotateWhell(SmithPreb.posCount);
    }
    else
    {
      animationObj.Play("SmithHammerReady");
    }
    
    SmithPreb.readyToFire = false;
    yield return new WaitForSeconds(1);
    SmithPlayAnim.locked = false;
    // Reset only after the one-second wait, so counter keeps growing while the hammer animation
    // plays.
    counter = 0;
  }
}
