// Head tracking and look: the headset's pose, keyboard and touch turns, recenter and Y-lock.
using UnityEngine;
using Xunit;

public class LookTests
{
    [Fact]
    public void Camera_follows_the_headset()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            // The headset reports a rotation and a small position offset.
            Cardboard.SDK.SetSensors(Quaternion.Euler(10, 30, 5), new Vector3(0, 0.1f, 0));
            Host.Wait(0.1f);
            Transform cam = Controller.getCameraTransform();
            // The camera's forward vector must match the headset rotation to within 1e-4, and the
            // camera must sit at (0, 1.75, 0).
            Assert.True(Vector3.Distance(Quaternion.Euler(10, 30, 5) * Vector3.forward, cam.forward) < 1e-4f);
            Assert.True(Vector3.Distance(new Vector3(0, 1.75f, 0), cam.position) < 1e-4f);
        });
    }

    [Fact]
    public void Keys_and_touch_turn_recenter_resets_y_lock_keeps_touch()
    {
        Isolated.Run(() =>
        {
            Play.Exploring(false);
            // 4 degrees a frame at full axis: 5 frames at half axis turn 10 degrees.
            Host.Axis("Horizontal", 0.5f);
            Host.Wait(0.1f);
            Host.Axis("Horizontal", 0);
            Host.Wait(0.1f);
            Assert.Equal(10, AxisManager.getAzimuth(), 0);
            // A drag of 50 px turns 50 * 0.2 * 0.25 * 4 = 10 degrees, once.
            Assert.True(Host.Drag(50, 0));
            Host.Wait(0.1f);
            Assert.Equal(20, AxisManager.getAzimuth(), 0);
            // A head yaw of 40 degrees adds to the 20 degrees already turned, giving 60.
            Host.Head(40, 0, 0);
            Host.Wait(0.1f);
            Assert.Equal(60, AxisManager.getAzimuth(), 0);
            // Recenter brings the azimuth back to 0.
            Controller.Recenter();
            Host.Wait(0.1f);
            Assert.Equal(0, AxisManager.getAzimuth(), 0);
            // A 50 px vertical drag changes the elevation by 10 degrees, negative for this
            // direction.
            Host.Drag(0, 50);
            Host.Wait(0.1f);
            Assert.Equal(-10, AxisManager.getElevation(), 0);

            // Y-lock stops the keys from turning (the azimuth stays at 0 after a full-axis press),
            // but the 50 px drag still turns 10 degrees.
            UnityControl.setYLock(true);
            Host.Axis("Horizontal", 1);
            Host.Wait(0.1f);
            Assert.Equal(0, AxisManager.getAzimuth(), 0);
            Host.Drag(50, 0);
            Host.Wait(0.1f);
            Assert.Equal(10, AxisManager.getAzimuth(), 0);
        });
    }
}
