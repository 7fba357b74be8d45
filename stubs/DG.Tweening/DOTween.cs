// Stand-in for DOTween (DG.Tweening): tweens advanced by the engine stand-in each frame, by scaled time
// unless set to ignore the time scale; a tween put in a Sequence is advanced by that sequence.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Only linear easing is used, and every tween here runs linearly.</summary>
    public enum Ease { Linear }

    public class Tween
    {
        internal object target;
        internal float duration, position;
        internal int loops = 1;
        internal bool ignoreTimeScale, killed;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTween.running.Add(this);
        }

        /// <summary>Brings the tween to time t of its current loop, from 0 to its duration.</summary>
        internal virtual void Goto(float t) { }

        internal virtual void Rewind() { }

        internal void Advance(float deltaTime)
        {
            position += deltaTime;
            while (!killed)
            {
                bool loopDone = position >= duration - 1e-4f;
                Goto(loopDone ? duration : position);
                if (!loopDone) return;
                if (loops != -1 && --loops == 0 || duration <= 0)
                {
                    killed = true;
                    return;
                }
                position = Math.Max(0, position - duration);
                Rewind();
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() : base(0) { }

        public Sequence Append(Tween tween)
        {
            DOTween.running.Remove(tween);
            items.Add((duration, tween));
            duration += tween.duration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => Append(new CallbackTween(0, callback));

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween);
            duration += interval;
            return this;
        }

        internal override void Goto(float t)
        {
            foreach (var (at, tween) in items)
                if (t >= at) tween.Goto(Math.Min(t - at, tween.duration));
        }

        internal override void Rewind()
        {
            foreach (var (_, tween) in items) tween.Rewind();
        }
    }

    class CallbackTween : Tween
    {
        readonly TweenCallback callback;
        bool called;

        internal CallbackTween(float delay, TweenCallback callback) : base(delay) { this.callback = callback; }

        internal override void Goto(float t)
        {
            if (called || t < duration - 1e-4f) return;
            called = true;
            callback();
        }

        internal override void Rewind() => called = false;
    }

    class MoveTween : Tween
    {
        readonly Transform transform;
        readonly Vector3 end;
        Vector3 start;
        bool started;

        internal MoveTween(Transform transform, Vector3 end, float duration) : base(duration)
        {
            target = this.transform = transform;
            this.end = end;
        }

        internal override void Goto(float t)
        {
            if (!started) start = transform.position;
            started = true;
            transform.position = start + (end - start) * (duration > 0 ? t / duration : 1);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        /// <summary>
        /// Only move tweens carry a target here, so sequences and delayed calls cannot be killed
        /// this way; DOTween's Kill also matches a tween's id.
        /// </summary>
        public static void Kill(object target)
        {
            foreach (var tween in running)
                if (Equals(tween.target, target)) tween.killed = true;
        }

        /// <summary>
        /// The complete argument is ignored here and the tweens simply stop, whereas DOTween with
        /// complete true first sends them to their end, firing their callbacks.
        /// </summary>
        public static void KillAll(bool complete = false)
        {
            foreach (var tween in running) tween.killed = true;
            running.Clear();
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in running.ToArray())
                if (!tween.killed && running.Contains(tween)) tween.Advance(tween.ignoreTimeScale ? unscaledDeltaTime : deltaTime);
            running.RemoveAll(tween => tween.killed);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            new CallbackTween(delay, callback) { ignoreTimeScale = ignoreTimeScale };
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) => new MoveTween(target, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored and the tween stays linear, whereas DOTween applies the ease given.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }
    }
}
