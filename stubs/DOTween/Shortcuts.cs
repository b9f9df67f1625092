// Replacement for DOTween's shortcut extensions on Transform and Graphic that the scripts call.
// Each tween's target is the transform or graphic it moves, so it is dropped once that is destroyed.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's move shortcuts also take an optional snapping flag; this stub's moves have
        /// none.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Create(() => t.position, v => t.position = v, (s, e) => DOTween.Lerp(s, endValue, e), duration, t);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Create(() => t.localPosition, v => t.localPosition = v, (s, e) => DOTween.Lerp(s, endValue, e), duration, t);

        // The one-axis moves change that axis only.
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            Axis(() => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration, t);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            Axis(() => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration, t);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            Axis(() => t.localPosition.x, x => t.localPosition.x = x, endValue, duration, t);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            Axis(() => t.localPosition.y, y => t.localPosition.y = y, endValue, duration, t);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOTween.Create(() => t.localScale, v => t.localScale = v, (s, e) => DOTween.Lerp(s, new Vector3(endValue, endValue, endValue), e), duration, t);

        /// <summary>Oscillates round the start scale, dying down, and ends on it.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            DOTween.Create(() => t.localScale, v => t.localScale = v,
                (s, e) => e >= 1 ? s : s + punch * (float)(Math.Sin(e * vibrato * Math.PI) * Math.Pow(1 - e, elasticity)), duration, t);

        /// <summary>Arcs jumpPower high, numJumps times, and ends on the target.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            DOTween.Create(() => t.position, v => t.position = v,
                (s, e) => DOTween.Lerp(s, endValue, e) + new Vector3(0, e >= 1 ? 0 : jumpPower * (float)Math.Abs(Math.Sin(e * numJumps * Math.PI)), 0), duration, t);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            Axis(() => g.color.a, a => g.color.a = a, endValue, duration, g);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            DOTween.Create(() => g.color, v => g.color = v,
                (s, e) => new Color(DOTween.Lerp(s.r, endValue.r, e), DOTween.Lerp(s.g, endValue.g, e), DOTween.Lerp(s.b, endValue.b, e), DOTween.Lerp(s.a, endValue.a, e)), duration, g);

        static Tweener Axis(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration, object target) =>
            DOTween.Create(getter, setter, (s, e) => DOTween.Lerp(s, endValue, e), duration, target);
    }
}
