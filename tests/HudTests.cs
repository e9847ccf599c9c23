// The HUD: the current object's four hints while the setting is on, the head level and no
// menu or fade runs.
using Xunit;

public class HudTests
{
    [Fact]
    public void Hud_shows_the_current_objects_hints()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // Before anything is gazed at, the HUD shows the default walk hints.
            Assert.Equal("Keep your head tilted ~15° right as shown", Play.Text("hud-top"));
            Assert.Equal("Walk", Play.Text("hud-right"));
            Assert.Equal("or controller or 'feet' button", Play.Text("hud-bt"));
            Host.Look("lift-panel");
            Host.Wait(0.4f);
            // Gazing at the lift panel swaps in its two actions, left and right.
            Assert.Equal("Call", Play.Text("hud-left"));
            Assert.Equal("Go down", Play.Text("hud-right"));
        });
    }

    [Fact]
    public void Hud_hides_when_off_not_level_in_dialog_menu_or_fading()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Control.setShowhud(false);
            Host.Wait(0.1f);
            // With the setting off, the top hint is gone.
            Assert.Null(Play.Text("hud-top"));
            Control.setShowhud(true);
            // Looking 45 degrees down hides the hints; looking ahead again brings them back.
            Host.Head(0, 45, 0);
            Host.Wait(0.1f);
            Assert.Null(Play.Text("hud-right"));
            Host.Head(0, 0, 0);
            Host.Wait(0.1f);
            Assert.Equal("Walk", Play.Text("hud-right"));
            // A dialog holds control with no hints to show.
            Host.Look("fruits");
            Host.Wait(0.4f);
            // Staring at the fruits and tilting starts a dialog, and the hints hide while it runs.
            Host.Axis("Tilting", 1);
            Host.Wait(0.2f);
            Assert.Null(Play.Text("hud-right"));
            Host.Axis("Tilting", 0);
            Host.Head(0, 0, 0);
            // The 3 s wait lets the dialog finish before the hints are checked again.
            Host.Wait(3f);
            Assert.Equal("Walk", Play.Text("hud-right"));
            // A fade hides the hints until it has run out.
            Control.fadeIn();
            Host.Wait(0.1f);
            Assert.Null(Play.Text("hud-right"));
            Control.fadeOut();
            Host.Wait(3f);
            Assert.Equal("Walk", Play.Text("hud-right"));
            // Stacking the start menu hides the hints as well.
            WEMenuControl.stack(Menu.getStartMenu());
            Host.Wait(0.3f);
            Assert.Null(Play.Text("hud-right"));
        });
    }
}
