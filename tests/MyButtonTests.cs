/*
 * Drives MyButton through the stub engine one simulated second at a time, then checks what it
 * draws, which texture bytes its style carries and whose show method a tap reaches. Each test sets
 * the button up with cmd, using a pipe-separated string that names the texture file, the plug-in
 * class and its two methods, then calls show and steps frames with Second. Ads, OtherAds and GUI
 * are static, so the constructor resets them, because xUnit builds a new instance for each test.
 */
using System.IO;
using UnityEngine;
using Xunit;

// A second ad plug-in, never ready, for retargeting the button.
public static class OtherAds {
    public static int shown;
    public static bool isReady() => false;
    public static void show() => shown++;
}

public class MyButtonTests {
    readonly MyButton button = new();

    public MyButtonTests() {
        // A fresh folder per test, where a.png holds byte 1 and b.png byte 2, so assertions can
        // tell which file became the background.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, "a.png"), [1]);
        File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, "b.png"), [2]);
        Ads.ready = false;
        Ads.shown = OtherAds.shown = 0;
        GUI.tap = null;
        // A zero-length frame runs Start without moving the clock, so the first Second is exactly
        // one second in.
        button.Frame(0);
    }

    /// <summary>
    /// The stub clears GUI.drawn before OnGUI, so "hidden" means nothing was drawn in this frame.
    /// </summary>
    string Second() {
        button.Frame(1);
        return GUI.drawn is Rect r ? $"{r.x:0},{r.y:0} {r.width:0}x{r.height:0}" : "hidden";
    }

    /// <summary>
    /// Aims one unit inside the last drawn rectangle's corner; throws if nothing was drawn.
    /// </summary>
    static void Tap() => GUI.tap = (GUI.drawn.Value.x + 1, GUI.drawn.Value.y + 1);

    [Fact]
    public void CmdLoadsTexturePlacesButtonAndChecksOnceASecond() {
        Ads.ready = true;
        button.cmd("a.png|Ads|show|isReady");
        // The repeated cmd is expected to change nothing the assertions see.
        button.cmd("a.png|Ads|show|isReady");
        button.show();
        Assert.Equal("47,586 144x144", Second());
        Assert.Equal([1], GUI.style.normal.background.bytes);
        // Consecutive seconds are expected to alternate between 144 and 120 at the same corner.
        Assert.Equal("47,586 120x120", Second());
        Assert.Equal("47,586 144x144", Second());
    }

    [Fact]
    public void DrawnOnlyWhileShownAndTextureExists() {
        Ads.ready = true;
        button.cmd("a.png|Ads|show|isReady");
        Assert.Equal("hidden", Second());
        button.show();
        Assert.NotEqual("hidden", Second());
        button.hide();
        Assert.Equal("hidden", Second());
        button.show();
        button.cmd("missing.png|Ads|show|isReady");
        Assert.Equal("hidden", Second());
    }

    [Fact]
    public void AppearsAtTheFirstCheckThatFindsTheAdReady() {
        button.cmd("a.png|Ads|show|isReady");
        button.show();
        // Not ready for 100 checks, the button never appears; one ready check is enough.
        for (int i = 0; i < 100; i++)
            Assert.Equal("hidden", Second());
        Ads.ready = true;
        Assert.NotEqual("hidden", Second());
    }

    [Fact]
    public void TapClicksOnceThenHidesFor30To59Checks() {
        Ads.ready = true;
        button.cmd("a.png|Ads|show|isReady");
        button.show();
        Second();
        Tap();
        Second();
        Assert.Equal(1, Ads.shown);
        int hidden = 0;
        // Capped at 100 so a button that never returns still ends the loop.
        while (hidden < 100 && Second() == "hidden")
            hidden++;
        Assert.InRange(hidden, 30, 59);
        // Still 1, so taps during the pause reach no second show.
        Assert.Equal(1, Ads.shown);
    }

    [Fact]
    public void SetNotifAndSetTexRetargetChecksTapsAndPicture() {
        Ads.ready = true;
        button.cmd("a.png|Ads|show|isReady");
        button.show();
        Second();
        button.set_notif("OtherAds");
        button.set_tex("b.png");
        Assert.NotEqual("hidden", Second());
        Assert.Equal([2], GUI.style.normal.background.bytes);
        Tap();
        Second();
        // After set_notif, the tap reaches OtherAds, not Ads.
        Assert.Equal((0, 1), (Ads.shown, OtherAds.shown));
        // OtherAds is never ready, so the button stays hidden even past the longest 59-check
        // pause.
        for (int i = 0; i < 60; i++)
            Assert.Equal("hidden", Second());
    }
}
