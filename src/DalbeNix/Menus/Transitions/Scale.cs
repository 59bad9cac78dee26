/*
 * Scales a menu's container between two configured localScale vectors. Play starts a coroutine
 * that sets the start scale, tweens it with DOTween along the curve and then invokes the callback.
 * SetToFrom and SetToTo apply either end scale without animating.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(Scale), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(Scale))]
	public class Scale : Transition
	{
		[SerializeField] private float _duration;
		[SerializeField] private AnimationCurve _curve;
		[SerializeField] private Vector3 _from;
		[SerializeField] private Vector3 _to;
		
		public override void Play(Menu menu, Action callback = null) 
			=> StartCoroutine(Scaling(menu.Animator.MenuContainer, _duration, _from, _to, _curve, callback));

		public override void SetToFrom(Menu menu) => menu.Animator.MenuContainer.localScale = _from;

		public override void SetToTo(Menu menu) => menu.Animator.MenuContainer.localScale = _to;
		
		/// <summary>
		/// Takes any Transform, so it can scale objects other than a menu container.
		/// </summary>
		public static IEnumerator Scaling(Transform transform, float duration, Vector3 from, Vector3 to, AnimationCurve curve, Action onEnd = null)
		{
			transform.localScale = from;
			
			yield return transform.DOScale(to, duration).SetEase(curve).WaitForCompletion();
			
			onEnd?.Invoke();
		}
	}
}
