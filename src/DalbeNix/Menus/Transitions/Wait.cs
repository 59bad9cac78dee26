/*
 * Pauses for a fixed number of seconds and then invokes the callback. It acts as a delay that
 * changes nothing on the menu.
 */
using System;
using System.Collections;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(Wait), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(Wait))]
	public class Wait : Transition
	{
		[SerializeField] private float duration;
		
		
		public override void Play(Menu menu, Action callback = null) 
			=> StartCoroutine(Waiting(duration, callback));
		
		/// <summary>
		/// There is no visual state here, so there is nothing to snap to.
		/// </summary>
		public override void SetToFrom(Menu menu) { }
		public override void SetToTo(Menu menu) { }
		
		public static IEnumerator Waiting(float duration, Action onEnd) 
		{
			yield return new WaitForSeconds(duration);
			
			onEnd?.Invoke();
		}
	}
}
