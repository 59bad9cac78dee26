/*
 * Slides a menu's container between two anchored positions. Play checks the container, then starts
 * a coroutine that sets the start position, tweens anchoredPosition with DOTween along the curve
 * and then runs the callback. SetToFrom and SetToTo place the container at either end at once,
 * after the same container check.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(Move), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(Move))]
	public class Move : Transition
	{
		[SerializeField] private float _duration;
		[SerializeField] private AnimationCurve _curve;
		
		[SerializeField] private Vector2 _from;
		[SerializeField] private Vector2 _to;
		
		public override void Play(Menu menu, Action callback = null)
		{
			// A missing container raises an exception that names the menu here, before any
			// coroutine is started.
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
			
			StartCoroutine(Moving(menu.Animator.MenuContainer, _duration, _from, _to, _curve, callback));
		}

		public override void SetToFrom(Menu menu)
		{
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
			
			menu.Animator.MenuContainer.anchoredPosition = _from;
		}

		public override void SetToTo(Menu menu)
		{
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
			
			menu.Animator.MenuContainer.anchoredPosition = _to;
		}

		public static IEnumerator Moving(RectTransform rect, float duration, Vector2 from, Vector2 to, AnimationCurve curve, Action onEnd = null)
		{
			// anchoredPosition is measured from the anchors, so _from and _to are offsets in the
			// parent's layout, not world positions.
			rect.anchoredPosition = from;
			
			yield return rect.DOAnchorPos(to, duration).SetEase(curve).WaitForCompletion();
			
			onEnd?.Invoke();
		}
	}
}
