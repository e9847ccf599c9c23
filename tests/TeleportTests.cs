// Teleport, seats and fades: Control, Controller, FaderControl and Callable.
using UnityEngine;
using Xunit;

/// <summary>
/// Two apartment tests of moving the view. The sofa seat starts a fade; its camera jump to the
/// marker comes only once the screen is black, and the way back to the head also fades.
/// Callable.Teleport first clears the open menu, then, after a delay, puts the player rig under a
/// transform or at a plain position. The fixed waits sample the state before and after each move.
/// </summary>
public class TeleportTests
{
    [Fact]
    public void Seat_moves_the_camera_to_its_marker_and_back_while_black()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("sofa", -15);
            Host.Wait(2f);
            Host.Head(0, 0, 0);
            // Polls at most 100 times 0.1 s, 10 s, for the fade to begin.
            for (int i = 0; i < 100 && !FaderControl.inProgress(); i++) Host.Wait(0.1f);
            // "%marker-sofa" at once, the camera moved once black.
            InteractiveObject getup = InteractiveObject.getIo("getup-sofa");
            // At the fade's start the "getup" entry is ready but the camera is still on the head.
            Assert.True(getup.isReady() && Controller.isCameraOnHead());
            // 1.1 s later the screen is black and the camera has been put under the marker.
            Host.Wait(1.1f);
            Transform cam = Controller.getCameraTransform(), marker = GameObject.Find("marker-sofa").transform;
            Assert.Equal(marker, cam.parent);
            Assert.Equal(marker.position, cam.position);
            Host.Look("getup-sofa", -15);
            Host.Wait(2f);
            // Once used, "getup" is no longer ready and a fade is running again.
            Assert.False(getup.isReady());
            Assert.True(FaderControl.inProgress());
            Host.Wait(1.1f);
            Assert.True(Controller.isCameraOnHead());
            // Back on the head, the camera's local position is (0, 0.85, 0) again.
            Assert.Equal(new Vector3(0, 0.85f, 0), cam.localPosition);
            Host.Wait(1f);
            // On the head already: no fade. A fade in stays black until a fade out.
            Control.restorePosition();
            Assert.False(FaderControl.inProgress());
            Renderer fader = GameObject.Find("Fader").GetComponent<Renderer>();
            Assert.True(Control.fadeIn());
            Host.Wait(2f);
            Assert.True(fader.enabled && !FaderControl.inProgress());
            Assert.True(Control.fadeOut());
            Host.Wait(1.1f);
            Assert.False(fader.enabled);
        });
    }

    [Fact]
    public void Callable_teleport_clears_the_menu_and_moves_the_rig_under_the_marker()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Host.Wait(0.5f);
            Assert.True(WEMenuControl.isActive());
            // A deck at (10, 0, 0) turned 90° holds a marker at local (0, 0.8, 2) turned 30°, so
            // the marker's world position is (12, 0.8, 0).
            Transform deck = new GameObject("deck").transform, marker = new GameObject("deck-marker").transform;
            deck.position = new Vector3(10, 0, 0);
            deck.rotation = Quaternion.Euler(0, 90, 0);
            marker.SetParent(deck, false);
            marker.localPosition = new Vector3(0, 0.8f, 2);
            marker.localRotation = Quaternion.Euler(0, 30, 0);
            Callable.Teleport(marker)();
            Host.Wait(0.5f);
            Assert.False(WEMenuControl.isActive());
            // Half a second in, the menu is gone but the player has not moved yet.
            Assert.Equal(new Vector3(0, 0.8f, 0), Controller.getPosition());
            Host.Wait(0.6f);
            // After another 0.6 s the rig is under the deck and takes the deck's rotation.
            Transform rig = GameObject.Find("PlayerRig").transform;
            Assert.Equal(deck, rig.parent);
            Assert.Equal(deck.rotation, rig.rotation);
            Assert.Equal(marker.position, Controller.getPosition());
            // Turned by the marker's yaw.
            Assert.Equal(120f, CameraGaze.instance().transform.eulerAngles.y, 1);
            Host.Wait(1f);
            Callable.Teleport(new Vector3(1, 2, 3))();
            Host.Wait(0.5f);
            // A plain position follows the same delay: still at the marker after 0.5 s, at (1, 2,
            // 3) after 1.1 s.
            Assert.Equal(marker.position, Controller.getPosition());
            Host.Wait(0.6f);
            Assert.Equal(new Vector3(1, 2, 3), Controller.getPosition());
        });
    }
}
