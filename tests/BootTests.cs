// The boot screen and the level start with its settings boot.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Gives the text of the UI Text on the named object; it throws if the object or the component
    /// is absent.
    /// </summary>
    private static string Ui(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    /// <summary>The seven game parameters as stored: 1 on, -1 off.</summary>
    private static string Params()
    {
        // The stub PlayerPrefs reads 0 for a key never written, so a 0 in the result marks a
        // parameter that was not stored.
        string s = string.Empty;
        foreach (string p in new[] { "INPUT_LOCK_YAXIS", "INTERACT_LATCH", "INTERACT_LATELOCK", "INTERACT_USE_FLICK", "INPUT_USE_FLICK", "INPUT_SHOWHUD", "SOUND_MENU_SFX_LOUD" })
            s += PlayerPrefs.GetInt("__" + p) + " ";
        return s.Trim();
    }

    [Fact]
    public void Boot_screen_loads_the_apartment_in_the_chosen_mode()
    {
        Isolated.Run(() =>
        {
            Play.Boot();
            // The version label joins the product name and the version with one space.
            Assert.Equal(Application.productName + " " + Application.version, Ui("TextVersion"));
            Host.Click("ButtonSBS");
            Assert.Equal("Now loading...", Ui("HeaderText2"));
            Assert.Equal(1, PlayerPrefs.GetInt("MODE_OK"));
            // After the SBS click the scene is still boot at 0.06 s and is the apartment by 0.16
            // s, with VR mode on.
            Host.Wait(0.06f);
            Assert.Equal("boot", SceneManager.GetActiveScene().name);
            Host.Wait(0.1f);
            Assert.Equal("apartment", SceneManager.GetActiveScene().name);
            Assert.True(Cardboard.SDK.VRModeEnabled);
        });
    }

    [Fact]
    public void Mode_choice_and_safe_mode_take_effect_at_the_next_scene()
    {
        Isolated.Run(() =>
        {
            // Play.Apartment(false) starts without VR; ButtonR is present here, and the later null
            // check shows it is gone in VR mode.
            Play.Apartment(false);
            Assert.False(Cardboard.SDK.VRModeEnabled);
            Assert.NotNull(GameObject.Find("ButtonR"));
            GameSettings.enableAA();
            GameSettings.switchFixDrift();
            Assert.Equal(2, QualitySettings.antiAliasing);
        }, () =>
        {
            Play.Boot();
            Assert.False(Cardboard.SDK.VRModeEnabled);
            Assert.True(Cardboard.SDK.FixDrift);
            Assert.Equal(2, QualitySettings.antiAliasing);
            // Clicking the version label turns on safe mode.
            Host.Click("TextVersion");
            Assert.Equal("SAFE MODE Activated", Ui("TextVersion"));
            // Safe mode only saves: the headset keeps its options until the next scene boots.
            Assert.True(Cardboard.SDK.FixDrift && Cardboard.SDK.DistortionCorrection);
            Host.Click("ButtonSBS");
            Host.Wait(0.5f);
            Assert.True(Cardboard.SDK.VRModeEnabled);
            Assert.Null(GameObject.Find("ButtonR"));
            // Once the apartment has loaded, safe mode has cleared drift fix, distortion
            // correction and anti-aliasing, while the SBS choice has turned VR mode on.
            Assert.False(Cardboard.SDK.FixDrift || Cardboard.SDK.DistortionCorrection);
            Assert.Equal(0, QualitySettings.antiAliasing);
        });
    }

    [Fact]
    public void Level_start_applies_the_settings_and_escape_quits()
    {
        Isolated.Run(() =>
        {
            // A common logic asset whose %startup block stores _started, so _started shows whether
            // the level start ran that block.
            Play.Asset("logic_common", "%startup\nstore _started 1\n");
            Play.Apartment();
            Assert.Contains("Warning: Prefs reset", Play.Log);
            Assert.Contains("English_apartment.txt dialog file loaded. 4 dialogs read.", Play.Log);
            Assert.Contains("logic_apartment.txt logic file loaded.", Play.Log);
            Assert.Equal("1", GameState.retr("_started"));
            Assert.True(Cardboard.SDK.DistortionCorrection);
            Assert.False(Cardboard.SDK.FixDrift || Cardboard.SDK.HighRes);
            Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
            Host.Key("Escape");
            Host.Wait(0.1f);
            // Escape requests quitting and also removes MODE_OK from the prefs.
            Assert.True(Application.isQuitRequested);
            Assert.False(PlayerPrefs.HasKey("MODE_OK"));
        });
    }

    [Fact]
    public void Game_parameters_write_defaults_then_keep_and_replay_stored_values()
    {
        Isolated.Run(() =>
        {
            Play.Boot();
            // The defaults in Params order are: Y-axis lock off, latch on, late lock off, both
            // flicks off, HUD on and loud menu sounds on; loud gives a menu volume of 0.6.
            Assert.Equal("-1 1 -1 -1 1 1 1", Params());
            Assert.Equal(0.6f, GameSettings.getMenuSfxVolume());
            // Switching flips a stored 1 to -1, and the quiet menu volume is 0.12.
            GameParameter.SOUND_MENU_SFX_LOUD.switchValue();
            GameParameter.INTERACT_LATCH.switchValue();
            Assert.Equal(0.12f, GameSettings.getMenuSfxVolume());
        }, () =>
        {
            Play.Boot();
            // The next run keeps the two switched values, latch and loud sounds, at -1, and keeps
            // the volume at 0.12.
            Assert.Equal("-1 -1 -1 -1 1 1 -1", Params());
            Assert.Equal(0.12f, GameSettings.getMenuSfxVolume());
        });
    }
}
