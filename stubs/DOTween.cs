// Stand-in for DOTween and DOTween Pro's DOTweenAnimation: it keeps each animation's timeline on
// unscaled time and fires its events; nothing is animated on screen.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class Tween
    {
        readonly DOTweenAnimation owner;
        internal float position;
        internal int direction;

        internal Tween(DOTweenAnimation owner)
        {
            this.owner = owner;
            Engine.tweens.Add(Step);
        }

        /// <summary>Back to the start, firing onRewind when it was not there.</summary>
        public void Rewind()
        {
            bool moved = position > 0f;
            position = 0f;
            direction = 0;
            if (moved)
                owner.onRewind.Invoke();
        }

        void Step(float deltaTime)
        {
            if (direction == 0)
                return;
            position += direction * deltaTime;
            if (direction > 0 && position >= owner.duration)
            {
                position = owner.duration;
                direction = 0;
                owner.onStepComplete.Invoke();
                owner.onComplete.Invoke();
            }
            else if (direction < 0 && position <= 0f)
            {
                position = 0f;
                direction = 0;
                owner.onRewind.Invoke();
            }
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public bool hasOnComplete;
        public UnityEvent onComplete = new UnityEvent();
        public UnityEvent onRewind = new UnityEvent();
        public UnityEvent onStepComplete = new UnityEvent();
        public Tween tween;

        public DOTweenAnimation() { tween = new Tween(this); }

        public void DOPlayForward()
        {
            if (tween.position < duration)
                tween.direction = 1;
        }

        public void DOPlayBackwards()
        {
            if (tween.position > 0f)
                tween.direction = -1;
        }

        public void DORestart()
        {
            tween.position = 0f;
            tween.direction = 1;
        }
    }
}
