/*
 * Stores Canvas and CanvasScaler settings as an asset made from the Unity Create menu. Values are
 * set in the Inspector through the serialized private fields and read back through matching
 * read-only getters; nothing in this class applies them to a canvas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalbeNix.Menus
{
	/// <summary>
	/// Data container of a canvas (same references as the Canvas Scaler).
	/// </summary>
	[CreateAssetMenu(fileName="new_canvas.asset")]
	public class NewCanvasSettings : ScriptableObject
	{
		#region Attributes
		/// <summary>
		/// Every field starts at its type's zero value, so a new asset has a zero scale factor and
		/// a zero reference resolution until it is edited.
		/// </summary>
		[SerializeField]
		private RenderMode renderMode = 0;
		[SerializeField]
		private CanvasScaler.ScaleMode scaleMode = 0;
		[SerializeField]
		private float scaleFactor = 0f;
		[SerializeField]
		private Vector2 referenceResolution = Vector2.zero;
		[SerializeField]
		private CanvasScaler.ScreenMatchMode screenMatchMode = 0;
		/// <summary>
		/// In Unity's CanvasScaler this value blends matching on width (0) and on height (1); here
		/// it is only stored.
		/// </summary>
		[SerializeField]
		private float matchWidthOrHeight = 0f;
		[SerializeField]
		private CanvasScaler.Unit physicalUnit = 0;
		[SerializeField]
		private float fallbackScreenDPI = 0f;
		[SerializeField]
		private float defaultSpriteDPI = 0f;
		[SerializeField]
		private float referencePixelsPerUnit = 0f;
		#endregion
		#region Properties
		public RenderMode RenderMode { get { return renderMode; } }
		public CanvasScaler.ScaleMode ScaleMode { get { return scaleMode; } }
		public float ScaleFactor { get { return scaleFactor; } }
		public Vector2 ReferenceResolution { get { return referenceResolution; } }
		public CanvasScaler.ScreenMatchMode ScreenMatchMode { get { return screenMatchMode; } }
		public float MatchWidthOrHeight { get { return matchWidthOrHeight; } }
		public CanvasScaler.Unit PhysicalUnit { get { return physicalUnit; } }
		public float FallbackScreenDPI { get { return fallbackScreenDPI; } }
		public float DefaultSpriteDPI { get { return defaultSpriteDPI; } }
		public float ReferencePixelsPerUnit { get { return referencePixelsPerUnit; } }
        #endregion
    }
}
