// The five scenes as Unity would load them: each object with its path, tag, components and the
// public field values that its scripts read, a BoxCollider on each thing a finger can touch, and
// blank placeholder sprites and clips. 0 menu, 1 rifle, 2 shotgun, 3 revolver, 4 Smith & Wesson.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The index into this array is the scene number that Program's first argument and Load use, so
    /// reordering it renumbers the scenes.
    /// </summary>
    public static readonly Action[] all = { Menu, Rifle, Shotgun, Revolver357, Smith };

    private static GameObject Make(string path, float x = 0, float y = 0, string tag = null, bool touch = false)
    {
        int slash = path.LastIndexOf('/');
        // A missing parent is made by recursion at the origin with no tag or collider. For
        // example, Make("Canvas/preview/scope") on an empty scene makes Canvas, then
        // Canvas/preview, then scope.
        GameObject parent = slash < 0 ? null : Engine.Find(path.Substring(0, slash)) ?? Make(path.Substring(0, slash));
        GameObject gameObject = new GameObject(path.Substring(slash + 1));
        gameObject.tag = tag ?? gameObject.tag;
        // The parent is set before the position because the stub's position setter subtracts the
        // parent's position. So x and y are world coordinates, and (6, -2) under Canvas at the
        // origin stays (6, -2).
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y, 0);
        if (touch)
            gameObject.AddComponent<BoxCollider>();
        return gameObject;
    }

    private static T Add<T>(string path) where T : Component, new()
    {
        // Reuses an object that the lookup finds, so several Add calls on one path stack
        // components on one object; for example, Canvas/guns ends up with StartScene, Scrollbar
        // and ScrollRect.
        return (Engine.Find(path) ?? Make(path)).AddComponent<T>();
    }

    private static T Get<T>(string path)
    {
        // The object must already exist, because a null lookup makes GetComponent throw; each Get
        // therefore comes after the Make or Sounds call that creates its object.
        return Engine.Find(path).GetComponent<T>();
    }

    private static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    private static void Sounds(params string[] names)
    {
        foreach (string name in names)
            Add<AudioSource>("sounds/" + name).clip = new AudioClip { name = name };
    }

    private static void Cameras()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Make("camera options", 0, 0, "camera options").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    private static GameObject[] Sprites(string path, int count)
    {
        GameObject[] sprites = new GameObject[count];
        for (int i = 0; i < count; i++)
            sprites[i] = Add<SpriteRenderer>(path + "/" + (i + 1)).gameObject;
        return sprites;
    }

    private static void Menu()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject menu = Make("menu");
        // hours feeds the wait that the unlock test expects: the stored hour plus 24 minus the
        // current one.
        menu.AddComponent<MainActivity>().hours = 24;
        morerate links = menu.AddComponent<morerate>();
        links.DeveloperName = "Example Game Studio";
        links.packageName = "com.example.gunsimulator";
        Make("Canvas/guns").AddComponent<StartScene>();
        Scrollbar scroll = Add<Scrollbar>("Canvas/guns");
        scroll.ScrllRect = Add<ScrollRect>("Canvas/guns");
        // Unqualified Scrollbar names the global-namespace script, which name lookup finds before
        // UnityEngine.UI's type; the UI control has to be written in full.
        scroll.ScrllBar = Add<UnityEngine.UI.Scrollbar>("Canvas/guns/scrollbar");
        SetActiveObject preview = Add<SetActiveObject>("Canvas/preview");
        preview.ImeObjekta = "ak47";
        // Index 3 is null, and the loop below skips it through ?. The rest start hidden, so a
        // later SetActive(true) prints a shown line, which MenuTests looks for.
        preview.GmTarget = new[] { Make("Canvas/preview/scope"), Make("Canvas/preview/grip"), Make("Canvas/preview/laser"),
            null, Make("Canvas/preview/suppressor") };
        foreach (GameObject target in preview.GmTarget)
            target?.SetActive(false);
        ButtonInteractable unlocked = Add<ButtonInteractable>("Canvas/preview");
        unlocked.imepuske = "ak47";
        unlocked.PrefsBroj = 11;
        unlocked.buttons = new[] { Add<Button>("Canvas/preview/silenced") };
        // The button starts locked, so the first SetButtonsInteractable in MenuTests shows as
        // interactable on.
        unlocked.buttons[0].interactable = false;
    }

    // What Prebacaj looks up in every gun scene but the Smith & Wesson's.
    private static Prebacaj Gun(string name, int count, float delay, int mode)
    {
        Cameras();
        GameObject ok = Make("ok", 0, -2, "ok", true);
        GlobalTime time = ok.AddComponent<GlobalTime>();
        // Count is the round count: the 30 of scene 1 shows as x 30 in the MenuTests check after
        // StartScrene 1.
        time.Count = count;
        time.delayedTimeMain = delay;
        Prebacaj gun = ok.AddComponent<Prebacaj>();
        gun.ImePuske = name;
        gun.SetModeOfFire = mode;
        // Every Gun scene gets a Revolver, even a gun that is not a revolver; only Revolver357
        // sets its flags and parts.
        gun.revolver = new Revolver();
        gun.pomerajSmoke = 0.5f;
        ok.AddComponent<Interstitial>();
        Make("Canvas/fire", 6, -4, "fire dugme", true);
        // Sets the length of the clip named after the gun plus fire to 0.15 s, on the one parts
        // object that later Add calls such as ColorChange reuse.
        Add<Animation>("parts")[name + " fire"].length = 0.15f;
        Make("Canvas/Text", 0, 4, "text").AddComponent<Text>();
        foreach (string option in new[] { "unlimited", "vibration", "shake", "smoke", "screen" })
            Add<Toggle>("Canvas/menu/" + option).isOn = option == "smoke";
        Add<ParticleSystem>("muzzle flash/smoke");
        Add<ParticleSystem>("muzzle flash/flash");
        Make("eject bullet", 0, 0, "eject bullet").AddComponent<ParticleSystem>();
        Sounds("fire", "no ammo", "fire silence", "rep pull", "rep release");
        return gun;
    }

    private static void Rifle()
    {
        // 30 rounds, a 0.15 delay and mode 3, against the shotgun's 6, 0.3 and 2.
        Prebacaj gun = Gun("ak47", 30, 0.15f, 3);
        gun.isRifle = true;
        gun.recoilValue = 0.3f;
        gun.gameObject.AddComponent<rotateOk>().animationValue = 20;
        ColorChange colors = Add<ColorChange>("parts");
        colors.ImePuske = "ak47 color";
        CamoSelector camo = Add<CamoSelector>("parts/body");
        camo.ImePuske = new[] { "ak47 camo" };
        camo.sprites = new[] { Blank("camo 0"), Blank("camo 1"), Blank("camo 2") };
        Add<SpriteRenderer>("parts/body").sprite = camo.sprites[0];
        gun.MovableRep = Add<SpriteRenderer>("parts/bolt carrier").transform;
        gun.bullet = Make("parts/bullet", 1, 0, "bullet");
        gun.bullet.AddComponent<SpriteRenderer>();
        gun.bulletSprite = Add<SpriteRenderer>("parts/bullet sprite").gameObject;
        // The bolt, the shotgun pump and the revolver hammer all carry the rep tag and a collider;
        // here and on the pump, horizontalLimitSet is 1 and bulletInValue is 0.2.
        Repertir bolt = Make("parts/charging handle", 2, 1, "rep", true).AddComponent<Repertir>();
        bolt.horizontalLimitSet = 1;
        bolt.bulletInValue = 0.2f;
        Reload magazine = Make("parts/magazine", 0, -4, "magazin", true).AddComponent<Reload>();
        magazine.gameObject.AddComponent<Animation>();
        magazine.dugme = Make("Canvas/magazine", 6, -2, null, true);
        Make("parts/magazine/top bullet", 0, -4, "magazin bullet").AddComponent<SpriteRenderer>();
        FireRate selector = Make("parts/selector", -2, -1, null, true).AddComponent<FireRate>();
        selector.numberOfPos = 3;
        selector.rotateValue = 60;
        selector.pos2 = -30;
        selector.pos3 = -60;
        selector.setMode = 2;
        // Three sprites for three positions; setMode 2 and the rate status image both start at
        // index 2, auto, so the two agree on load.
        selector.sprite = new[] { Blank("safe"), Blank("semi"), Blank("auto") };
        Add<Image>("Canvas/status/rate status").sprite = selector.sprite[2];
        Add<Text>("Canvas/status/zoom").text = "+";
        CameraIn zoom = Make("Canvas/zoom button", -6, 4, null, true).AddComponent<CameraIn>();
        zoom.zoomedSize = 3;
        zoom.duration = 1;
        zoom.endPos = new Vector3(2, 0, -10);
        Sounds("mag in", "mag out", "rate of fire", "shell 1", "shell 2", "light");
        Make("eject shell", 0, 0, "eject shell").AddComponent<ParticleSystem>();
        Add<ShellSoundPlayer>("eject shell");
        MenuScript menu = Add<MenuScript>("Canvas/menu");
        menu.gameObject.AddComponent<Animation>();
        // Engine.Find here needs Canvas/status, made by Add<Image> above, so this order matters;
        // the customize pop-up gets the same list.
        menu.gms = new[] { Engine.Find("Canvas/status") };
        Make("Canvas/build", 0, 0, "button build").AddComponent<Button>();
        CustomizePopUp customize = Add<CustomizePopUp>("Canvas/customize");
        customize.gameObject.AddComponent<Animator>();
        customize.gms = new[] { Engine.Find("Canvas/status") };
        Make("Canvas/options", 0, 0, "button options").AddComponent<Button>();
        AttachmentManager attachments = Add<AttachmentManager>("attachments");
        attachments.ImePuske = "ak47";
        // Each item is made at its start place and given an end place: the scope goes from (0, 3)
        // to (0, 1), and the suppressor from (8, 0) to (5, 0).
        attachments.special = "ak47 special";
        attachments.item1 = Make("parts/scope", 0, 3);
        attachments.endPos1 = new Vector3(0, 1, 0);
        attachments.item2 = Make("parts/grip", 2, -3);
        attachments.endPos2 = new Vector3(2, -1, 0);
        attachments.item3 = Make("parts/laser", 3, -3);
        attachments.endPos3 = new Vector3(3, -1, 0);
        attachments.item4 = Make("parts/bipod", 4, -3);
        attachments.endPos4 = new Vector3(4, -1, 0);
        attachments.item5 = Make("parts/special", -1, 3);
        attachments.endPos5 = new Vector3(-1, 1, 0);
        attachments.itemS = Make("parts/suppressor", 8, 0);
        attachments.endPosS = new Vector3(5, 0, 0);
        attachments.iron1 = Make("parts/iron front", 3, 1);
        attachments.iron2 = Make("parts/iron rear", -1, 1);
        ToggleItem stock = Make("parts/stock", -5, 0, null, true).AddComponent<ToggleItem>();
        stock.startPos1 = new Vector3(-5, 0, 0);
        stock.endPos1 = new Vector3(-6, 0, 0);
        lightsOnOff flashlight = Make("parts/flashlight", 4, 0, null, true).AddComponent<lightsOnOff>();
        flashlight.button = Make("Canvas/light on");
        // The light button and beam start hidden, so showing them prints a shown line.
        flashlight.button.SetActive(false);
        flashlight.LightSlika = Make("light beam", 6, 0);
        flashlight.LightSlika.SetActive(false);
        // Needs sounds/light, which the Sounds call earlier in this method makes.
        flashlight.sound = Get<AudioSource>("sounds/light");
    }

    private static void Shotgun()
    {
        Prebacaj gun = Gun("shotgun", 6, 0.3f, 2);
        gun.isShotgun = true;
        Repertir pump = Make("parts/pump", 0, 1, "rep", true).AddComponent<Repertir>();
        pump.isShotgun = true;
        pump.horizontalLimitSet = 1;
        pump.bulletInValue = 0.2f;
        gun.MovableRep = pump.transform;
        gun.bullet = gun.bulletSprite = Make("parts/shell", 1, 0, "bullet");
        gun.bullet.AddComponent<SpriteRenderer>();
        ShotgunAmmo port = Make("parts/shell port", 3, -1, null, true).AddComponent<ShotgunAmmo>();
        port.point = port.transform;
        GameObject shell = Engine.Asset(new GameObject("shotgun shell"));
        shell.AddComponent<Animation>();
        port.shellPrefab = shell.transform;
        Add<Text>("Canvas/BulletInfoText");
    }

    private static void Revolver357()
    {
        // Five chambers: Count 5 matches the five cylinder bullets and the five reload bullets
        // below.
        Prebacaj gun = Gun("357", 5, 0.35f, 2);
        gun.revolver.isRevolver = true;
        gun.revolver.withHammer = true;
        gun.revolver.animBure = Make("burence", 2, 0, null, true).AddComponent<Animator>();
        gun.revolver.revolverBullets = Sprites("burence/bullets", 5);
        // The round-count Text made by Gun is shared: the cylinder's buttonText and the reload
        // script's textColor are the same component.
        gun.revolver.buttonText = Get<Text>("Canvas/Text");
        Repertir hammer = Make("parts/hammer", -2, 1, "rep", true).AddComponent<Repertir>();
        hammer.isRevolver = true;
        hammer.from = Make("parts/hammer/from").transform;
        hammer.to = Make("parts/hammer/to").transform;
        // Only the end transforms are turned, the hammer by 30 degrees and the trigger by -20
        // about z; the start ones keep the identity rotation.
        hammer.to.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
        hammer.fromOk = Make("parts/hammer/trigger from").transform;
        hammer.toOk = Make("parts/hammer/trigger to").transform;
        hammer.toOk.rotation = Quaternion.Euler(new Vector3(0, 0, -20));
        // The Smith & Wesson's hammer script is present on this hammer but disabled.
        hammer.gameObject.AddComponent<SmithtRep>().enabled = false;
        Sounds("hammer", "spin", "bullet in", "shell drop", "rev open chamber", "rev close chamber");
        // The cylinder image holds SmithBureRotate and an Animator; the Get<Animator> below
        // depends on this, so this line must come first.
        Make("burence image", 2, 0, "burence image").AddComponent<SmithBureRotate>().gameObject.AddComponent<Animator>();
        SmithPlayAnim cylinder = Add<SmithPlayAnim>("burence");
        cylinder.SpinSound = Get<AudioSource>("sounds/spin");
        cylinder.bureAnimator = Get<Animator>("burence image");
        RevolverScript reload = Add<RevolverScript>("parts");
        reload.kapisle = Sprites("parts/reload bullets", 5);
        reload.textColor = gun.revolver.buttonText;
    }

    private static void Smith()
    {
        Cameras();
        // Unlike the other guns, this scene skips Gun: SmithPreb takes Prebacaj's place, with no
        // GlobalTime, toggles or Interstitial, and each link is set by hand below.
        SmithPreb gun = Make("ok", 0, -2, "ok", true).AddComponent<SmithPreb>();
        Sounds("fire", "fire silence", "no ammo");
        gun.gunShot = Get<AudioSource>("sounds/fire");
        gun.gunShotSilence = Get<AudioSource>("sounds/fire silence");
        gun.noAmmoSound = Get<AudioSource>("sounds/no ammo");
        Add<Animation>("parts");
        gun.parts = Engine.Find("parts");
        gun.smoke = Add<ParticleSystem>("muzzle flash/smoke");
        gun.text1 = Add<TextMesh>("text");
        gun.text1.text = "x 6";
        gun.BureAnimator = Add<Animator>("burence");
        Add<SmithPlayAnim>("burence").bureAnimator = gun.BureAnimator;
        gun.bureImage = Make("burence image", 0, 0, "burence image");
        gun.rotate = gun.bureImage.AddComponent<SmithBureRotate>();
        gun.bureImage.AddComponent<Animator>();
        // caps[0] is the object named 1, so kapisla1 to kapisla6 follow the names 1 to 6.
        GameObject[] caps = Sprites("burence image/caps", 6);
        gun.kapisla1 = caps[0];
        gun.kapisla2 = caps[1];
        gun.kapisla3 = caps[2];
        gun.kapisla4 = caps[3];
        gun.kapisla5 = caps[4];
        gun.kapisla6 = caps[5];
        SmithtRep hammer = Make("parts/hammer", -2, 1, "rep", true).AddComponent<SmithtRep>();
        hammer.targetItem = hammer.gameObject;
        hammer.OkObject = gun.gameObject;
        hammer.burenceAnimator = gun.BureAnimator;
        hammer.from = Make("parts/hammer/from").transform;
        hammer.ToTransform = Make("parts/hammer/to").transform;
        hammer.ToTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
        hammer.fromOk = Make("parts/hammer/trigger from").transform;
        hammer.ToOkTransform = Make("parts/hammer/trigger to").transform;
        hammer.parts = gun.parts;
        hammer.RealBure = gun.BureAnimator.gameObject;
        hammer.okCollider = gun.gameObject;
        hammer.rotate = gun.rotate;
        hammer.bureImage = gun.bureImage;
        hammer.prebacaj = hammer.preb = gun;
        hammer.text1 = gun.text1;
    }
}
