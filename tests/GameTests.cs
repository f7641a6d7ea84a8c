/*
 * Drives the host the way a player would: each test calls Program.Start, types commands through
 * Program.Do, then checks the current level's objects, the saved prefs and the captured console
 * lines. Effects that are only logged, such as ad requests, plug-in calls and sound starts, are
 * checked by counting their log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the host as the program does and plays what a player types. One class, so none run in parallel.
public class GameTests
{
    /// <summary>
    /// Collects all console output, including Debug.Log lines, so that tests can count what ads and
    /// plug-ins were asked to do.
    /// </summary>
    readonly StringWriter log = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so each one starts with no prefs file, which
    /// means 0 cash, and with an empty log.
    /// </summary>
    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(log);
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Do(command);
    }

    static void ToFireLevel()
    {
        Program.Start();
        Play("click play", "click select");
    }

    static GameObject O(string name) => Program.Find(name);
    static string Text(string name) => O(name).GetComponent<TextMesh>().text;
    static Vector3 Facing(string name) => O(name).transform.TransformDirection(new Vector3(0, 0, 1));
    static bool Burning(int fire) => Player.objects.Any(o => o.name.StartsWith($"fire{fire}.") && o.activeSelf);
    /// <summary>
    /// Counts output lines equal to line; TrimEnd drops a trailing \r where Console writes \r\n.
    /// </summary>
    int Count(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void MenuOpensWithAnInterstitial()
    {
        Program.Start();
        Assert.Equal(1, Count("HZInterstitialAd.fetch default"));
        Assert.Equal(1, Count("HZInterstitialAd.show default"));
    }

    [Fact]
    public void MenuButtonsReachTheirTargets()
    {
        Program.Start();
        Play("click moreapps", "click feedback", "click exit");
        Assert.Equal(1, Count("AdNetwork.moreAppsLink"));
        Assert.Equal(1, Count("AdNetwork.SendFeedbackMail"));
        Assert.Equal(1, Count("com.unity.exitdialog.MainActivity.ShowExitDialog"));
        // Escape on the menu shows an AdMob interstitial and the exit dialog again, so the dialog
        // count reaches 2.
        Play("key Escape");
        Assert.Equal(1, Count("AdMob.showInterstitial"));
        Assert.Equal(2, Count("com.unity.exitdialog.MainActivity.ShowExitDialog"));
        Play("click play");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BrowsingShowsOneTruckAtATimeAndStopsAtTheEnds()
    {
        Program.Start();
        // Two clicks on left still end on the red truck, because browsing stops at the end instead
        // of wrapping.
        Play("click play", "click left", "click left");
        Assert.True(O("red truck").activeSelf && O("white busbar").activeSelf && O("buy").activeSelf);
        Assert.False(O("yellow truck").activeSelf || O("yellow busbar").activeSelf);
        Assert.Equal("5000$", Text("price"));
        Play("click right");
        Assert.True(O("yellow truck").activeSelf && O("yellow busbar").activeSelf);
        Assert.False(O("red truck").activeSelf || O("white busbar").activeSelf || O("buy").activeSelf);
        Assert.Equal("0$", Text("price"));
        Play("click right", "click left");
        Assert.True(O("red truck").activeSelf);
    }

    [Fact]
    public void BuyingTheRedTruckTakesItsPriceOnce()
    {
        PlayerPrefs.SetInt("Cash", 6000);
        Program.Start();
        // The second buy is not charged again: 6000 - 5000 leaves 1000, which is both saved and
        // shown.
        Play("click play", "click left", "click buy", "click buy");
        Assert.Equal("1000$", Text("cash"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("redtruckstatus"));
        Assert.False(O("cashdialog").activeSelf);
    }

    [Fact]
    public void BuyingWithoutEnoughCashOpensTheDialog()
    {
        // 4999 is one short of the red truck's 5000 price.
        PlayerPrefs.SetInt("Cash", 4999);
        Program.Start();
        Play("click play", "click left", "click buy");
        Assert.True(O("cashdialog").activeSelf);
        Play("click okbutton");
        Assert.False(O("cashdialog").activeSelf);
        Play("click buy", "click right");
        Assert.False(O("cashdialog").activeSelf);
        Assert.Equal("4999$", Text("cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("redtruckstatus"));
    }

    [Fact]
    public void SelectGoesForwardAndBackGoesBack()
    {
        Program.Start();
        Play("click play", "key Escape");
        Assert.Equal(1, Application.loadedLevel);
        Play("click play", "click select");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void ShowcaseTurnsAndEnterSwapsTheMaterial()
    {
        Program.Start();
        Play("click play");
        var before = Facing("yellow truck");
        Play("wait 1");
        var after = Facing("yellow truck");
        // 30 frames of 1/30 s turn the truck 18 degrees about y. Atan2(x, z) gives the heading,
        // and the last argument compares to one decimal place.
        Assert.Equal(18, (Math.Atan2(after.x, after.z) - Math.Atan2(before.x, before.z)) * 180 / Math.PI, 1);
        Play("key Return");
        var selection = O("selection").GetComponent<excavatorselectionscript>();
        // Return makes the last of the 45 materials the mat2 object.
        Assert.Same(selection.mat2, selection.materials[44]);
    }

    [Fact]
    public void TruckIsPaintedAsChosen()
    {
        ToFireLevel();
        // Material 4 carries the chosen colour: blue for the default yellow truck, red after
        // choosing the red one.
        Assert.Equal(Color.blue, O("truck").GetComponent<Renderer>().materials[4].color);
        Program.Start();
        Play("click play", "click left", "click select");
        Assert.Equal(Color.red, O("truck").GetComponent<Renderer>().materials[4].color);
    }

    [Fact]
    public void WheelsTurnUnlessBraked()
    {
        ToFireLevel();
        var before = Facing("wheel front");
        // wait 0.1 runs three frames, which is enough for the wheel to turn.
        Play("wait 0.1");
        Assert.NotEqual(before, Facing("wheel front"));
        Play("hold brake");
        before = Facing("wheel front");
        Play("wait 0.1");
        Assert.Equal(before, Facing("wheel front"));
        Play("release", "wait 0.1");
        Assert.NotEqual(before, Facing("wheel front"));
    }

    [Fact]
    public void WaterPutsTheFiresOutOneAfterAnother()
    {
        ToFireLevel();
        // Without water, fire 4 keeps burning. With the stream on, the fires go out in the order
        // 4, 5, 1, 2, 3 over about 28 seconds; then the stream and controls turn off, success
        // shows and time stops.
        Play("wait 6");
        Assert.True(Burning(4));
        Play("click water");
        Assert.True(O("stream").activeSelf);
        Play("wait 6");
        Assert.False(Burning(4));
        Assert.True(Burning(5));
        Play("wait 10");
        Assert.False(Burning(5) || Burning(1));
        Assert.True(Burning(2));
        Assert.False(O("success").activeSelf);
        Play("wait 12");
        Assert.False(Burning(2) || Burning(3) || O("stream").activeSelf || O("controls").activeSelf);
        Assert.True(O("success").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WoodOnTheGroundFailsTheLevel()
    {
        ToFireLevel();
        // Wood touching the truck does nothing, but wood touching the object tagged ground fails
        // the level, stops time and shows one Chartboost ad.
        Play("hit wood truck", "wait 1");
        Assert.False(O("failed").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play("hit wood ground", "wait 1");
        Assert.True(O("failed").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("AdNetwork.showChartboost Default"));
    }

    [Fact]
    public void EngineSoundPlays()
    {
        ToFireLevel();
        // The engine is already playing after the level's first frames, and Play is not called
        // again during the next second.
        Assert.True(O("engine").GetComponent<AudioSource>().isPlaying);
        Play("wait 1");
        Assert.Equal(1, Count("AudioSource.Play engine"));
    }
}
