/*
 * Runs the firing screen of a gun simulator, where a shot can start from a touch on this object or
 * on the fire button, from a button click, or from shaking the device. Awake finds scene objects
 * by name or tag, loads saved settings into the menu toggles and then wires the toggles to the
 * setters. Magazine guns fire through Shoot, which moves the slide with TranslateRep. The revolver
 * fires through DisableSprite, which steps the chamber index posCount and starts PlayAnimationFire
 * or Empty. Static flags are shared with Repertir and other scripts. The counter field limits the
 * rate of fire: it must pass delayedTime before another shot.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Prebacaj : MonoBehaviour
{
    /// <summary>
    /// Extra z offset for the smoke particle when the suppressor is on, so the smoke starts further
    /// along the barrel.
    /// </summary>
    public float pomerajSmoke;

    /// <summary>
    /// Prefix of the animation clip names; the code plays clips named this value plus " fire" and
    /// plus " reload".
    /// </summary>
    public String ImePuske;

    /// <summary>
    /// Time, in seconds, at which the fire clip restarts when a new shot cuts off a clip that is
    /// still playing.
    /// </summary>
    public float animTime = 0.1F;

    /// <summary>
    /// Rounds left. The screen shows it as "x N", and Shoot refuses to fire at 0.
    /// </summary>
    [NonSerialized]
    public static int countt;

    private Animation anim;

    private bool isTouching = true;

    private bool lockedTouch;

    private GlobalTime myglobalTime;

    /// <summary>
    /// Shortest gap in seconds between shots, copied from GlobalTime.delayedTimeMain in Awake and
    /// again in each Shoot.
    /// </summary>
    [NonSerialized]
    public static float delayedTime;

    /// <summary>
    /// Seconds since the last shot. Update adds to it each frame, a shot resets it to 0, and
    /// RotateObject holds it at 0 while the cylinder turns.
    /// </summary>
    private float counter;

    public float recoilValue;

    public bool isShotgun;

    public bool isPistol;

    public Revolver revolver;

    public bool isRifle;

    private Repertir repertirScript;

    /// <summary>
    /// Inspector value copied into the static modeOfFire. Mode 1 never fires and plays the empty
    /// sound, mode 2 fires once per touch, and mode 3 fires on every frame a touch is held.
    /// </summary>
    public int SetModeOfFire;

    [NonSerialized]
    public static int modeOfFire;

    [NonSerialized]
    public static bool isFired;

    public Transform MovableRep;

    private bool PlayEmptyOnce = true;

    private bool slow;

    private bool smoke = true;

    [NonSerialized]
    public static bool ammo;

    private bool vibrate;

    private bool isOrientation;

    [NonSerialized]
    public static bool shake;

    [NonSerialized]
    public static bool readyToFire;

    public GameObject bullet;

    public GameObject bulletSprite;

    private AudioSource fireSound;

    private AudioSource fireSoundSuppressed;

    private AudioSource notLoadedSound;

    private ParticleSystem smokeParticle;

    private Vector3 smokeStartPos;

    private ParticleSystem flashParticle;

    [NonSerialized]
    public static bool isSuppressor;

    private Toggle toogleAmmo;

    private Toggle toogleScreen;

    private Toggle toogleSmoke;

    private Toggle toogleVibrate;

    private Toggle toogleShake;

    private Text text;

    /// <summary>
    /// While true, Update ignores touches and shake. Shots, slide motion, reload and DisableTouch
    /// set it.
    /// </summary>
    [NonSerialized]
    public static bool isOptions;

    private GameObject rep;

    private GameObject ejectShell;

    /// <summary>
    /// Slide position when pushed back by recoilValue along x; EndPos is its resting position.
    /// </summary>
    private Vector3 startPos;

    private Vector3 EndPos;

    /// <summary>
    /// Shake trigger level, in units of g, for the length of Input.acceleration.
    /// </summary>
    public float kEraseAccelerationThreshold = 1f;

    public AndroidJavaClass androidPlayerClass;

    public AndroidJavaObject androidActivity;

    [NonSerialized]
    public static bool magOut;

    /// <summary>
    /// Counts how many times the gun has been emptied. Once it reaches adInt (3), an interstitial
    /// is shown and the count restarts.
    /// </summary>
    [NonSerialized]
    public static int counterAd = 1;

    private int adInt = 3;

    private Animator BureAnimator;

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

    /// <summary>
    /// Current revolver chamber, 1 to 5. It starts at 5, so the first shot uses fire1 and bullet
    /// sprite 0.
    /// </summary>
    [NonSerialized]
    public static int posCount = 5;

    private GameObject bureImage;

    private Toggle buttonAmmo;

    private Toggle buttonVibrate;

    private Toggle buttonShake;

    private GameObject fireDugme;

    public virtual void Awake()
    {
        // The Android activity is only fetched outside the editor, and every Vibrate call checks
        // the same condition.
        if (!Application.isEditor)
        {
            androidPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidActivity = androidPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        fireDugme = GameObject.FindGameObjectWithTag("fire dugme");
        magOut = false;
        isSuppressor = false;
        readyToFire = true;
        isTouching = true;
        lockedTouch = false;
        isFired = false;
        isOptions = false;
        Input.multiTouchEnabled = false;
        modeOfFire = SetModeOfFire;
        // Repertir is looked up for magazine guns and for revolvers with a hammer. Otherwise rep
        // stays null, which is why RotateObject checks rep before using it.
        if (!revolver.isRevolver)
        {
            rep = GameObject.FindGameObjectWithTag("rep");
            repertirScript = rep.GetComponent<Repertir>();
        }
        else if (revolver.withHammer)
        {
            rep = GameObject.FindGameObjectWithTag("rep");
            repertirScript = rep.GetComponent<Repertir>();
        }
        // A revolver starts with all five chamber flags set, so each chamber can fire once before
        // a reload.
        if (revolver.isRevolver)
        {
            readyToFire = true;
            fire1 = true;
            fire2 = true;
            fire3 = true;
            fire4 = true;
            fire5 = true;
        }
        anim = GameObject.Find("parts").GetComponent<Animation>();
        myglobalTime = GetComponent<GlobalTime>();
        toogleVibrate = GameObject.Find("Canvas/menu/vibration").GetComponent<Toggle>();
        toogleShake = GameObject.Find("Canvas/menu/shake").GetComponent<Toggle>();
        toogleSmoke = GameObject.Find("Canvas/menu/smoke").GetComponent<Toggle>();
        toogleScreen = GameObject.Find("Canvas/menu/screen").GetComponent<Toggle>();
        countt = myglobalTime.Count;
        ejectShell = GameObject.FindGameObjectWithTag("eject shell");
        fireSound = GameObject.Find("sounds/fire").GetComponent<AudioSource>();
        notLoadedSound = GameObject.Find("sounds/no ammo").GetComponent<AudioSource>();
        fireSoundSuppressed = GameObject.Find("sounds/fire silence").GetComponent<AudioSource>();
        smokeParticle = GameObject.Find("muzzle flash/smoke").GetComponent<ParticleSystem>();
        flashParticle = GameObject.Find("muzzle flash/flash").GetComponent<ParticleSystem>();
        smokeStartPos = smokeParticle.transform.localPosition;
        text = GameObject.Find("Canvas/Text").GetComponent<Text>();
        text.text = "x " + countt;
        if (!revolver.isRevolver)
        {
            // The recoil target is the resting slide position moved back by recoilValue on x. For
            // a revolver, MovableRep is not read at all.
            startPos = new Vector3(MovableRep.transform.localPosition.x - recoilValue,
                MovableRep.transform.localPosition.y, MovableRep.transform.localPosition.z);
            EndPos = MovableRep.transform.localPosition;
        }
        delayedTime = myglobalTime.delayedTimeMain;
        toogleAmmo = GameObject.Find("Canvas/menu/unlimited").GetComponent<Toggle>();
        // Each toggle's isOn is set before its listener is added below, so loading the saved
        // values does not write them back through the setters.
        if (PlayerPrefs.GetInt("ammo", 0) == 1)
        {
            toogleAmmo.isOn = true;
            ammo = true;
        }
        else
        {
            toogleAmmo.isOn = false;
            ammo = false;
        }
        if (PlayerPrefs.GetInt("vibrate", 0) == 1)
        {
            toogleVibrate.isOn = true;
            vibrate = true;
        }
        else
        {
            toogleVibrate.isOn = false;
            vibrate = false;
        }
        if (PlayerPrefs.GetInt("shake", 0) == 1)
        {
            toogleShake.isOn = true;
            shake = true;
        }
        else
        {
            toogleShake.isOn = false;
            shake = false;
        }
        // From here on, every toggle change calls its setter, which updates the static flag and
        // saves it to PlayerPrefs.
        toogleAmmo.onValueChanged.AddListener(isOn => SetOptionAmmo());
        toogleVibrate.onValueChanged.AddListener(isOn => SetOptionVibrate());
        toogleShake.onValueChanged.AddListener(isOn => SetOptionShake());
        toogleSmoke.onValueChanged.AddListener(isOn => SetOptionSmoke());
        toogleScreen.onValueChanged.AddListener(isOn => setScreenOrientation());
    }

    public virtual void Update()
    {
        // Shaking fires once the acceleration vector is at least kEraseAccelerationThreshold long.
        // It starts a new coroutine each frame that holds, and Shoot and DisableSprite reject the
        // extra ones through the counter check.
        if (shake)
        {
            Vector3 acceleration = Input.acceleration;
            float accelX = acceleration.x;
            float accelY = acceleration.y;
            float accelZ = acceleration.z;
            var magnitude = Mathf.Sqrt(accelX * accelX + accelY * accelY + accelZ * accelZ);
            if (!(magnitude < kEraseAccelerationThreshold) && !isOptions)
                if (revolver.isRevolver)
                    StartCoroutine(DisableSprite());
                else
                    StartCoroutine(Shoot());
        }
        if (!isOptions)
        {
            // The fire clip's playing state is copied into Repertir.isOptions and isFired each
            // frame, so other scripts can see that a shot is still animating.
            if (anim.isPlaying)
            {
                Repertir.isOptions = true;
                isFired = true;
            }
            else
            {
                Repertir.isOptions = false;
                isFired = false;
            }
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.touches[0];
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit = default(RaycastHit);
                // Held-touch firing for mode 3. This check runs on every frame the touch hits this
                // object or the fire button. A shotgun only fires while rep sits exactly at world
                // x 0, and a pistol never fires from a held touch.
                if (Physics.Raycast(ray, out hit, 1000))
                    if (hit.collider.gameObject == gameObject || hit.collider.gameObject == fireDugme.gameObject)
                    {
                        isTouching = true;
                        if (modeOfFire == 3)
                            if (isShotgun)
                            {
                                if (rep.transform.position.x == 0)
                                    StartCoroutine(Shoot());
                            }
                            else if (!isPistol)
                                if (revolver.isRevolver)
                                    StartCoroutine(DisableSprite());
                                else
                                    StartCoroutine(Shoot());
                    }

                TouchPhase phase = touch.phase;
                // Began runs once per touch, so mode 2 gives one shot per tap. PlayEmptyOnce is
                // re-armed here so that Shoot's empty click sounds once per tap.
                if (phase == TouchPhase.Began)
                {
                    if (Physics.Raycast(ray, out hit, 1000))
                        if (hit.collider.gameObject == gameObject || hit.collider.gameObject == fireDugme.gameObject)
                        {
                            PlayEmptyOnce = true;
                            if (modeOfFire == 2)
                                if (isShotgun)
                                {
                                    if (rep.transform.position.x == 0)
                                        StartCoroutine(Shoot());
                                }
                                else if (!isPistol)
                                    if (revolver.isRevolver)
                                        StartCoroutine(DisableSprite());
                                    else
                                        StartCoroutine(Shoot());
                            // The empty sound plays when the mode is 1 or the count is 0, whether
                            // or not a shot was started above.
                            if (modeOfFire == 1 || countt == 0)
                                notLoadedSound.Play();
                        }
                }
                else if (phase == TouchPhase.Ended)
                {
                    // Ended and Canceled both release the touch through FinishHim. isTouching
                    // makes sure this happens only once per touch.
                    if (isTouching)
                    {
                        FinishHim();
                        isTouching = false;
                    }
                }
                else if (phase == TouchPhase.Canceled)
                    if (isTouching)
                    {
                        FinishHim();
                        isTouching = false;
                    }
            }
        }
        counter += Time.deltaTime;
    }

    /// <summary>
    /// Button version of the touch logic. Modes 2 and 3 both give one shot per click. The empty
    /// check runs before any shot and also counts !readyToFire, so a spent shotgun clicks.
    /// </summary>
    public virtual void fireClick()
    {
        counter += Time.deltaTime;
        bool empty = modeOfFire == 1 || countt == 0 || !readyToFire;
        if (modeOfFire == 3)
            if (isShotgun)
            {
                if (rep.transform.position.x == 0)
                    StartCoroutine(Shoot());
            }
            else if (!isPistol)
                if (revolver.isRevolver)
                    StartCoroutine(DisableSprite());
                else
                    StartCoroutine(Shoot());
        if (modeOfFire == 2)
            if (isShotgun)
            {
                if (rep.transform.position.x == 0)
                    StartCoroutine(Shoot());
            }
            else if (!isPistol)
                if (revolver.isRevolver)
                    StartCoroutine(DisableSprite());
                else
                    StartCoroutine(Shoot());
        if (empty)
            notLoadedSound.Play();
    }

    public virtual IEnumerator Shoot()
    {
        anim[ImePuske + " fire"].speed = 1;
        delayedTime = myglobalTime.delayedTimeMain;
        // A shot needs rounds left, a magazine in place, and more than delayedTime since the last
        // shot. Example: with delayedTime 0.15 and 60 fps frames of about 0.0167 s, counter goes
        // past 0.15 on the tenth frame after a reset.
        if (countt != 0 && !magOut && !(counter <= delayedTime))
        {
            if (readyToFire)
            {
                // A magazine gun runs the slide over a third of delayedTime. A shotgun instead
                // marks itself unready and fired.
                if (!isShotgun)
                    StartCoroutine(TranslateRep(MovableRep, EndPos, startPos, delayedTime / 3));
                else
                {
                    readyToFire = false;
                    isFired = true;
                }
                // If the clip is already playing, it is stopped and restarted at animTime, so
                // rapid shots skip its opening frames.
                if (anim.isPlaying)
                {
                    anim.Stop();
                    anim[ImePuske + " fire"].time = animTime;
                    anim.Play(ImePuske + " fire");
                }
                else
                    anim.Play(ImePuske + " fire");
                if (vibrate && !Application.isEditor)
                    androidActivity.Call("Vibrate", 50);
                if (!isSuppressor)
                {
                    fireSound.PlayOneShot(fireSound.clip, 1f);
                    flashParticle.GetComponent<ParticleSystem>().Play();
                    // The smoke goes back to its base position for an open muzzle, or moves
                    // forward by pomerajSmoke when suppressed.
                    smokeParticle.transform.localPosition = new Vector3(smokeStartPos.x, smokeStartPos.y,
                        smokeStartPos.z);
                }
                else
                {
                    fireSoundSuppressed.PlayOneShot(fireSoundSuppressed.clip, 1f);
                    smokeParticle.transform.localPosition = new Vector3(smokeStartPos.x, smokeStartPos.y,
                        smokeStartPos.z + pomerajSmoke);
                }
                if (smoke)
                {
                    smokeParticle.GetComponent<ParticleSystem>().playbackSpeed = 1;
                    smokeParticle.GetComponent<ParticleSystem>().Play();
                }
                if (!ammo)
                {
                    // With limited ammo, a shotgun shot does not lower countt here; only the text
                    // is refreshed.
                    if (!isShotgun)
                        countt--;
                    text.text = "x " + countt;
                }
                isOptions = true;
                // A shotgun keeps Repertir blocked for a full delayedTime before the empty check
                // below runs.
                if (isShotgun)
                {
                    Repertir.isOptions = true;
                    yield return new WaitForSeconds(delayedTime);
                    Repertir.isOptions = false;
                }
                // Emptying the gun hides the bullet, blocks firing, and advances the interstitial
                // counter. For example, counterAd starts at 1, so the third emptying reaches 3 and
                // shows the ad. The counter is then set to 0 and raised to 1, starting the cycle
                // again.
                if (countt == 0)
                {
                    bullet.SetActive(false);
                    readyToFire = false;
                    if (counterAd >= adInt)
                    {
                        SendMessage("CallInterstitialShow");
                        print("sdsdsds");
                        counterAd = 0;
                        SendMessage("CallRequestInterstitial");
                    }
                    counterAd++;
                }
                counter = 0;
            }
            else if (PlayEmptyOnce)
            {
                notLoadedSound.Play();
                PlayEmptyOnce = false;
            }
        }
    }

    /// <summary>
    /// Steps the revolver one chamber per call: 5 to 1 to 2 to 3 to 4 to 5, using fire1 to fire5
    /// and bullet sprites 0 to 4. A loaded chamber fires and hides its sprite. A spent chamber
    /// clicks through Empty. With unlimited ammo, every position fires and no flag or sprite
    /// changes.
    /// </summary>
    public virtual IEnumerator DisableSprite()
    {
        // Like Shoot, this uses the counter to limit the rate. RotateObject keeps counter at 0
        // while the cylinder turns, then sets it to half of delayedTime.
        if (!(counter <= delayedTime))
        {
            int position = posCount;
            if (position == 1)
            {
                if (ammo)
                {
                    StartCoroutine(PlayAnimationFire());
                    posCount = 2;
                    yield break;
                }
                // Each chamber flag is cleared before firing, so that chamber clicks until
                // EjectBarrell sets it again.
                if (fire2)
                {
                    fire2 = false;
                    if (!readyToFire)
                    {
                        StartCoroutine(PlayAnimationFire());
                        revolver.revolverBullets[1].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        revolver.revolverBullets[1].GetComponent<SpriteRenderer>().enabled = false;
                        StartCoroutine(PlayAnimationFire());
                    }
                    posCount = 2;
                }
                else
                {
                    notLoadedSound.Play();
                    posCount = 2;
                    Empty();
                }
            }
            else if (position == 2)
            {
                if (ammo)
                {
                    StartCoroutine(PlayAnimationFire());
                    posCount = 3;
                    yield break;
                }
                if (fire3)
                {
                    fire3 = false;
                    if (!readyToFire)
                    {
                        StartCoroutine(PlayAnimationFire());
                        revolver.revolverBullets[2].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        revolver.revolverBullets[2].GetComponent<SpriteRenderer>().enabled = false;
                        StartCoroutine(PlayAnimationFire());
                    }
                    posCount = 3;
                }
                else
                {
                    notLoadedSound.Play();
                    posCount = 3;
                    Empty();
                }
            }
            else if (position == 3)
            {
                if (ammo)
                {
                    StartCoroutine(PlayAnimationFire());
                    posCount = 4;
                    yield break;
                }
                if (fire4)
                {
                    fire4 = false;
                    if (!readyToFire)
                    {
                        StartCoroutine(PlayAnimationFire());
                        revolver.revolverBullets[3].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        StartCoroutine(PlayAnimationFire());
                        revolver.revolverBullets[3].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    posCount = 4;
                }
                else
                {
                    notLoadedSound.Play();
                    posCount = 4;
                    Empty();
                }
            }
            else if (position == 4)
            {
                if (ammo)
                {
                    StartCoroutine(PlayAnimationFire());
                    posCount = 5;
                    yield break;
                }
                if (fire5)
                {
                    fire5 = false;
                    if (!readyToFire)
                    {
                        StartCoroutine(PlayAnimationFire());
                        // When not readyToFire, positions 4 and 5 wait two thirds of delayedTime
                        // before hiding the sprite. Example: with delayedTime 0.3, the wait is 0.3
                        // - 0.1 = 0.2 s.
                        yield return new WaitForSeconds(delayedTime - delayedTime / 3);
                        revolver.revolverBullets[4].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        revolver.revolverBullets[4].GetComponent<SpriteRenderer>().enabled = false;
                        StartCoroutine(PlayAnimationFire());
                        // In this position only, a ready shot also advances the interstitial
                        // counter, using the same rule as Shoot.
                        if (counterAd >= adInt)
                        {
                            SendMessage("CallInterstitialShow");
                            print("sdsdsds");
                            counterAd = 0;
                            SendMessage("CallRequestInterstitial");
                        }
                        counterAd++;
                    }
                    posCount = 5;
                }
                else
                {
                    notLoadedSound.Play();
                    posCount = 5;
                    Empty();
                }
            }
            else if (position == 5)
            {
                if (ammo)
                {
                    StartCoroutine(PlayAnimationFire());
                    posCount = 1;
                    yield break;
                }
                if (fire1)
                {
                    fire1 = false;
                    if (!readyToFire)
                    {
                        StartCoroutine(PlayAnimationFire());
                        yield return new WaitForSeconds(delayedTime - delayedTime / 3);
                        revolver.revolverBullets[0].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        StartCoroutine(PlayAnimationFire());
                        revolver.revolverBullets[0].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    posCount = 1;
                }
                else
                {
                    notLoadedSound.Play();
                    posCount = 1;
                    Empty();
                }
            }
        }
    }

    /// <summary>
    /// Fires one revolver round. It locks SmithPlayAnim, turns the cylinder, and starts the
    /// cylinder animation from frame 0. After 0.2 s it plays the same fire clip, vibration, sound
    /// and particles as Shoot. Then it clears readyToFire and lowers countt unless ammo is
    /// unlimited. The text is refreshed either way.
    /// </summary>
    public virtual IEnumerator PlayAnimationFire()
    {
        SmithPlayAnim.locked = true;
        // The cylinder turns between 30 and 0 degrees about z. The actual movement is applied to
        // rep inside RotateObject.
        Quaternion rotateTo = Quaternion.identity;
        rotateTo.eulerAngles = new Vector3(0, 0, 30);
        Quaternion rotateFrom = Quaternion.identity;
        rotateFrom.eulerAngles = new Vector3(0, 0, 0);
        StartCoroutine(RotateObject(transform, rotateTo, rotateFrom, 0.2f));
        revolver.animBure.Play("357bureanim", 0, 0);
        yield return new WaitForSeconds(0.2f);
        if (anim.isPlaying)
        {
            anim.Stop();
            anim[ImePuske + " fire"].time = animTime;
            anim.Play(ImePuske + " fire");
        }
        else
            anim.Play(ImePuske + " fire");
        if (vibrate && !Application.isEditor)
            androidActivity.Call("Vibrate", 50);
        if (!isSuppressor)
        {
            fireSound.PlayOneShot(fireSound.clip, 1f);
            flashParticle.GetComponent<ParticleSystem>().Play();
            smokeParticle.transform.localPosition = new Vector3(smokeStartPos.x, smokeStartPos.y,
                smokeStartPos.z);
        }
        else
        {
            fireSoundSuppressed.PlayOneShot(fireSoundSuppressed.clip, 1f);
            smokeParticle.transform.localPosition = new Vector3(smokeStartPos.x, smokeStartPos.y,
                smokeStartPos.z + pomerajSmoke);
        }
        if (smoke)
        {
            smokeParticle.GetComponent<ParticleSystem>().playbackSpeed = 1;
            smokeParticle.GetComponent<ParticleSystem>().Play();
        }
        readyToFire = false;
        if (!ammo)
            countt--;
        text.text = "x " + countt;
    }

    /// <summary>
    /// Dry-fire for a spent chamber: the same cylinder turn and animation as a shot, plus the empty
    /// sound, with no round used.
    /// </summary>
    public virtual void Empty()
    {
        Quaternion rotateTo = Quaternion.identity;
        rotateTo.eulerAngles = new Vector3(0, 0, 30);
        Quaternion rotateFrom = Quaternion.identity;
        rotateFrom.eulerAngles = new Vector3(0, 0, 0);
        StartCoroutine(RotateObject(transform, rotateTo, rotateFrom, 0.2f));
        SmithPlayAnim.locked = true;
        notLoadedSound.Play();
        revolver.animBure.Play("357bureanim", 0, 0);
        readyToFire = false;
    }

    /// <summary>
    /// Clears lockedTouch when a touch ends or is cancelled.
    /// </summary>
    public virtual void FinishHim()
    {
        lockedTouch = false;
    }

    /// <summary>
    /// Moves the slide from startPos to endPos and back. Shoot passes the resting position first.
    /// The outbound leg uses rate 2/time, so it takes half of time; the return uses 1/time, so it
    /// takes the full time. Example: time 0.1 gives 0.05 s back and 0.1 s forward. Lerp clamps i,
    /// so overshooting 1 lands exactly on the target.
    /// </summary>
    public virtual IEnumerator TranslateRep(Transform repTransfrom, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0;
        bulletSprite.GetComponent<SpriteRenderer>().enabled = false;
        // Firing input is blocked here and in Repertir for the whole movement, and both are
        // released at the end.
        isOptions = true;
        Repertir.isOptions = true;
        float rate = 1 / time / 0.5f;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            repTransfrom.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
        // At the far end of travel, the shell ejects, Repertir.CallRepertir runs, and the bullet
        // sprite shows again before the slide returns.
        ejectShell.GetComponent<ParticleSystem>().playbackSpeed = 1;
        ejectShell.GetComponent<ParticleSystem>().Play();
        repertirScript.CallRepertir();
        bulletSprite.GetComponent<SpriteRenderer>().enabled = true;
        i = 0;
        rate = 1 / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            repTransfrom.localPosition = Vector3.Lerp(endPos, startPos, i);
            yield return null;
        }
        isOptions = false;
        Repertir.isOptions = false;
    }

    /// <summary>
    /// Stores 1 under the "slider" key.
    /// </summary>
    public virtual void SetTime()
    {
        PlayerPrefs.SetFloat("slider", 1);
    }

    public virtual void SetOptionAmmo()
    {
        ammo = toogleAmmo.isOn;
        int value = !ammo ? 0 : 1;
        PlayerPrefs.SetInt("ammo", value);
    }

    public virtual void SetOptionSmoke()
    {
        smoke = toogleSmoke.isOn;
        int value = !smoke ? 0 : 1;
        PlayerPrefs.SetInt("smoke", value);
    }

    public virtual void setScreenOrientation()
    {
        isOrientation = toogleScreen.isOn;
        int value = !isOrientation ? 0 : 1;
        // Landscape-right autorotation follows the toggle. The orientation is then set to
        // AutoRotation so the allowed orientations apply.
        Screen.autorotateToLandscapeRight = isOrientation;
        Screen.orientation = ScreenOrientation.AutoRotation;
        PlayerPrefs.SetInt("screen", value);
    }

    public virtual void SetOptionVibrate()
    {
        vibrate = toogleVibrate.isOn;
        int value = !vibrate ? 0 : 1;
        PlayerPrefs.SetInt("vibrate", value);
    }

    public virtual void SetOptionShake()
    {
        shake = toogleShake.isOn;
        int value = !shake ? 0 : 1;
        PlayerPrefs.SetInt("shake", value);
    }

    public virtual void sliderValue()
    {
    }

    /// <summary>
    /// Lets other scripts, such as menus, turn off touch and shake firing by setting isOptions.
    /// </summary>
    public virtual void DisableTouch(bool setBool)
    {
        isOptions = setBool;
    }

    /// <summary>
    /// Revolver reload. disableReload stops a second reload from starting while one is running. The
    /// chamber flags are set at once, but the sprites, the count and input come back only when
    /// RRBullets ends.
    /// </summary>
    public virtual void EjectBarrell()
    {
        if (!revolver.disableReload)
        {
            revolver.disableReload = true;
            anim.Play(ImePuske + " reload");
            isOptions = true;
            StartCoroutine(RRBullets());
            fire1 = true;
            fire2 = true;
            fire3 = true;
            fire4 = true;
            fire5 = true;
        }
    }

    /// <summary>
    /// After 4.5 s, all bullet sprites show again, the count is set to 5, and input and reloading
    /// are allowed again.
    /// </summary>
    public virtual IEnumerator RRBullets()
    {
        yield return new WaitForSeconds(4.5f);
        for (int i = 0; i < revolver.revolverBullets.Length; i++)
            revolver.revolverBullets[i].GetComponent<SpriteRenderer>().enabled = true;
        text.text = "x 5";
        countt = 5;
        isOptions = false;
        revolver.disableReload = false;
    }

    /// <summary>
    /// Rotates rep, not thisTransform. If Repertir.lockedTouch is set, it turns once from startPos
    /// to endPos in half of time and clears lockedTouch after the first frame. Otherwise it swings
    /// endPos to startPos in time/2, then back in time/10. Example: for 0.2 s that is 0.1 s out and
    /// 0.02 s back.
    /// </summary>
    public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
    {
        if (Repertir.lockedTouch)
        {
            float i = 0;
            float rate = 1 / time * 2;
            while (i < 1)
            {
                i += Time.deltaTime * rate;
                if (rep != null) rep.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
                // counter is held at 0 on every frame, so no shot passes the counter check while
                // the cylinder moves.
                counter = 0;
                yield return null;
                Repertir.lockedTouch = false;
            }
        }
        else
        {
            time = time / 2;
            float i = 0;
            float rate = 1 / time;
            while (i < 1)
            {
                i += Time.deltaTime * rate;
                if (rep != null) rep.transform.rotation = Quaternion.Lerp(endPos, startPos, i);
                counter = 0;
                yield return null;
            }
            i = 0;
            rate = 1 / time * 5;
            while (i < 1)
            {
                i += Time.deltaTime * rate;
                if (rep != null) rep.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
                counter = 0;
                yield return null;
            }
            Repertir.lockedTouch = false;
            // Starting counter at half of delayedTime means the next shot needs only the other
            // half to pass.
            counter = delayedTime / 2;
        }
    }
}
