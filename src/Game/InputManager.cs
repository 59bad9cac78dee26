/*
 * Touch input whose down, held, up, tap and swipe handlers are all empty, so touches do nothing
 * here; GameManager only switches its state on and off.
 */
using UnityEngine;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.ObjectPooling;
using DalbeNix.TouchInput;

namespace Game
{
    public class InputManager : BaseTouchInput
    {
        private Vector3 pickPoint;
        private float depth;

        protected override void OnDown(FingerTouch finger)
        {
        }

        protected override void OnHeld(FingerTouch finger)
        {
        }

        protected override void OnUp(FingerTouch finger)
        {
        }

        protected override void OnTap(FingerTouch finger)
        {
        }

        protected override void OnSwipe(SwipeInfo swipe)
        {
        }
    }
}
