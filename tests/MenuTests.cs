/*
 * Starts the menu scene, 0, through Game.Run and checks the printed lines for the scene switch and
 * quit, the flung gun list, the store links, the stored start hour, the saved screen option and
 * the saved attachment number. Tests that run the game more than once rely on the prefs file
 * lasting between starts, so a later start sees what an earlier one stored.
 */
using System;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void OpenGunAndQuit()
    {
        InOrder(Run(0, "send Canvas/guns StartScrene 1"), "scene 1 loaded", "text Canvas/Text: x 30");
        // The test expects back in the menu to quit before MoreApps runs, so no url line appears.
        string quit = Run(0, "back", "send menu MoreApps");
        Assert.Contains("quit", quit);
        Assert.DoesNotContain("url", quit);
    }

    [Fact]
    public void GunListIsFlungAndScrollbarStartsAtZero()
    {
        string output = Run(0, "look Canvas/guns/scrollbar");
        Assert.Contains("scroll Canvas/guns flung (0.00, 1000.00)", output);
        Assert.Contains("scrollbar 0", output);
    }

    [Fact]
    public void StoreLinks()
    {
        InOrder(Run(0, "send menu MoreApps", "send menu RateApp", "send menu OpenLinkPrivacy"),
            "url market://search?q=pub:Example Game Studio",
            "url market://details?id=com.example.gunsimulator",
            "url https://studio-privacy.example/");
    }

    [Fact]
    public void FirstStartStoresTheHourAndALaterStartWaitsForIt()
    {
        string before = DateTime.Now.ToString("yyyyMMddHH");
        string first = Run(0);
        string after = DateTime.Now.ToString("yyyyMMddHH");
        Assert.True(first.Contains("prefs vrmeme = " + before) || first.Contains("prefs vrmeme = " + after), first);
        // The stamp is the hour written as yyyyMMddHH, and the readings taken before and after
        // each run allow for the hour turning mid-run. A stamp ending in hour 10, read back at
        // hour 12 of the same day, expects ceka se = 22.
        int stamp = int.Parse(first.Contains(before) ? before : after);
        before = DateTime.Now.ToString("yyyyMMddHH");
        string later = Run(0, "send menu TimeToUnlock");
        after = DateTime.Now.ToString("yyyyMMddHH");
        Assert.DoesNotContain("prefs", later);
        Assert.True(later.Contains("log ceka se = " + (stamp + 24 - int.Parse(before)))
            || later.Contains("log ceka se = " + (stamp + 24 - int.Parse(after))), later);
    }

    [Fact]
    public void AutorotationFollowsTheSavedScreenOption()
    {
        Assert.Contains("screen autorotate to landscape right off", Run(0));
        // The option is toggled in scene 1, the rifle, and read by scene 0 through the shared
        // prefs file.
        Run(1, "toggle Canvas/menu/screen on");
        Assert.Contains("screen autorotate to landscape right on", Run(0));
    }

    [Fact]
    public void SavedNumberShowsItsTargetAndUnlocksButtons()
    {
        string first = Run(0, "send Canvas/preview SetButtonsInteractable", "send Canvas/preview SetButtonsInteractable",
            "send Canvas/preview SaveGM 11");
        InOrder(first, "button Canvas/preview/silenced interactable on", "button Canvas/preview/silenced interactable off",
            "prefs ak47 = 11");
        string next = Run(0, "send Canvas/preview OnOff Canvas/preview/scope");
        InOrder(next, "shown Canvas/preview/suppressor", "button Canvas/preview/silenced interactable on",
            "shown Canvas/preview/scope", "prefs ak47 = 1");
        Assert.Contains("shown Canvas/preview/scope", Run(0));
    }

    [Fact]
    public void ButtonsStayLockedWhileAnotherNumberIsSaved()
    {
        Run(0, "send Canvas/preview SaveGM 3");
        string next = Run(0, "look Canvas/preview/silenced");
        Assert.Contains("shown Canvas/preview/laser", next);
        Assert.DoesNotContain("shown Canvas/preview/suppressor", next);
        Assert.Contains("interactable off", next);
    }
}
