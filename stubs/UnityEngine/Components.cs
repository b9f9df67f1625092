// Stand-in for the Unity components the scripts use beside the UI (Animator, AudioSource,
// CanvasGroup, Rigidbody) and RectTransformUtility. Each keeps what it is given, so the host and the
// tests can see it; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The triggers it was given, in order.</summary>
        public List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The clips it played, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => this.position = position;
    }

    public static class RectTransformUtility
    {
        /// <summary>The rect of sizeDelta centred on the transform's position.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            var p = rect.position;
            return System.Math.Abs(screenPoint.x - p.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(screenPoint.y - p.y) <= rect.sizeDelta.y / 2;
        }
    }
}
