/*
 * Drives scripted sessions of the shotgun (Run with 2), the revolver (3) and the Smith (4) through
 * the shared Game base, and checks the text log each session returns. Each step is a tap, wait,
 * send, drag or look. InOrder is given log lines in the order they must appear, Count pins how
 * often a line occurs, and substring checks guard what must not appear before a given point.
 */
using System.Linq;
using Xunit;

public class RevolverAndShotgunTests : Game
{
    [Fact]
    public void ShotgunLoadsShellsFiresAndPumps()
    {
        string output = Run(2, "tap parts/shell port", "tap ok", "wait 1", "tap parts/pump", "wait 1", "tap parts/shell port",
            "wait 1", "tap parts/shell port", "wait 4");
        InOrder(output, "animation parts: shotgun fire", "sound sounds/fire", "sound sounds/rep pull", "particles eject bullet",
            "text Canvas/Text: x 5", "shown parts/shell", "text Canvas/BulletInfoText: x 6",
            "animation shotgun shell(Clone): shotgun ammo in", "removed shotgun shell(Clone)");
        // The readout reaching 6 must be logged exactly once, so a loaded shell updates the text a
        // single time.
        Assert.Equal(1, Count(output, "text Canvas/BulletInfoText: x 6"));
        // The first shell-port tap comes before any shot, so nothing logged before the fire
        // animation may mention BulletInfoText.
        Assert.DoesNotContain("BulletInfoText", output.Substring(0, output.IndexOf("shotgun fire")));
    }

    [Fact]
    public void ShotgunFiresOnlyPumpedAndWithThePumpForward()
    {
        string output = Run(2, "tap ok", "wait 1", "tap ok", "send ok fireClick", "tap parts/pump", "send ok fireClick", "wait 1",
            "tap ok");
        // Of the trigger attempts, only two may give the fire sound. The order requires the
        // no-ammo click between the first shot and the pump sound.
        Assert.Equal(2, Count(output, "sound sounds/fire"));
        InOrder(output, "sound sounds/fire", "sound sounds/no ammo", "sound sounds/rep pull", "sound sounds/fire");
        // A fresh session shows that a fireClick alone fires the shotgun at the start, with no
        // click.
        string fireButton = Run(2, "send ok fireClick");
        Assert.Contains("sound sounds/fire", fireButton);
        Assert.DoesNotContain("no ammo", fireButton);
    }

    [Fact]
    public void RevolverCocksFiresSpinsAndReloads()
    {
        // One session cocks, fires, taps the cylinder and sends the animation events. The expected
        // log ties the cocked hammer at 30 degrees, the readout dropping to 4, the reload sprites
        // and the readout returning to 5 in that order.
        InOrder(Run(3, "tap parts/hammer", "wait 0.5", "look parts/hammer", "tap ok", "wait 0.5", "tap burence", "send ok EjectBarrell",
                "send parts RRbulletsOff", "send parts RRbulletsOn 2", "send parts BulletIn", "send parts ShellDrop",
                "send parts revOpenChamber", "send parts revCloseChamber", "wait 4.5"),
            "sound sounds/hammer", "parts/hammer: active position (-2.00, 1.00, 0.00) rotation 30.0",
            "animator burence: 357bureanim", "sprite off burence/bullets/1", "animation parts: 357 fire", "sound sounds/fire",
            "text Canvas/Text: x 4", "animator burence: lrcbure1", "animator burence image: PosCount = 2",
            "animation parts: 357 reload", "sprite off parts/reload bullets/5", "sprite on parts/reload bullets/3",
            "sound sounds/bullet in", "sound sounds/shell drop", "sound sounds/rev open chamber", "sound sounds/rev close chamber",
            "sprite on burence/bullets/1", "text Canvas/Text: x 5");
    }

    [Fact]
    public void RevolverFiredChamberClicks()
    {
        // Each element packs a tap and a half-second wait as newline-separated steps, giving six
        // trigger pulls. Five fire sounds plus a click after the readout reaches 0 means the sixth
        // pull hits a fired chamber.
        string output = Run(3, Enumerable.Repeat("tap ok\nwait 0.5", 6).ToArray());
        Assert.Equal(5, Count(output, "sound sounds/fire"));
        InOrder(output, "text Canvas/Text: x 0", "sound sounds/no ammo");
    }

    [Fact]
    public void SmithHammerCocksAndTriggerFires()
    {
        // Dragging the hammer by -20 leaves it at 20 degrees. The trigger then sits at 340, the
        // hammer falls to 0, and the readout goes from 5 to 4 only after the fire animation.
        InOrder(Run(4, "drag parts/hammer -20", "look parts/hammer", "look ok", "wait 1", "look parts/hammer", "tap ok", "wait 2",
                "tap ok"),
            "animator burence: bure = 1", "parts/hammer: active position (-2.00, 1.00, 0.00) rotation 20.0",
            "ok: active position (0.00, -2.00, 0.00) rotation 340.0", "parts/hammer: active position (-2.00, 1.00, 0.00) rotation 0.0",
            "sprite off burence image/caps/2", "particles muzzle flash/smoke", "animation parts: SmithFireReady", "text text: x 5",
            "animation parts: SmithFire", "animator burence image: PosCount = 2", "text text: x 4");
    }

    [Fact]
    public void SmithFiredChamberClicksWithTheHammer()
    {
        // Seven tap-and-wait pairs give six smoke bursts. The seventh pull, after the readout
        // reads 0, brings the no-ammo click followed by the hammer animation.
        string output = Run(4, Enumerable.Repeat("tap ok\nwait 2", 7).ToArray());
        InOrder(output, "text text: x 0", "sound sounds/no ammo", "animation parts: SmithHammer");
        Assert.Equal(6, Count(output, "particles muzzle flash/smoke"));
    }
}
