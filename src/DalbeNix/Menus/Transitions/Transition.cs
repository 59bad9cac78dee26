using System;
using System.Collections;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	/// <summary>
	/// Asset that animates a menu's body from one look to another and calls back at the end.
	/// </summary>
	public abstract class Transition : ScriptableObject
	{
		public abstract void Play(Menu menu, Action callback = null);

		public abstract void SetToFrom(Menu menu);

		public abstract void SetToTo(Menu menu);

		/// <summary>
		/// An asset can't run a coroutine: the MenuManager runs it.
		/// </summary>
		protected Coroutine StartCoroutine(IEnumerator routine)
			=> MenuManager.Instance.StartCoroutine(routine);
	}
}
