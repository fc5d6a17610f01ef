/*
 * Fades a CanvasGroup between transparent and black with DOTween, as coroutines that callers yield
 * on. Only one fade runs at a time, because each call kills the current tween before starting its
 * own. While it fades to black, and while it is black, the group blocks raycasts and takes input.
 * It starts transparent and lets input pass through.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Компонент, ответственный за плавный переход между сценами, когда экран затеняется.
    /// </summary>
    public sealed class BlackScreenFader : MonoBehaviour
    {
        [SerializeField] 
        private CanvasGroup _canvasGroup;

        [SerializeField] 
        private float _fadeInDuration = 0.35f;
        [SerializeField] 
        private float _fadeOutDuration = 0.35f;
        
        private Tween _currentTween;

        private void Awake()
        {
            SetTransparentInstant();
        }

        private void OnDestroy()
        {
            _currentTween?.Kill();
        }

        public void SetTransparentInstant()
        {
            _currentTween?.Kill();
            // Sets alpha directly, so the change takes effect in the same frame.
            _canvasGroup.alpha = 0f;
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.interactable = false;
        }

        public IEnumerator FadeToBlack()
        {
            _currentTween?.Kill();

            // Input is blocked before the fade starts, so clicks cannot reach the scene under the
            // darkening screen.
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.interactable = true;

            _currentTween = _canvasGroup.DOFade(1f, _fadeInDuration);
            yield return _currentTween.WaitForCompletion();
        }

        public IEnumerator FadeToTransparent()
        {
            _currentTween?.Kill();

            Tween fade = _currentTween = _canvasGroup.DOFade(0f, _fadeOutDuration);
            yield return fade.WaitForCompletion();

            // Input is released only after this fade ends; a newer fade that killed it keeps input
            // as it set it.
            if (fade != _currentTween)
                yield break;

            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.interactable = false;
        }
    }
}
