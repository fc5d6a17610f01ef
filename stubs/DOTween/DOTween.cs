// Stand-in of DOTween: tweens of a Transform's scale and a CanvasGroup's alpha that advance with
// the frames' scaled time, with ease, loops, Kill and WaitForCompletion. Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only two of DOTween's ease types exist here, so no other curve can be chosen.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutSine
    }

    /// <summary>
    /// There is no Incremental loop type here, which DOTween has.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        private readonly float _duration;
        private readonly Action<float> _apply;
        /// <summary>
        /// Tweens start with linear ease in this stub, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        private Ease _ease = Ease.Linear;
        private LoopType _loopType;
        private int _loops = 1;
        private int _completedLoops;
        private float _elapsed;

        internal Tween(float duration, Action<float> apply)
        {
            _duration = duration;
            _apply = apply;
            DOTween.Tweens.Add(this);
        }

        internal bool IsComplete { get; private set; }
        internal bool IsKilled { get; private set; }

        public Tween SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            _loops = loops;
            _loopType = loopType;
            return this;
        }

        public void Kill()
        {
            IsKilled = true;
        }

        public CustomYieldInstruction WaitForCompletion() => new WaitForTween(this);

        internal void Step(float deltaTime)
        {
            _elapsed += deltaTime;
            while (_elapsed >= _duration)
            {
                _completedLoops++;
                if (_loops != -1 && _completedLoops >= _loops)
                {
                    Apply(_loopType == LoopType.Yoyo && _completedLoops % 2 == 0 ? 0f : 1f);
                    IsComplete = true;
                    return;
                }

                _elapsed -= _duration;
                if (_duration <= 0f)
                    break;
            }

            float progress = _duration > 0f ? _elapsed / _duration : 1f;
            Apply(_loopType == LoopType.Yoyo && _completedLoops % 2 == 1 ? 1f - progress : progress);
        }

        private void Apply(float progress)
        {
            _apply(_ease == Ease.InOutSine ? -(float)(Math.Cos(Math.PI * progress) - 1) / 2f : progress);
        }

        private sealed class WaitForTween : CustomYieldInstruction
        {
            private readonly Tween _tween;

            public WaitForTween(Tween tween)
            {
                _tween = tween;
            }

            public override bool keepWaiting => !_tween.IsComplete && !_tween.IsKilled;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Tweens = new();

        internal static void Step(float deltaTime)
        {
            Tweens.RemoveAll(t => t.IsKilled || t.IsComplete);
            foreach (var tween in Tweens.ToList())
                tween.Step(deltaTime);
        }

        internal static void Clear()
        {
            Tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            var to = new Vector3(endValue, endValue, endValue);
            return new Tween(duration, progress => target.localScale = Vector3.Lerp(from, to, progress));
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return new Tween(duration, progress => target.alpha = from + (endValue - from) * progress);
        }
    }
}
