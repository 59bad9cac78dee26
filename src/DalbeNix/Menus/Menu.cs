using System;
using System.Linq;
using DalbeNix.Menus.Transitions;
using UnityEngine;

namespace DalbeNix.Menus
{
	/// <summary>
	/// A menu, registered with the MenuManager and shown and hidden through its transitions.
	/// Hidden: a menu not shown yet, or hidden by Hide; it is switched off (disabled).
	/// Closed: a menu the invisible mode hid (Hide while in its MenuVisibility's invisible list);
	/// it stays on, so that leaving the mode shows it again.
	/// </summary>
	[RequireComponent(typeof(MenuVisibility))]
	public class Menu : MonoBehaviour
	{
		public enum State
		{
			Hidden,
			Showing,
			Shown,
			Hiding,
			Closed
		}

		#region Attributes
		public float timeStampLastHidden = 0f;

		private Body _animator = null;
		// What ends the transition under way; a later show or hide replaces it.
		private Action _onTransitionEnd = null;
		#endregion

		#region Properties
		public State state { get; private set; }

		public bool IsTransitioning { get { return state == State.Showing || state == State.Hiding; } }

		public bool IsShown { get { return state == State.Shown; } }

		public bool IsShownOrAlmost { get { return state == State.Shown || state == State.Showing; } }

		public bool IsHiddenOrAlmost { get { return !IsShownOrAlmost; } }

		public bool IsClosed { get { return state == State.Closed; } }

		public bool IsClosing { get { return state == State.Hiding; } }

		/// <summary>
		/// The menu Back returns to (set by AddMenuToHistoryEnabled).
		/// </summary>
		public Menu Parent { get; private set; }

		public Body Animator { get { return _animator != null ? _animator : (_animator = GetComponentInChildren<Body>(true)); } }
		#endregion

		#region Menus by index
		/// <summary>
		/// Puts the menu in the history: its Back returns to the menu now in front.
		/// </summary>
		/// <param name="_index">Index.</param>
		public static void AddMenuToHistoryEnabled(MenuIndex _index)
		{
			GetMenu(_index).Parent = MenuManager.Instance.DisplayedMenus.LastOrDefault();
		}

		/// <summary>
		/// Gets the menu, made from the menu list if missing.
		/// </summary>
		/// <param name="_index">Index.</param>
		public static Menu GetMenu(MenuIndex _index)
		{
			return MenuManager.Instance.GetMenu(_index.ToString());
		}
		#endregion

		#region Overridables
		protected virtual void OnShowStart() { }

		protected virtual void OnShowEnd() { }

		protected virtual void OnHideStart() { }

		protected virtual void OnHideEnd() { }
		#endregion

		#region Awake
		private void Awake()
		{
			// Registered under its name in the menu list, not its copy's.
			name = name.Replace("(Clone)", "");
			MenuManager.Instance.AddMenu(this);
			Animator.gameObject.SetActive(false);
			enabled = false;
		}

		private void OnDestroy()
		{
			MenuManager manager = FindObjectOfType<MenuManager>();

			if(manager != null)
				manager.RemoveMenu(this);
		}
		#endregion

		#region Show and hide
		/// <summary>
		/// Shows the menu through the MenuManager's transition in, then calls back.
		/// </summary>
		/// <param name="callback">Callback.</param>
		/// <param name="immediately">If set to <c>true</c>, without transition.</param>
		public void Show(Action callback = null, bool immediately = false)
		{
			enabled = true;
			Animator.gameObject.SetActive(true);
			state = State.Showing;
			OnShowStart();
			Play(MenuManager.Instance.TransitionIn, immediately, () =>
			{
				state = State.Shown;
				OnShowEnd();
				callback.Call();
			});
		}

		public void Hide(bool immediately = false)
		{
			Hide(null, immediately);
		}

		/// <summary>
		/// Hides the menu through the MenuManager's transition out, then calls back.
		/// A menu hidden or on its way out is left as it is.
		/// </summary>
		/// <param name="callback">Callback.</param>
		/// <param name="immediately">If set to <c>true</c>, without transition.</param>
		public void Hide(Action callback, bool immediately = false)
		{
			if(IsHiddenOrAlmost)
				return;

			bool close = GetComponent<MenuVisibility>().InInvisibleList;
			state = State.Hiding;
			timeStampLastHidden = Time.time;
			OnHideStart();
			Play(MenuManager.Instance.TransitionOut, immediately, () =>
			{
				state = close ? State.Closed : State.Hidden;
				enabled = close;
				Animator.gameObject.SetActive(false);
				OnHideEnd();
				callback.Call();
			});
		}

		/// <summary>
		/// Ends at once the hide under way.
		/// </summary>
		public void HideInvisibility()
		{
			if(state == State.Hiding)
				EndTransition(_onTransitionEnd);
		}

		/// <summary>
		/// Hides the menu and shows its Parent; a menu with none has nothing to go back to.
		/// </summary>
		/// <param name="immediately">If set to <c>true</c>, without transition.</param>
		public void Back(bool immediately = false)
		{
			if(Parent == null)
				return;

			Hide(immediately);
			Parent.Show(null, immediately);
		}

		private void Play(Transition _transition, bool _immediately, Action _onEnd)
		{
			_onTransitionEnd = _onEnd;

			if(_transition == null || _immediately)
			{
				if(_transition != null)
					_transition.SetToTo(this);

				EndTransition(_onEnd);
			}
			else
				_transition.Play(this, () => EndTransition(_onEnd));
		}

		private void EndTransition(Action _onEnd)
		{
			if(_onTransitionEnd != _onEnd)
				return;

			_onTransitionEnd = null;
			_onEnd();
		}
		#endregion
	}
}
