using UnityEngine;

namespace DalbeNix.Menus
{
	/// <summary>
	/// The content of a menu, which the transitions animate: its container and canvas group.
	/// </summary>
	[RequireComponent(typeof(RectTransform), typeof(CanvasGroup))]
	public class Body : MonoBehaviour
	{
		#region Attributes
		private CanvasGroup _menuCanvasGroup = null;
		#endregion
		#region Properties
		public RectTransform MenuContainer { get { return transform as RectTransform; } }

		public CanvasGroup MenuCanvasGroup { get { return this.CheckAndReturn(ref _menuCanvasGroup); } }
		#endregion
	}
}
