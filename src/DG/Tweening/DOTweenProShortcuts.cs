using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public static class DOTweenProShortcuts
    {
        #pragma warning disable 1591
        /// <summary>
        /// Creating a plugin instance keeps SpiralPlugin referenced, so code stripping does not
        /// remove it.
        /// </summary>
        static DOTweenProShortcuts()
        {
            // Included as reminder to don't remove DOTweenPro plugins during stripping
            var p = new SpiralPlugin();
        }
        
        /// <summary>Tweens a Transform's localPosition along a spiral-like path</summary>
        /// <param name="axis">Spiral's goes on this axis</param>
        /// <param name="mode">Mode (<see cref="SpiralMode"/>)</param>
        /// <param name="speed">Speed of the spiral movement (higher is faster)</param>
        /// <param name="frequency">Frequency of the spiral movement (higher is faster)</param>
        /// <param name="depth">Used to inverse the spiral and make it point upside down (positive depth) or downside up (negative depth)</param>
        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1f, float frequency = 10f, float depth = 0f, bool snapping = false)
        {
            // A zero speed is replaced with 1, so the spiral always advances.
            if (Mathf.Approximately(speed, 0)) speed = 1;
            // A missing or zero axis falls back to Vector3.forward, because the plugin needs a
            // non-zero direction to spiral around.
            if (axis == null || axis.Value == Vector3.zero) axis = Vector3.forward;

            // The end value passed here is the axis, not a destination. NoFrom is called because a
            // spiral has no meaningful reversed start.
            var tween = DOTween.To(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x, axis.Value, duration)
                .SetTarget(target).NoFrom();
            tween.plugOptions.mode = mode;
            tween.plugOptions.speed = speed;
            tween.plugOptions.frequency = frequency;
            tween.plugOptions.depth = depth;
            tween.plugOptions.snapping = snapping;
            return tween;
        }

        /// <summary>Tweens a Rigidbody's position to the given value and moves it along a spiral-like path.
        /// Also stores the Rigidbody as the tween's target so it can be used for filtered operations</summary>
        /// <param name="axis">Spiral's goes on this axis</param>
        /// <param name="mode">Mode (<see cref="SpiralMode"/>)</param>
        /// <param name="speed">Speed of the spiral movement (higher is faster)</param>
        /// <param name="frequency">Frequency of the spiral movement (higher is faster)</param>
        /// <param name="depth">Used to inverse the spiral and make it point upside down (positive depth) or downside up (negative depth)</param>
        public static Tweener DOSpiral(this Rigidbody target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1f, float frequency = 10f, float depth = 0f, bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || axis.Value == Vector3.zero) axis = Vector3.forward;

            // The position is applied through MovePosition rather than by setting it directly, so
            // the Rigidbody moves through physics.
            var tween = DOTween.To(SpiralPlugin.Get(), () => target.position, target.MovePosition, axis.Value, duration)
                .SetTarget(target).NoFrom();
            tween.plugOptions.mode = mode;
            tween.plugOptions.speed = speed;
            tween.plugOptions.frequency = frequency;
            tween.plugOptions.depth = depth;
            tween.plugOptions.snapping = snapping;
            return tween;
        }
    }
}
