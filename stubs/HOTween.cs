// Small working replacement for HOTween (Holoville.HOTween): tweens of a Vector3 property by name, and
// TweenVar, with the eases the game names; tweens advance each frame through the engine stand-in's loop.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only five ease types exist here; HOTween's own EaseType has many more, such as the Quad,
    /// Expo, Elastic and Back families.
    /// </summary>
    public enum EaseType
    {
        Linear,
        EaseInCubic,
        EaseOutSine,
        EaseInCirc,
        EaseOutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class TweenParms
    {
        internal string property;
        internal Vector3 value;
        internal bool relative;
        internal EaseType ease;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true;
        internal Action onComplete;

        public TweenParms Prop(string name, object endValue)
        {
            return Prop(name, endValue, false);
        }

        public TweenParms Prop(string name, object endValue, bool isRelative)
        {
            property = name;
            // Only a Vector3 end value works here and anything else throws on the cast, while
            // HOTween also tweens floats, colours and other types.
            value = (Vector3)endValue;
            relative = isRelative;
            return this;
        }

        public TweenParms Ease(EaseType type)
        {
            ease = type;
            return this;
        }

        public TweenParms Loops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }

        public TweenParms AutoKill(bool value)
        {
            autoKill = value;
            return this;
        }

        public TweenParms OnComplete(Action callback)
        {
            onComplete = callback;
            return this;
        }
    }

    public class Tweener
    {
        internal readonly object target;
        internal readonly TweenParms parms;
        internal bool killed;
        readonly PropertyInfo property;
        readonly Vector3 from, to;
        readonly float duration;
        float time;
        int dir = 1, loops;
        bool playing = true;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            property = target.GetType().GetProperty(parms.property);
            from = (Vector3)property.GetValue(target);
            to = parms.relative ? from + parms.value : parms.value;
            loops = parms.loops;
        }

        internal void Update(float deltaTime)
        {
            if (!playing || killed)
            {
                return;
            }
            time = Mathf.Clamp(time + dir * deltaTime, 0f, duration);
            property.SetValue(target, from + (to - from) * HOTween.Ease(parms.ease, time / duration));
            if (dir > 0 ? time < duration : time > 0f)
            {
                return;
            }
            if (--loops != 0)
            {
                if (parms.loopType == LoopType.Yoyo)
                {
                    dir = -dir;
                }
                else
                {
                    time = 0f;
                }
                return;
            }
            playing = false;
            killed = parms.autoKill;
            if (parms.onComplete != null)
            {
                parms.onComplete();
            }
        }

        public void Play()
        {
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Restart()
        {
            time = 0f;
            PlayForward();
        }

        public void PlayForward()
        {
            Play(1);
        }

        public void PlayBackwards()
        {
            Play(-1);
        }

        void Play(int direction)
        {
            dir = direction;
            loops = parms.loops;
            playing = true;
        }

        public void Kill()
        {
            killed = true;
        }
    }

    public class TweenVar
    {
        readonly float start, end, duration;
        public EaseType easeType;

        public TweenVar(float start, float end, float duration)
        {
            this.start = start;
            this.end = end;
            this.duration = duration;
        }

        public float Update(float time)
        {
            return start + (end - start) * HOTween.Ease(easeType, Mathf.Clamp01(time / duration));
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static bool overwrite;

        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener tween in tweens.ToArray())
                {
                    tween.Update(Time.deltaTime);
                }
                tweens.RemoveAll(tween => tween.killed);
            }
        }

        /// <summary>
        /// All three arguments are ignored here, and each call clears the list and adds another
        /// updater object; in HOTween they decide whether its updater outlives scene loads, whether
        /// it is renamed, and whether the overwrite manager exists.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstance, bool allowOverwriteManager)
        {
            tweens.Clear();
            new GameObject("HOTween").AddComponent<Updater>();
        }

        /// <summary>A newer tween of the same property of the same object kills the older.</summary>
        public static void EnableOverwriteManager(bool value)
        {
            overwrite = value;
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            foreach (Tweener old in tweens)
            {
                old.killed |= overwrite && old.target == target && old.parms.property == parms.property;
            }
            Tweener tween = new Tweener(target, duration, parms);
            tweens.Add(tween);
            return tween;
        }

        internal static float Ease(EaseType type, float p)
        {
            switch (type)
            {
                case EaseType.EaseInCubic:
                    return p * p * p;

                case EaseType.EaseOutSine:
                    return (float)Math.Sin(p * Math.PI / 2);

                case EaseType.EaseInCirc:
                    return 1f - (float)Math.Sqrt(1f - p * p);

                case EaseType.EaseOutBounce:
                    float[] starts = { 0f, 1.5f, 2.25f, 2.625f };
                    float[] lifts = { 0f, 0.75f, 0.9375f, 0.984375f };
                    int i = p < 1f / 2.75f ? 0 : p < 2f / 2.75f ? 1 : p < 2.5f / 2.75f ? 2 : 3;
                    p -= starts[i] / 2.75f;
                    return 7.5625f * p * p + lifts[i];
            }
            return p;
        }
    }
}
