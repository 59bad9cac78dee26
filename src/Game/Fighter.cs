/*
 * Drives one fighter, player or AI, through movement, attacks, hits, combos and knockouts, with a
 * physics puppet blended by its muscle and pin weights. Start registers the fighter with the
 * camera (and the player with the input), then fills its health and its list of usable attack
 * indices. FixedUpdate moves the fighter each physics step and lets the AI pick attacks on a
 * random timer. PerformAttack starts a move. HurtBody or HurtHead, on the fighter struck, scales
 * the damage by the attacker's currentDamage, pushes the victim back and credits the attacker's
 * combo through Hit. Health reaching zero ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Il2CppDummyDll;
using RootMotion.Dynamics;
using DalbeNix.Menus;
using Menus;
using Random = UnityEngine.Random;

namespace Game
{
	[Token(Token = "0x200002A")]
	public class Fighter : MonoBehaviour
	{
		[Token(Token = "0x60000F2")]
		[Address(RVA = "0xF9AAAC", Offset = "0xF9AAAC", VA = "0xF9AAAC")]
		private void Start()
		{
			// Level.currentConfig must already hold the level, because both health and the attack
			// lists come from it.
			config = Level.currentConfig;
			animator = GetComponent<Animator>();
			fightInput = FindObjectOfType<FightInput>();
			fightCam = FindObjectOfType<FightCam>();
			GameUI _gameUI = MenuManager.Instance.GetMenu<GameUI>();

			// The opponent's health is the level's; the player's is its slider's full value.
			slider = ai ? _gameUI.OpponentSlider : _gameUI.PlayerSlider;
			maxHp = ai ? config.opponentHealth : slider.maxValue;
			hp = maxHp;
			// Setting maxValue before value keeps the slider from clamping hp to an old maximum.
			slider.maxValue = maxHp;
			slider.value = hp;

			// availableAttacks holds indices, not attacks. With three attacks it starts as 0, 1,
			// 2, and an index leaves the list while that attack cools down.
			availableAttacks = new List<int>();
			for (int i = 0; i < (ai ? config.opponentAttacks : config.playerAttacks).Count; i++)
				availableAttacks.Add(i);

			if (ai)
				fightCam.FighterB = transform;
			else
			{
				fightCam.FighterA = transform;
				fightInput.playerFighter = this;
			}
			// Reset makes the camera snap to the new pair instead of easing from where the last
			// fight left it.
			fightCam.active = true;
			fightCam.reset = true;

			gravity = 9.81f;
			// The AI's first attack waits a random time between the level's minimum and maximum
			// cooldowns.
			aiTimer = Random.Range(config.opponentMinCD, config.opponentMaxCD);
			ready = true;
		}

		[Token(Token = "0x60000F3")]
		[Address(RVA = "0xF9B174", Offset = "0xF9B174", VA = "0xF9B174")]
		private void OnAnimatorIK(int layerIndex)
		{
			// The right hand and the left foot reach for the opponent's head as much as the clip
			// weighs them.
			animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandIk);
			animator.SetIKPosition(AvatarIKGoal.RightHand, opponent.Head.position);
			animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftFoot);
			animator.SetIKPosition(AvatarIKGoal.LeftFoot, opponent.Head.position);
		}

		[Token(Token = "0x60000F4")]
		[Address(RVA = "0xF9B2EC", Offset = "0xF9B2EC", VA = "0xF9B2EC")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x301F54", Offset = "0x301F54")]
		private IEnumerator CoolDownAttack(int attackIndex)
		{
			// Removing the index is what makes PerformAttack refuse it. The wait reads
			// currentAttack, which PerformAttack sets to this attack just before starting the
			// coroutine.
			availableAttacks.Remove(attackIndex);
			yield return new WaitForSeconds(currentAttack.coolDown);
			availableAttacks.Add(attackIndex);
		}

		[Token(Token = "0x60000F5")]
		[Address(RVA = "0xF9B394", Offset = "0xF9B394", VA = "0xF9B394")]
		private void FixedUpdate()
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so every move here
			// advances by one physics step.
			deltaTime = Time.deltaTime;

			// The puppet goes limp while hurt and falls while down or out.
			puppetMaster.muscleWeight = Mathf.SmoothDamp(puppetMaster.muscleWeight, hurt ? 0.3f : 1f, ref muscleWeightVel, 0.1f);
			puppetMaster.pinWeight = Mathf.SmoothDamp(puppetMaster.pinWeight, ready ? 1f : 0f, ref pinWeightVel, 0.2f);

			if (!GameManager.Instance.Running)
				return;

			// Between 1 and 1.25 units a fighter is neither close nor far. It stops walking in,
			// yet an attack's forward move can still carry it until it is within 1 unit.
			float _distance = Vector3.Distance(transform.position, opponent.transform.position);
			close = _distance < 1f;
			far = _distance > 1.25f;

			// Hit boxes are live while an offensive attack moves.
			foreach (HitBox _hitBox in GetComponentsInChildren<HitBox>())
				_hitBox.GetComponent<Collider>().enabled = attackDuration > 0f && !hurt && currentAttack.offensive;

			// A move goes on for its duration, but not closer than close; out of it, a fighter walks in
			// when far.
			Vector3 _position = transform.position;
			if (attackDuration > 0f)
			{
				attackDuration -= deltaTime;
				// A backward move, from a knockback or a negative range, always applies; a forward
				// move stops once the fighter is close.
				if (hSpeed < 0f || !close)
					_position += OpponentDir() * hSpeed * deltaTime;
			}
			else
			{
				// hurt lasts until the 0.2 s knockback move runs out. The walk-in speed is one
				// unit per second.
				hurt = false;
				if (far && ready)
					_position += OpponentDir() * deltaTime;
			}

			// Jumps fall back to the ground.
			_position.y += vSpeed * deltaTime;
			// Example: jumpPower 5 and a 0.02 s step give y = 0.1 and a speed of 5 - 9.81 × 0.02 ≈
			// 4.80. On the ground the speed is zeroed and y is clamped to 0.
			vSpeed = _position.y > 0f ? vSpeed - gravity * deltaTime : 0f;
			_position.y = Mathf.Max(_position.y, 0f);
			transform.position = _position;

			// moveCoolDown is allowed to go below zero, because PerformAttack only checks that it
			// is not above zero.
			moveCoolDown -= deltaTime;

			// The AI's timer runs only within 1.25 units. Because the timer is reset before
			// PerformAttack, a refused attack still uses up the wait.
			if (ai && !far)
			{
				aiTimer -= deltaTime;
				if (aiTimer <= 0f && availableAttacks.Count > 0)
				{
					aiTimer = Random.Range(config.opponentMinCD, config.opponentMaxCD);
					PerformAttack(availableAttacks[Random.Range(0, availableAttacks.Count)]);
				}
			}
		}

		[Token(Token = "0x60000F6")]
		[Address(RVA = "0xF9BDF4", Offset = "0xF9BDF4", VA = "0xF9BDF4")]
		private void HorizontalMove(float range, float duration)
		{
			// Towards the opponent; a negative range moves away.
			hSpeed = range / duration;
			attackDuration = duration;
		}

		[Token(Token = "0x60000F7")]
		[Address(RVA = "0xF9BF20", Offset = "0xF9BF20", VA = "0xF9BF20")]
		public void Teleport()
		{
			StartCoroutine(TPCouroutine());
		}

		[Token(Token = "0x60000F8")]
		[Address(RVA = "0xF9BF44", Offset = "0xF9BF44", VA = "0xF9BF44")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x301FC0", Offset = "0x301FC0")]
		private IEnumerator TPCouroutine()
		{
			// Vanishes, then comes back in front of the opponent.
			skinedMesh.SetActive(false);
			dodgeFx.Play();
			invincible = true;
			yield return new WaitForSeconds(0.3f);
			// Lands one unit from the opponent, on the side this fighter came from and at the
			// opponent's height.
			transform.position = opponent.transform.position - OpponentDir();
			skinedMesh.SetActive(true);
			invincible = false;
		}

		[Token(Token = "0x60000F9")]
		[Address(RVA = "0xF9BD80", Offset = "0xF9BD80", VA = "0xF9BD80")]
		private Vector3 OpponentDir()
		{
			Vector3 _direction = opponent.transform.position - transform.position;
			// Flattening first keeps a height difference from slowing horizontal moves. If both
			// fighters stand on the same ground point, the normalized result is zero and nothing
			// moves.
			_direction.y = 0f;
			return _direction.normalized;
		}

		[Token(Token = "0x60000FA")]
		[Address(RVA = "0xF9BFC8", Offset = "0xF9BFC8", VA = "0xF9BFC8")]
		public void Hit(bool counts = true)
		{
			// An attack counts once in the combo, a multi attack at each of its hits.
			if (!counts || (counted && !currentAttack.multi))
				return;

			// counted is cleared by each PerformAttack of this fighter. Hit runs on the attacker
			// whenever its opponent is hurt.
			counted = true;
			comboCounter++;
			if (!ai)
				fightInput.UpdateCombo(comboCounter);

			// Each counted hit restarts the one-second window, so the combo ends one second after
			// the last hit. For example, hits at 0, 0.6 and 1.2 s make a combo of 3 that ends at
			// 2.2 s.
			if (comboCoolDownRoutine != null)
				StopCoroutine(comboCoolDownRoutine);
			comboCoolDownRoutine = StartCoroutine(ComboCooldown());
		}

		[Token(Token = "0x60000FB")]
		[Address(RVA = "0xF9C088", Offset = "0xF9C088", VA = "0xF9C088")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x30202C", Offset = "0x30202C")]
		private IEnumerator ComboCooldown()
		{
			yield return new WaitForSeconds(1f);
			comboCounter = 0;
			if (!ai)
				fightInput.EndCombo();
		}

		[Token(Token = "0x60000FC")]
		[Address(RVA = "0xF9A3D0", Offset = "0xF9A3D0", VA = "0xF9A3D0")]
		public void PerformAttack(int index)
		{
			// The attack is refused silently if the game is not running, the fighter is down or
			// out, it is hurt, its move cooldown is still running, or the attack itself is cooling
			// down.
			if (!GameManager.Instance.Running || !ready || hurt || moveCoolDown > 0f || !availableAttacks.Contains(index))
				return;

			currentAttack = (ai ? config.opponentAttacks : config.playerAttacks)[index];
			// Player attacks deal their factor as it is, while the AI's are scaled by the level's
			// base damage. For example, factor 1.5 and base 10 give 15.
			currentDamage = currentAttack.damageFactor * (ai ? config.opponentBaseDamage : 1f);
			counted = false;
			moveCoolDown = currentAttack.moveCoolDown;
			animator.SetTrigger(currentAttack.AnimatorTrigger);
			HorizontalMove(currentAttack.hMoove, currentAttack.hMoveDuration);
			vSpeed += currentAttack.jumpPower;

			ParticleSystem _fx = currentAttack.Fx == Attack.AttackFx.JUMP ? jumpFx
				: currentAttack.Fx == Attack.AttackFx.DODGE ? dodgeFx
				: currentAttack.Fx == Attack.AttackFx.UPPERCUT ? uppercutFx : null;
			if (_fx)
				_fx.Play();

			StartCoroutine(CoolDownAttack(index));
			if (!ai)
				fightInput.StartCooldown(index, currentAttack.coolDown);
		}

		[Token(Token = "0x60000FD")]
		[Address(RVA = "0xF9C10C", Offset = "0xF9C10C", VA = "0xF9C10C")]
		public void HurtBody(float _damage, float knockBack = 1f, bool knockDown = false)
		{
			if (invincible)
				return;

			// The opponent's current attack weighs the blow, which throws this fighter back.
			HorizontalMove(-hurtDashRange * knockBack, 0.2f);
			// Example: a body blow with _damage 10 from an attacker whose currentDamage is 1.5
			// takes 15 hp; the same blow to the head takes 30.
			Hurt(_damage * opponent.currentDamage, knockDown);
		}

		[Token(Token = "0x60000FE")]
		[Address(RVA = "0xF9C5E0", Offset = "0xF9C5E0", VA = "0xF9C5E0")]
		public void HurtHead(float _damage, float knockBack = 1f, bool knockDown = false)
		{
			// A blow to the head hurts twice as much as one to the body.
			HurtBody(_damage * 2f, knockBack, knockDown);
		}

		[Token(Token = "0x60000FF")]
		[Address(RVA = "0xF9C178", Offset = "0xF9C178", VA = "0xF9C178")]
		private void Hurt(float amount, bool knockdown)
		{
			hurt = true;
			hp -= amount;
			slider.value = hp;
			// Hit gets no counts argument, so every blow that gets past invincibility is offered
			// to the attacker's combo.
			opponent.Hit();

			// A KO ends the game: the player wins when the AI is out.
			if (hp <= 0f)
			{
				// Invincible and not ready keep further blows, attacks and walking off the fighter
				// after the KO.
				invincible = true;
				ready = false;
				animator.SetTrigger("KO");
				fightCam.active = false;
				GameManager.Instance.EndGame(_victory: ai, _instant: true);
			}
			else if (knockdown)
				knockDownRoutine = StartCoroutine(KnockDown(1.5f));
			else
				animator.SetTrigger("Hurt");
		}

		[Token(Token = "0x6000100")]
		[Address(RVA = "0xF9C658", Offset = "0xF9C658", VA = "0xF9C658")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x302098", Offset = "0x302098")]
		private IEnumerator KnockDown(float duration)
		{
			// Down and out of reach of blows until it gets up.
			invincible = true;
			ready = false;
			animator.SetTrigger("KnockDown");
			yield return new WaitForSeconds(duration);
			// hurt is not touched here. FixedUpdate clears it once the 0.2 s knockback move ends,
			// well before a 1.5 s knockdown is over.
			animator.SetTrigger("GetUp");
			invincible = false;
			ready = true;
			knockDownRoutine = null;
		}

		[SerializeField]
		[Token(Token = "0x40000F1")]
		[FieldOffset(Offset = "0xC")]
		private float hurtDashRange;

		[SerializeField]
		[Token(Token = "0x40000F2")]
		[FieldOffset(Offset = "0x10")]
		private Fighter opponent;

		[SerializeField]
		[Token(Token = "0x40000F3")]
		[FieldOffset(Offset = "0x14")]
		private ParticleSystem jumpFx;

		[SerializeField]
		[Token(Token = "0x40000F4")]
		[FieldOffset(Offset = "0x18")]
		private ParticleSystem dodgeFx;

		[SerializeField]
		[Token(Token = "0x40000F5")]
		[FieldOffset(Offset = "0x1C")]
		private ParticleSystem uppercutFx;

		[SerializeField]
		[Token(Token = "0x40000F6")]
		[FieldOffset(Offset = "0x20")]
		private GameObject skinedMesh;

		[Token(Token = "0x40000F7")]
		[FieldOffset(Offset = "0x24")]
		private FightInput fightInput;

		[Token(Token = "0x40000F8")]
		[FieldOffset(Offset = "0x28")]
		private LevelConfig config;

		[Token(Token = "0x40000F9")]
		[FieldOffset(Offset = "0x2C")]
		public Transform Head;

		[Token(Token = "0x40000FA")]
		[FieldOffset(Offset = "0x30")]
		public PuppetMaster puppetMaster;

		[Token(Token = "0x40000FB")]
		[FieldOffset(Offset = "0x34")]
		public bool ai;

		/// <summary>
		/// Weights read in OnAnimatorIK: 0 leaves the limb to the animation, and 1 puts it on the
		/// opponent's head.
		/// </summary>
		[Token(Token = "0x40000FC")]
		[FieldOffset(Offset = "0x38")]
		public float rightHandIk;

		[Token(Token = "0x40000FD")]
		[FieldOffset(Offset = "0x3C")]
		public float leftFoot;

		[Token(Token = "0x40000FE")]
		[FieldOffset(Offset = "0x40")]
		private Attack currentAttack;

		[Token(Token = "0x40000FF")]
		[FieldOffset(Offset = "0x44")]
		private float hp;

		[Token(Token = "0x4000100")]
		[FieldOffset(Offset = "0x48")]
		private Slider slider;

		[Token(Token = "0x4000101")]
		[FieldOffset(Offset = "0x4C")]
		private Animator animator;

		[Token(Token = "0x4000102")]
		[FieldOffset(Offset = "0x50")]
		private bool close;

		[Token(Token = "0x4000103")]
		[FieldOffset(Offset = "0x51")]
		private bool far;

		[Token(Token = "0x4000104")]
		[FieldOffset(Offset = "0x54")]
		private float muscleWeightVel;

		[Token(Token = "0x4000105")]
		[FieldOffset(Offset = "0x58")]
		private float pinWeightVel;

		[Token(Token = "0x4000106")]
		[FieldOffset(Offset = "0x5C")]
		private float aiTimer;

		/// <summary>
		/// False while knocked down or out. It blocks attacks and walking, and lets the puppet's
		/// pin weight fall to zero.
		/// </summary>
		[Token(Token = "0x4000107")]
		[FieldOffset(Offset = "0x60")]
		private bool ready;

		[Token(Token = "0x4000108")]
		[FieldOffset(Offset = "0x61")]
		private bool hurt;

		[Token(Token = "0x4000109")]
		[FieldOffset(Offset = "0x64")]
		private float attackDuration;

		[Token(Token = "0x400010A")]
		[FieldOffset(Offset = "0x68")]
		private float moveCoolDown;

		[Token(Token = "0x400010B")]
		[FieldOffset(Offset = "0x6C")]
		private float hSpeed;

		[Token(Token = "0x400010C")]
		[FieldOffset(Offset = "0x70")]
		private float vSpeed;

		[Token(Token = "0x400010D")]
		[FieldOffset(Offset = "0x74")]
		private float gravity;

		[Token(Token = "0x400010E")]
		[FieldOffset(Offset = "0x78")]
		private float maxHp;

		[Token(Token = "0x400010F")]
		[FieldOffset(Offset = "0x7C")]
		public bool counted;

		[Token(Token = "0x4000110")]
		[FieldOffset(Offset = "0x80")]
		private float deltaTime;

		[Token(Token = "0x4000111")]
		[FieldOffset(Offset = "0x84")]
		private int bufferIndex;

		[Token(Token = "0x4000112")]
		[FieldOffset(Offset = "0x88")]
		private int comboCounter;

		[Token(Token = "0x4000113")]
		[FieldOffset(Offset = "0x8C")]
		public bool invincible;

		/// <summary>
		/// Multiplier on the damage this fighter deals, read on the other fighter in HurtBody.
		/// </summary>
		[Token(Token = "0x4000114")]
		[FieldOffset(Offset = "0x90")]
		public float currentDamage;

		[Token(Token = "0x4000115")]
		[FieldOffset(Offset = "0x94")]
		private float bufferTimer;

		[Token(Token = "0x4000116")]
		[FieldOffset(Offset = "0x98")]
		private Coroutine comboCoolDownRoutine;

		[Token(Token = "0x4000117")]
		[FieldOffset(Offset = "0x9C")]
		private List<int> availableAttacks;

		[Token(Token = "0x4000118")]
		[FieldOffset(Offset = "0xA0")]
		private Coroutine knockDownRoutine;

		[Token(Token = "0x4000119")]
		[FieldOffset(Offset = "0xA4")]
		private FightCam fightCam;

		public HurtBox hurtBox;

		public Rigidbody _rigidbody;

		/// <summary>
		/// The effect a hit of this fighter leaves; a pooled one is moved and played again.
		/// </summary>
		public GameObject HitParticle;
	}
}
