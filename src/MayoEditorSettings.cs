/*
 * Property-only attribute that labels a setting with a category, a name and a game-state value.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class MayoEditorSettings : Attribute
{
	public enum ExcludedGameState
	{
		None,
		Live,
		Killed,
		SL
	}

	public string SettingCategory;

	public bool IsMainCategory;

	public string SettingName;

	/// <summary>
	/// Holds an ExcludedGameState, not a bool, and defaults to None when left unset.
	/// </summary>
	public ExcludedGameState IsReadable;
}
