/*
 * Base of the one-shot animations: StartAnimation runs Calculate each frame with a phase going
 * from its start to 1 over the duration, then raises the end action and OnAnimationEnd. Starting
 * it again while it plays changes nothing.
 */
using System;
using UnityEngine;

namespace PmUtil
{
    public abstract class BaseAnimation : MonoBehaviour
    {
        [SerializeField] protected float duration = 1f;
        [SerializeField] protected float ownPhase;

        protected float phase;

        public Action OnAnimationEnd = () => { };

        private bool isPlaying;
        private Action onEndAction;

        protected abstract void Init();

        protected abstract void Calculate(float phase);

        protected virtual void Restart()
        {
            phase = 0f;
        }

        public void StartAnimation(Action onEndAction = null)
        {
            if (isPlaying)
            {
                return;
            }

            Restart();
            Init();
            this.onEndAction = onEndAction;
            isPlaying = true;
            Calculate(phase);
        }

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            phase = Mathf.Clamp01(phase + Time.deltaTime / duration);
            Calculate(phase);

            if (phase >= 1f)
            {
                isPlaying = false;
                onEndAction?.Invoke();
                OnAnimationEnd();
            }
        }
    }
}
