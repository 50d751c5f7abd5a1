// Stand-in for DOTween (DG.Tweening): tweens and sequences play on the frame loop (a "[DOTween]" object, as
// DOTween makes), move their values with DOTween's default OutQuad ease and fire sequence callbacks on time.
// Like DOTween, the extension methods accept a null tween and do nothing; a finished tween stays restartable.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal float delayLeft;
        internal float position = -1f;   // seconds into the current loop; -1 before its start
        internal int loops = 1;
        internal int completedLoops;
        internal bool isBackwards;
        internal bool isKilled;
        internal bool isSequenced;
        internal bool isLocked;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTweenComponent.Play(this);
        }

        // Moves from one position of the loop to another: applies the value at 'to', fires callbacks passed.
        internal abstract void Goto(float from, float to);

        // Puts the targets back to their start values.
        internal abstract void ApplyStart();

        // One frame; false once the tween stops.
        internal bool Step(float dt)
        {
            isLocked = true;
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f)
                {
                    return true;
                }
                dt = -delayLeft;
                delayLeft = 0f;
            }
            if (isBackwards)
            {
                float back = Math.Max(0f, position - dt);
                Goto(position, back);
                position = back;
                return back > 0f;
            }
            float to = Math.Max(position, 0f) + dt;
            while (to >= duration)
            {
                Goto(position, duration);
                to -= duration;
                completedLoops++;
                if (duration <= 0f || (loops >= 0 && completedLoops >= loops))
                {
                    position = duration;
                    return false;
                }
                position = -1f;
            }
            Goto(position, to);
            position = to;
            return true;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        internal Tweener(float duration, Func<Action<float>> begin) : base(duration)
        {
            _begin = begin;
        }

        internal override void Goto(float from, float to)
        {
            if (_apply == null)
            {
                _apply = _begin();   // start values are taken when the tween starts, as DOTween does
            }
            float f = duration > 0f ? Mathf.Clamp01(to / duration) : 1f;
            _apply(f * (2f - f));
        }

        internal override void ApplyStart()
        {
            if (_apply != null)
            {
                _apply(0f);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, object>> _items = new List<KeyValuePair<float, object>>();

        internal Sequence() : base(0f)
        {
        }

        internal void Add(float at, object item)
        {
            _items.Add(new KeyValuePair<float, object>(at, item));
            Tween t = item as Tween;
            if (t != null)
            {
                t.isSequenced = true;
                DOTweenComponent.Stop(t);
                duration = Math.Max(duration, at + t.duration);
            }
        }

        internal override void Goto(float from, float to)
        {
            foreach (KeyValuePair<float, object> item in _items)
            {
                Tween t = item.Value as Tween;
                if (t == null)
                {
                    if (from < item.Key && item.Key <= to)
                    {
                        ((TweenCallback)item.Value)();
                    }
                }
                else if (to >= item.Key || from >= item.Key)
                {
                    t.Goto(from - item.Key, Math.Max(0f, to - item.Key));
                }
            }
        }

        internal override void ApplyStart()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                Tween t = _items[i].Value as Tween;
                if (t != null)
                {
                    t.ApplyStart();
                }
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.isLocked)
            {
                t.loops = loops == 0 ? 1 : loops;
            }
            return t;
        }

        // Tweens here are never killed on completion (see the top), as if auto-kill were off.
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.isLocked)
            {
                t.delay = t.delayLeft = delay;
            }
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Insert(s == null ? 0f : s.duration, t);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && !s.isLocked && t != null && !t.isSequenced && !t.isKilled)
            {
                s.Add(atPosition, t);
            }
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && !s.isLocked)
            {
                s.duration += interval;
            }
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && !s.isLocked && callback != null)
            {
                s.Add(s.duration, callback);
            }
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.isKilled)
            {
                DOTweenComponent.Play(t);
            }
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            if (t != null)
            {
                t.isBackwards = false;
                t.Play();
            }
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t != null)
            {
                t.isBackwards = true;
                t.Play();
            }
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.isKilled)
            {
                return;
            }
            DOTweenComponent.Stop(t);
            t.ApplyStart();
            t.position = -1f;
            t.completedLoops = 0;
            t.delayLeft = includeDelay ? t.delay : 0f;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || t.isKilled)
            {
                return;
            }
            if (changeDelayTo >= 0f)
            {
                t.delay = changeDelayTo;
            }
            t.Rewind(includeDelay);
            t.PlayForward();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.isKilled)
            {
                return;
            }
            if (complete)
            {
                t.Goto(t.position, t.duration);
            }
            t.isKilled = true;
            DOTweenComponent.Stop(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                float a = target.color.a;
                return f => { Color c = target.color; c.a = Mathf.Lerp(a, endValue, f); target.color = c; };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 s = target.localScale;
                return f => target.localScale = Vector3.Lerp(s, endValue, f);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                Vector3 p = target.localPosition;
                return f => target.localPosition = Vector3.Lerp(p, endValue, f);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                float x = target.localPosition.x;
                return f => { Vector3 p = target.localPosition; p.x = Mathf.Lerp(x, endValue, f); target.localPosition = p; };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                float y = target.localPosition.y;
                return f => { Vector3 p = target.localPosition; p.y = Mathf.Lerp(y, endValue, f); target.localPosition = p; };
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                Vector2 s = target.sizeDelta;
                return f => target.sizeDelta = Vector2.Lerp(s, endValue, f);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                float y = target.anchoredPosition.y;
                return f => { Vector2 p = target.anchoredPosition; p.y = Mathf.Lerp(y, endValue, f); target.anchoredPosition = p; };
            });
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, () =>
            {
                float v = target.value;
                return f => target.value = Mathf.Lerp(v, endValue, f);
            });
        }
    }

    // The component a prefab sets up in the inspector; its tween settings are in the missing prefab, so DOPlay has nothing to play.
    public class DOTweenAnimation : MonoBehaviour
    {
        public float delay;

        public void DOPlay()
        {
        }
    }

    // DOTween's updater: every playing tween steps once a frame by the scaled delta time.
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private static readonly List<Tween> _playing = new List<Tween>();

        internal static void Play(Tween t)
        {
            if (t.isSequenced)
            {
                return;
            }
            if (!_playing.Contains(t))
            {
                _playing.Add(t);
            }
            if (_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Stop(Tween t)
        {
            _playing.Remove(t);
        }

        private void Update()
        {
            foreach (Tween t in _playing.ToArray())
            {
                bool goOn;
                try
                {
                    goOn = t.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    // DOTween's safe mode: a tween whose target or callback fails is dropped with a warning.
                    Debug.LogWarning("DOTween: tween dropped: " + e.Message);
                    t.isKilled = true;
                    goOn = false;
                }
                if (!goOn)
                {
                    _playing.Remove(t);
                }
            }
        }
    }
}
