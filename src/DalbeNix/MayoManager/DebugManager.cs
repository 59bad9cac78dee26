/*
 * A singleton that writes the given text to the Unity log.
 */
using DalbeNix.Core.DesignPatterns;
using UnityEngine;

namespace DalbeNix.MayoManager
{
	public class DebugManager : Singleton<DebugManager>
	{
		public void DebugText(string _value)
		{
			Debug.Log(_value);
		}
	}
}
