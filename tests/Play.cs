// What the tests do as the player: start the example's host on the test's prefs file, pick a
// viewing mode, close the start menu; and what they read back: the log and the screen.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public static class Play
{
    private static StringWriter log;

    /// <summary>The game's log since the launch started.</summary>
    public static string Log { get { return log == null ? string.Empty : log.ToString(); } }

    /// <summary>The boot screen, as the example starts it.</summary>
    public static void Boot()
    {
        Begin();
        Host.Start(Environment.GetEnvironmentVariable("GAME_PREFS"));
        Host.Wait(0.1f);
    }

    /// <summary>The apartment through the boot screen's 3D or side-by-side button.</summary>
    public static void Apartment(bool stereo = true)
    {
        Boot();
        Host.Click(stereo ? "ButtonSBS" : "Button3D");
        Host.Wait(0.5f);
        Assert.Equal("apartment", SceneManager.GetActiveScene().name);
    }

    /// <summary>The apartment with the start menu closed by a stare at "Close menu".</summary>
    public static void Exploring(bool stereo = true)
    {
        Apartment(stereo);
        Host.Wait(0.5f);
        Assert.True(Host.Look("Close menu"));
        Host.Wait(1.5f);
        Assert.False(WEMenuControl.isActive());
        // The closed menu's entry, destroyed while gazed at, hands control back to the default.
        Assert.True(InteractiveObject.isDefaultIOActive());
        Host.Head(0, 0, 0);
        Host.Wait(0.5f);
    }

    /// <summary>A scene of that name with nothing in it, for the parts that run without a scene.</summary>
    public static void Empty(string name)
    {
        Begin();
        SceneManager.LoadScene(SceneManager.Register(name, () => { }));
    }

    /// <summary>The log captured and the prefs read from the test's file, with no scene yet.</summary>
    public static void Begin()
    {
        log = new StringWriter();
        Console.SetOut(log);
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("GAME_PREFS");
    }

    /// <summary>Runs that as on a device whose locale has a decimal comma (German).</summary>
    public static void WithDecimalComma(Action body)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { body(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>A text asset as the project's Resources would hold it.</summary>
    public static void Asset(string name, string text)
    {
        Resources.Register(name, new TextAsset(text));
    }

    /// <summary>The text an object shows, or null when it is hidden.</summary>
    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        TextMesh t = go == null ? null : go.GetComponent<TextMesh>();
        if (t == null || !go.GetComponent<Renderer>().enabled || t.color.a == 0) return null;
        return t.text;
    }

    public static void NoScriptFailed()
    {
        Assert.Empty(Engine.Exceptions);
    }
}
