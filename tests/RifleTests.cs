/*
 * Drives scripted sessions of the rifle (Run with 1) through the shared Game base and checks the
 * returned text log for firing, fire modes, the charging handle, the magazine, saved options,
 * attachments, zoom, menus and colours. Several tests call Run twice and expect the second session
 * to show preferences written in the first. Lines given to InOrder must appear in that order,
 * while Count and Contains pin exact occurrences or absence.
 */
using System.Text.RegularExpressions;
using Xunit;

public class RifleTests : Game
{
    [Fact]
    public void TriggerFireButtonAndFireClickShoot()
    {
        // Three trigger routes (the trigger tap, the on-screen fire button and a fireClick
        // message) each lower the readout by one, from 29 down to 27. The first shot's log also
        // carries the animation, sound, flash and smoke before the readout and the ejected shell.
        InOrder(Run(1, "tap ok", "tap Canvas/fire", "send ok fireClick"),
            "animation parts: ak47 fire", "sound sounds/fire", "particles muzzle flash/flash", "particles muzzle flash/smoke",
            "text Canvas/Text: x 29", "particles eject shell", "text Canvas/Text: x 28", "text Canvas/Text: x 27");
    }

    [Fact]
    public void AutoRepeatsSemiFiresOnceAndSafeOnlyClicks()
    {
        // Holding the trigger for one second must give at least five shots at the start. After one
        // selector tap, the same hold gives exactly one shot.
        Assert.True(Count(Run(1, "hold ok 1"), "sound sounds/fire") >= 5);
        Assert.Equal(1, Count(Run(1, "tap parts/selector", "hold ok 1"), "sound sounds/fire"));
        // Two selector taps reach the position where the trigger gives only the no-ammo click.
        string safe = Run(1, "tap parts/selector", "tap parts/selector", "tap ok");
        Assert.Equal(0, Count(safe, "sound sounds/fire"));
        Assert.Contains("sound sounds/no ammo", safe);
    }

    [Fact]
    public void SelectorTurnsAutoSemiSafe()
    {
        // The selector cycles semi, safe and back to auto, and each step plays the rate sound
        // before the status image changes.
        InOrder(Run(1, "tap parts/selector", "tap parts/selector", "tap parts/selector"),
            "sound sounds/rate of fire", "image Canvas/status/rate status: semi",
            "sound sounds/rate of fire", "image Canvas/status/rate status: safe",
            "sound sounds/rate of fire", "log full auto", "image Canvas/status/rate status: auto");
    }

    [Fact]
    public void ChargingHandleEjectsAndChambers()
    {
        // Pulling the handle ejects a round, drops the readout to 29 and shows the chambered
        // bullet. A second later the handle is back at x 2, and the next shot takes the readout to
        // 28.
        InOrder(Run(1, "tap parts/charging handle", "wait 1", "look parts/charging handle", "tap ok"),
            "sound sounds/rep pull", "particles eject bullet", "text Canvas/Text: x 29", "shown parts/bullet",
            "parts/charging handle: active position (2.00, 1.00, 0.00) rotation 0.0", "text Canvas/Text: x 28");
    }

    [Fact]
    public void HandleInSafeOrWithMagazineOutChambersNothing()
    {
        // With the selector moved twice, the handle still ejects a round and counts down, but no
        // bullet is shown chambered.
        string safe = Run(1, "tap parts/selector", "tap parts/selector", "tap parts/charging handle", "wait 1");
        InOrder(safe, "particles eject bullet", "text Canvas/Text: x 29");
        Assert.DoesNotContain("shown parts/bullet", safe);
        // With the magazine out, the chambered bullet is hidden and the next handle pull ejects
        // without chambering. The trigger tap then fires nothing, and the readout never reaches
        // 28.
        string magazineOut = Run(1, "tap parts/charging handle", "wait 1", "tap parts/magazine", "wait 1",
            "tap parts/charging handle", "wait 1", "tap ok");
        InOrder(magazineOut, "shown parts/bullet", "animation parts/magazine: ak47SanzerOut", "hidden parts/bullet", "particles eject bullet");
        Assert.DoesNotContain("x 28", magazineOut);
        Assert.Equal(0, Count(magazineOut, "sound sounds/fire"));
    }

    [Fact]
    public void MagazineOutStopsFiringAndInRefills()
    {
        // One shot takes the readout to 29 and the tap after pulling the magazine does not fire.
        // Reinserting resets the readout to 30, and the final tap fires again, for two fire sounds
        // in total.
        string output = Run(1, "tap ok", "tap parts/magazine", "tap ok", "wait 1", "tap parts/magazine", "wait 1",
            "send parts/magazine PlaySoundOut", "send parts/magazine PlaySoundIn", "tap ok");
        // The magazine sounds come only from the PlaySoundOut and PlaySoundIn messages, so they
        // follow the readout change.
        InOrder(output, "text Canvas/Text: x 29", "animation parts/magazine: ak47SanzerOut", "animation parts/magazine: ak47SanzerIn",
            "text Canvas/Text: x 30", "sound sounds/mag out", "sound sounds/mag in", "text Canvas/Text: x 29");
        Assert.Equal(2, Count(output, "sound sounds/fire"));
    }

    [Fact]
    public void EmptyMagazineClicksAndEveryThirdShowsAnAd()
    {
        // Each reload string bundles magazine out, magazine in, a handle pull and a six-second
        // hold as newline-separated steps, so one argument runs a whole reload-and-empty cycle.
        string reload = "tap parts/magazine\nwait 1\ntap parts/magazine\nwait 1\ntap parts/charging handle\nwait 1\nhold ok 6";
        // The magazine is emptied three times. The expected log has an interstitial shown and then
        // a new one requested, and Count demands exactly one show.
        string output = Run(1, "tap parts/charging handle", "wait 1", "hold ok 6", "tap ok", "send parts/magazine CheckForCount",
            reload, reload);
        InOrder(output, "text Canvas/Text: x 0", "hidden parts/bullet", "sound sounds/no ammo", "hidden parts/magazine/top bullet",
            "text Canvas/Text: x 0", "text Canvas/Text: x 0", "ad interstitial shown", "ad interstitial requested");
        Assert.Equal(1, Count(output, "ad interstitial shown"));
    }

    [Fact]
    public void OptionsAreSavedAndComeBack()
    {
        // Canvas/fire has no toggle and only logs an error. Screen on then off flips both
        // autorotation and the saved value, and smoke is turned off and then back on before the
        // shot.
        string first = Run(1, "toggle Canvas/fire on", "toggle Canvas/menu/unlimited on", "toggle Canvas/menu/vibration on",
            "toggle Canvas/menu/shake on", "toggle Canvas/menu/smoke off", "toggle Canvas/menu/screen on", "toggle Canvas/menu/screen off", "shake",
            "toggle Canvas/menu/smoke on", "tap ok", "send ok SetTime");
        InOrder(first, "error: no toggle on Canvas/fire", "prefs ammo = 1", "prefs vibrate = 1", "prefs shake = 1", "prefs smoke = 0",
            "screen autorotate to landscape right on", "prefs screen = 1", "screen autorotate to landscape right off", "prefs screen = 0",
            "vibrate 50 ms", "sound sounds/fire", "prefs smoke = 1", "particles muzzle flash/smoke", "prefs slider = 1");
        // No smoke particle may appear before smoke is re-enabled, so the shake step and the
        // earlier toggles emit none.
        Assert.DoesNotContain("particles muzzle flash/smoke", first.Substring(0, first.IndexOf("prefs smoke = 1")));
        // With unlimited ammo on, the shot leaves the readout untouched, both here and in the next
        // session.
        Assert.DoesNotContain("x 29", first);
        // A second session starts with the saved toggles restored and vibration still on, so its
        // trigger tap vibrates again.
        string next = Run(1, "tap ok");
        InOrder(next, "toggle Canvas/menu/unlimited: on", "toggle Canvas/menu/vibration: on", "toggle Canvas/menu/shake: on",
            "vibrate 50 ms");
        Assert.DoesNotContain("x 29", next);
    }

    [Fact]
    public void AttachmentsSlideOnSuppressShotsAndComeBack()
    {
        string first = Run(1, "send attachments ObjectOne", "wait 1", "look parts/scope", "send attachments IronRotate", "wait 1",
            "look parts/iron front", "send attachments ItemSilencer", "wait 1", "tap ok");
        InOrder(first, "prefs ak47 = 1", "parts/scope: active position (0.00, 1.00, 0.00) rotation 0.0", "prefs ak47 = 13",
            "parts/iron front: active position (3.00, 1.00, 0.00) rotation 90.0", "prefs ak47 = 11", "sound sounds/fire silence");
        Assert.DoesNotContain("particles muzzle flash/flash", first);
        // A later session restores the saved silencer, finding the suppressor at x 5 and still
        // playing the silenced shot.
        InOrder(Run(1, "wait 1", "look parts/suppressor", "tap ok"),
            "parts/suppressor: active position (5.00, 0.00, 0.00) rotation 0.0", "sound sounds/fire silence");
    }

    [Fact]
    public void AttachmentsSlideOffAndSaveTheirOffNumbers()
    {
        // Sending each attachment message twice slides the part on and then off. The saved values
        // after the off steps are checked, the shot plays the plain fire sound, and the special
        // value switches between two numbers.
        string output = Run(1, "send attachments ObjectOne", "wait 1", "send attachments ObjectOne", "wait 1", "look parts/scope",
            "send attachments ItemSilencer", "wait 1", "send attachments ItemSilencer", "wait 1", "tap ok",
            "send attachments IronRotate", "wait 1", "send attachments IronRotate", "wait 1", "look parts/iron front",
            "send attachments SpecalCase", "wait 1", "send attachments SpecalCase");
        InOrder(output, "prefs ak47 = 2", "parts/scope: active position (0.00, 3.00, 0.00) rotation 0.0", "prefs ak47 = 112",
            "sound sounds/fire", "prefs ak47 = 132", "parts/iron front: active position (3.00, 1.00, 0.00) rotation 0.0",
            "prefs ak47 special = 357", "prefs ak47 special = 77");
        Assert.DoesNotContain("fire silence", output);
        // After a separate session sends SpecalCase once more, the next session finds the special
        // part at (-1, 1).
        Run(1, "send attachments SpecalCase");
        Assert.Contains("parts/special: active position (-1.00, 1.00, 0.00)", Run(1, "wait 1", "look parts/special"));
    }

    [Fact]
    public void ZoomEasesInAndOut()
    {
        // Zoom switches the camera between size 3 shifted to x 2 and size 5 at the origin, with
        // the status text alternating between - and +.
        InOrder(Run(1, "tap Canvas/zoom button", "wait 1", "look Main Camera", "tap Canvas/zoom button", "wait 1", "look Main Camera"),
            "text Canvas/status/zoom: -", "Main Camera: active position (2.00, 0.00, -10.00) rotation 0.0 camera size 3.00",
            "text Canvas/status/zoom: +", "Main Camera: active position (0.00, 0.00, -10.00) rotation 0.0 camera size 5.00");
    }

    [Fact]
    public void SecondZoomWithinHalfASecondIsIgnored()
    {
        // Two back-to-back taps leave the camera zoomed in, so the second tap neither zooms out
        // nor changes the text.
        string output = Run(1, "tap Canvas/zoom button", "tap Canvas/zoom button", "wait 1", "look Main Camera");
        Assert.Contains("camera size 3.00", output);
        Assert.DoesNotContain("zoom: +", output);
    }

    [Fact]
    public void MenusStopTouchesOnTheGun()
    {
        // While the menu is open and blurred, the trigger and magazine taps do nothing. After
        // closing, one tap fires, and the tap with the customize panel open does not. AnimSetInt 2
        // sent twice sets 2 and then 0.
        string output = Run(1, "send Canvas/menu ShowHideMenu", "send Canvas/menu BlurOn", "tap ok", "tap parts/magazine",
            "send Canvas/menu BlurOff", "send Canvas/menu ShowHideMenu", "tap ok", "send Canvas/customize ShowHide", "tap ok",
            "send Canvas/customize ShowHide", "send Canvas/customize AnimSetInt 2", "send Canvas/customize AnimSetInt 2");
        InOrder(output, "animation Canvas/menu: menu open", "hidden Canvas/status", "button Canvas/build interactable off",
            "animation Canvas/menu: menu close", "shown Canvas/status", "button Canvas/build interactable on", "sound sounds/fire",
            "animator Canvas/customize: NeonMenuInt = 1", "button Canvas/options interactable off",
            "animator Canvas/customize: NeonMenuInt = 0", "animator Canvas/customize: NeonMenuInt = 2",
            "animator Canvas/customize: NeonMenuInt = 0");
        Assert.Equal(1, Count(output, "sound sounds/fire"));
        Assert.DoesNotContain("SanzerOut", output);
    }

    [Fact]
    public void TriggerStockAndFlashlightMove()
    {
        // The trigger is still at rotation 0 after a tenth-second hold. Stock taps move the stock
        // from x -6 to x -5, and two flashlight taps show and then hide the light.
        InOrder(Run(1, "hold ok 0.1", "look ok", "tap parts/stock", "wait 1", "look parts/stock", "tap parts/stock", "wait 1",
                "look parts/stock", "tap parts/flashlight", "tap parts/flashlight"),
            "ok: active position (0.00, -2.00, 0.00) rotation 0.0",
            "parts/stock: active position (-6.00, 0.00, 0.00) rotation 0.0",
            "parts/stock: active position (-5.00, 0.00, 0.00) rotation 0.0",
            "shown Canvas/light on", "shown light beam", "sound sounds/light",
            "hidden Canvas/light on", "hidden light beam", "sound sounds/light");
    }

    [Fact]
    public void ColourAndCamoAreSavedAndShownNextTime()
    {
        // Changing the colour saves it and tints the body red, and the camo and rain steps
        // recolour the body again.
        string first = Run(1, "send parts ChangeColor red", "send parts/body SaveCamo 2", "send parts RainOn");
        InOrder(first, "prefs ak47 color = red", "colour parts/body: RGBA(1.000, 0.000, 0.000, 1.000)", "prefs ak47 camo = 2");
        // The multiline anchor counts only lines that start with the colour prefix, and at least
        // three are required.
        Assert.True(Regex.Matches(first, "^colour parts/body: ", RegexOptions.Multiline).Count > 2);
        // A session with no steps shows what is restored at start: the saved red and camo 2.
        string next = Run(1);
        Assert.Contains("colour parts/body: RGBA(1.000, 0.000, 0.000, 1.000)", next);
        Assert.Contains("sprite parts/body: camo 2", next);
    }

    [Fact]
    public void ShellsHittingTheFloorAlternateSounds()
    {
        // Three collisions alternate between the two shell sounds, starting with the first.
        InOrder(Run(1, "send eject shell OnParticleCollision", "send eject shell OnParticleCollision", "send eject shell OnParticleCollision"),
            "sound sounds/shell 1", "sound sounds/shell 2", "sound sounds/shell 1");
    }
}
