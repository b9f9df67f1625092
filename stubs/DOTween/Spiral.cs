// Replacement for DOTween Pro's spiral plugin, which src/DG/Tweening/DOTweenProShortcuts.cs calls:
// the value turns round the axis from its start, the radius growing with speed (Expand) or growing
// then shrinking back (ExpandThenContract), turning frequency times as fast, drifting along the axis
// by depth, rounded to whole numbers when snapping.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum SpiralMode { Expand, ExpandThenContract }

    public static partial class DOTween
    {
        public static TweenerCore<Vector3, Vector3, SpiralOptions> To(SpiralPlugin plugin, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 axis, float duration)
        {
            var tween = new TweenerCore<Vector3, Vector3, SpiralOptions> { getter = getter, setter = setter, duration = duration };
            tween.evaluate = (start, e) => SpiralPath.Point(start, axis, tween.plugOptions, e * duration, duration);
            return Add(tween);
        }
    }

    public static partial class TweenSettingsExtensions
    {
        /// <summary>This replacement has no From tweens, so there is nothing to switch off.</summary>
        public static TweenerCore<Vector3, Vector3, SpiralOptions> NoFrom(this TweenerCore<Vector3, Vector3, SpiralOptions> t) => t;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct SpiralOptions
    {
        public float depth, frequency, speed;
        public SpiralMode mode;
        public bool snapping;
    }
}

namespace DG.Tweening.Plugins
{
    public class SpiralPlugin
    {
        static SpiralPlugin instance;
        public static SpiralPlugin Get() => instance ??= new SpiralPlugin();
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>The spiral's path: the point at time t of a spiral lasting duration.</summary>
    public static class SpiralPath
    {
        public static Vector3 Point(Vector3 start, Vector3 axis, SpiralOptions o, float t, float duration)
        {
            var n = Normal(axis);
            // Two unit vectors across the axis.
            var u = Normal(Math.Abs(n.x) < 0.9f ? Cross(n, Vector3.right) : Cross(n, new Vector3(0, 1, 0)));
            var v = Cross(n, u);
            var grow = o.mode == SpiralMode.ExpandThenContract && t > duration / 2 ? duration - t : t;
            var radius = o.speed * grow;
            var angle = o.frequency * t;
            var p = start + u * (radius * (float)Math.Cos(angle)) + v * (radius * (float)Math.Sin(angle)) + n * (o.depth * t);
            return o.snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        static Vector3 Normal(Vector3 a) => a * (1 / (float)Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z));
    }
}
