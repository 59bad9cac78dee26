/*
 * Moves and fades a menu's container at the same time, with a separate delay, duration and curve
 * for each part held in a serializable properties object. Play checks the container and runs a
 * coroutine that sets both start values, starts both tweens together and invokes the callback once
 * both have finished. SetToFrom and SetToTo set position and alpha to either end at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(MoveAndFade), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(MoveAndFade))]
	public class MoveAndFade : Transition
	{
		[SerializeField] private MoveFadeProperties _moveFadeProperties;
         
		public override void Play(Menu menu, Action callback = null)
		{
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
         
			StartCoroutine(MoveAndFading(menu.Animator, _moveFadeProperties, callback));
		}

		public override void SetToFrom(Menu menu)
		{
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
         
			menu.Animator.MenuContainer.anchoredPosition = _moveFadeProperties.FromPosition;
			menu.Animator.MenuCanvasGroup.alpha = _moveFadeProperties.FromAlpha;
		}

		public override void SetToTo(Menu menu)
		{
			if (menu.Animator.MenuContainer == null)
				throw new Exception($"In {menu} => MenuContainer is null");
         
			menu.Animator.MenuContainer.anchoredPosition = _moveFadeProperties.ToPosition;
			menu.Animator.MenuCanvasGroup.alpha = _moveFadeProperties.ToAlpha;
		}

		public static IEnumerator MoveAndFading(Body body, MoveFadeProperties properties, Action onEnd = null)
		{
			body.MenuContainer.anchoredPosition = properties.FromPosition;
			body.MenuCanvasGroup.alpha = properties.FromAlpha;
         
			// Both tweens are created before either is awaited, so they run in parallel, and each
			// delay counts from this point rather than from the end of the other tween.
			Tween moveTween = body.MenuContainer.DOAnchorPos(properties.ToPosition, properties.MoveDuration).SetDelay(properties.MoveDelay).SetEase(properties.MoveCurve);
			Tween fadeTween = body.MenuCanvasGroup.DOFade(properties.ToAlpha, properties.FadeDuration).SetDelay(properties.FadeDelay).SetEase(properties.FadeCurve);
			// Awaiting move and then fade returns only after the later of the two ends, so the
			// callback fires after about TotalDuration.
			yield return moveTween.WaitForCompletion();
			yield return fadeTween.WaitForCompletion();
			
			onEnd?.Invoke();
		}

		[Serializable]
		public class MoveFadeProperties
		{
			[Header("Fade")]
			public float FromAlpha;
			public float ToAlpha;
			public float FadeDelay;
			public float FadeDuration;
			public AnimationCurve FadeCurve;
            
			[Header("Move")]
			public float MoveDelay;
			public float MoveDuration;
			public AnimationCurve MoveCurve;
            
			public Vector2 FromPosition;
			public Vector2 ToPosition;
            
			/// <summary>
			/// Takes the longer branch including its delay. For example, a move delay of 0.2 plus a
			/// move duration of 0.5 gives 0.7, and a fade of 0 plus 0.3 gives 0.3, so the result is
			/// 0.7.
			/// </summary>
			public float TotalDuration => Mathf.Max(MoveDuration + MoveDelay, FadeDuration + FadeDelay);
		}
	}
}
