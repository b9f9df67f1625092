/*
 * Checks three parts that need no deployed hero: the gold text formatting, the object pool's reuse
 * of recycled objects, and DOTween's DOSpiral on a Transform and on a Rigidbody.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15, 17 and 21: the gold display, the object pool and DOSpiral.</summary>
public class StandaloneTests
{
    [Fact]
    public void GoldDisplayShowsPlainThenKWEWithTwoDecimals()
    {
        Play.Start();
        Assert.Equal("500", Play.Text("Canvas/UI/Gold"));
        var ui = UIManager.Instance;
        Assert.Equal("999", ui.GoldShow(999));
        // The suffixes step by powers of a thousand: 1234 / 10^3, 1234567 / 10^6 and 1234567890 /
        // 10^9 each give 1.23, with two decimals.
        Assert.Equal("1.23K", ui.GoldShow(1234));
        Assert.Equal("1.23W", ui.GoldShow(1234567));
        Assert.Equal("1.23E", ui.GoldShow(1234567890));
    }

    [Fact]
    public void ObjectPoolMakesByNameAndReusesWhatIsRecycled()
    {
        Play.Start();
        var pool = ObjectPool.GetInstance();
        var first = pool.GetObj("arrow");
        Assert.Equal("arrow", first.name);
        Assert.NotNull(first.GetComponent<ButtleRun>());
        // Recycling deactivates the object and keeps it. The next request returns that same object
        // reactivated, and the one after that, with the pool empty, makes a new one.
        pool.RecycleObj(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.GetObj("arrow"));
        Assert.True(first.activeSelf);
        Assert.NotSame(first, pool.GetObj("arrow"));
    }

    [Fact]
    public void SpiralTurnsRoundTheAxisOnATransformAndARigidbody()
    {
        Play.Start();
        var t = new GameObject("spiral").transform;
        t.localPosition = new Vector3(10, 20, 0);
        // The spiral runs for one second on the forward axis with speed 100 and frequency 10. The
        // Rigidbody's run uses the default axis and adds a depth of 5.
        t.DOSpiral(1, Vector3.forward, SpiralMode.Expand, 100, 10);
        var body = new GameObject("body").AddComponent<Rigidbody>();
        body.DOSpiral(1, null, SpiralMode.ExpandThenContract, 100, 10, 5);
        Play.Wait(0.5f);
        Assert.NotEqual(new Vector3(10, 20, 0), t.localPosition);
        Assert.True(Vector3Distance(body.position, new Vector3(0, 0, body.position.z)) > 1);
        Play.Wait(0.6f);
        // After 1.1 s the Expand spiral ends 100 units from its start in its plane, while the
        // ExpandThenContract body returns to the axis at its depth.
        Assert.Equal(100, Vector3Distance(t.localPosition, new Vector3(10, 20, 0)), 2);
        Assert.Equal(0, t.localPosition.z);
        Assert.Equal(new Vector3(0, 0, 5), body.position);
    }

    static float Vector3Distance(Vector3 a, Vector3 b)
    {
        var d = a - b;
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}
