/*
 * Scales the object up to zoomInScale and back in an endless DOTween yoyo loop, which Start
 * creates and OnDestroy kills.
 */
using DG.Tweening;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Компонент ответственный за переключение скейла фона с созданием иллюзии параллакса.
    /// </summary>
    public class BackgroundBreathing : MonoBehaviour
    {
        [SerializeField]
        private float zoomInScale = 1.1f;
        [SerializeField]
        private float duration = 4f;
        [SerializeField]
        private Ease easeType = Ease.InOutSine;
        
        private Tween _zoomTween;

        private void Start()
        {
            // Each leg takes duration / 2, so one full in-and-out cycle lasts duration: 4 seconds
            // by default.
            _zoomTween = transform
                .DOScale(zoomInScale, duration / 2)
                .SetEase(easeType)
                .SetLoops(-1, LoopType.Yoyo);
        }

        private void OnDestroy()
        {
            _zoomTween?.Kill();
        }
    }
}
