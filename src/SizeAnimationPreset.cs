/*
 * An editor-created asset storing a size animation curve, its duration, a loop flag and a Mode of
 * ADD, APPLY or MULTIPLY.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SizeAnimationPreset", menuName = "Data/SizeAnimation/Preset")]
public class SizeAnimationPreset : ScriptableObject
{
	public enum Mode
	{
		ADD = 0,
		APPLY = 1,
		MULTIPLY = 2
	}

	public SizeAnimation.Curve curve;

	public float duration;

	public bool loop;

	public Mode mode;
}
