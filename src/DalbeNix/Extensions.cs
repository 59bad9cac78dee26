using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DalbeNix
{
	/// <summary>
	/// Extensions the framework calls with no using but its own namespace's.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Calls the action, if there is one.
		/// </summary>
		public static void Call(this Action _action)
		{
			if(_action != null)
				_action();
		}

		/// <summary>
		/// Does the action on each item at once and gives the items back, for the next call.
		/// </summary>
		public static List<T> DoForEach<T>(this IEnumerable<T> _items, Action<T> _action)
		{
			List<T> items = _items.ToList();
			items.ForEach(_action);
			return items;
		}

		/// <summary>
		/// Gives the field, first filled with the component of the same object when it is empty.
		/// </summary>
		public static T CheckAndReturn<T>(this Component _component, ref T _field) where T : Component
		{
			if(_field == null)
				_field = _component.GetComponent<T>();

			return _field;
		}
	}
}
