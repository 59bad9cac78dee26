/*
 * Moves the camera rig to follow the midpoint between two fighters, keeping the offset the rig had
 * at start, and switches between the gameplay and finish cameras. Each fighter registers itself in
 * FighterA or FighterB in its own Start and sets reset, so the next frame jumps straight to the
 * target instead of easing. A knockout clears active, which brings up the finish camera.
 */
using Il2CppDummyDll;
using UnityEngine;

namespace Game
{
	[Token(Token = "0x2000025")]
	public class FightCam : MonoBehaviour
	{
		[Token(Token = "0x60000D6")]
		[Address(RVA = "0xF99114", Offset = "0xF99114", VA = "0xF99114")]
		private void Start()
		{
			// The start position is used as an offset, not a place. For example, a start of (0, 3,
			// -6) with fighters at (0, 0, 0) and (2, 0, 0) puts the rig at (1, 3, -6).
			startPos = transform.position;
		}

		[Token(Token = "0x60000D7")]
		[Address(RVA = "0xF99178", Offset = "0xF99178", VA = "0xF99178")]
		private void Update()
		{
			// Nothing moves until both fighters have registered.
			if (!FighterA || !FighterB)
				return;

			// Keeps its start's offset from the middle of the two fighters; a reset goes there at once.
			targetPos = startPos + (FighterA.position + FighterB.position) / 2f;
			smoothPos = reset ? targetPos : Vector3.SmoothDamp(smoothPos, targetPos, ref velocity, 0.3f);
			reset = false;
			transform.position = smoothPos;

			// The finish camera takes over once the fight is over.
			gameplayCam.gameObject.SetActive(active);
			finishCam.gameObject.SetActive(!active);
		}

		[Token(Token = "0x40000D0")]
		[FieldOffset(Offset = "0xC")]
		public Transform FighterA;

		[Token(Token = "0x40000D1")]
		[FieldOffset(Offset = "0x10")]
		public Transform FighterB;

		[SerializeField]
		[Token(Token = "0x40000D2")]
		[FieldOffset(Offset = "0x14")]
		private Transform gameplayCam;

		[SerializeField]
		[Token(Token = "0x40000D3")]
		[FieldOffset(Offset = "0x18")]
		private Transform finishCam;

		[Token(Token = "0x40000D4")]
		[FieldOffset(Offset = "0x1C")]
		private Vector3 startPos;

		[Token(Token = "0x40000D5")]
		[FieldOffset(Offset = "0x28")]
		private Vector3 targetPos;

		[Token(Token = "0x40000D6")]
		[FieldOffset(Offset = "0x34")]
		private Vector3 velocity;

		[Token(Token = "0x40000D7")]
		[FieldOffset(Offset = "0x40")]
		private Vector3 smoothPos;

		[Token(Token = "0x40000D8")]
		[FieldOffset(Offset = "0x4C")]
		public bool active;

		[Token(Token = "0x40000D9")]
		[FieldOffset(Offset = "0x4D")]
		public bool reset;
	}
}
