using System;
using UnityEngine;
namespace DalbeNix.Orion
{
	/// <summary>
	/// The colours of the console: its panel buttons (on, off) and its logs (hex, as rich text takes them)
	/// </summary>
	[Serializable]
	public class Settings
	{
		public Color onButtonColor;
		public Color offButtonColor;
		public string defaultColor;
		public string warningColor;
		public string errorColor;
	}
}
