/*
 * Checks that a started SpinWheel destroys its own GameObject, first when its timeout runs out and
 * then when the static stop flag is set. Frames come from Example.frame, each 1/30 s scaled by
 * Time.timeScale.
 */
using UnityEngine;
using Xunit;

public class SpinWheelTests
{
    [Fact]
    public void wheelClosesItsObjectOnTimeoutAndOnStop()
    {
        SpinWheel timed = startWheel();
        timed.timeout = 0.1f;
        // With a timeout of 0.1 s and timeScale at 1, one frame (about 0.033 s) leaves the wheel
        // open, while six frames (0.2 s) close it.
        Example.frame(timed);
        Assert.True(timed.gameObject != null);
        for (int i = 0; i < 5; i++)
        {
            Example.frame(timed);
        }
        Assert.True(timed.gameObject == null);

        SpinWheel stopped = startWheel();
        for (int i = 0; i < 10; i++)
        {
            Example.frame(stopped);
        }
        Assert.True(stopped.gameObject != null);
        // Ten frames without the flag kept the wheel open; setting the flag must close it within
        // two frames.
        SpinWheel.stop_spinwheel = true;
        Example.frame(stopped);
        Example.frame(stopped);
        Assert.True(stopped.gameObject == null);
    }

    static SpinWheel startWheel()
    {
        SpinWheel wheel = new GameObject("SpinWheel").AddComponent<SpinWheel>();
        Example.call(wheel, "Start");
        return wheel;
    }
}
