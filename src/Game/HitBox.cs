/*
 * Deals a fighter's melee hit: pinned to its body's x, the trigger hurts another fighter's body
 * hurtbox or bounces its own fighter off a shield, and plays the hit particle on any contact with
 * another fighter's hurtbox.
 */
using UnityEngine;
using DalbeNix.ObjectPooling;
namespace Game
{
    public partial class HitBox : MonoBehaviour
    {
        public Fighter fighter;
        [SerializeField] private Transform bodyParent;
        [SerializeField] private ParticleSystem ps;
        [SerializeField] private float knockBack;
        [SerializeField] private bool knockDown;

        private void FixedUpdate()
        {
            // Follows the body along x only, keeps its own height and holds z at 0.
            transform.position = new Vector3(bodyParent.position.x, transform.position.y, 0);
        }
        private void OnTriggerEnter(Collider other)
        {
            Debug.Log("HitBox hit" + other.name);
            HurtBox _hurt = other.gameObject.GetComponentInChildren<HurtBox>();
            if (!_hurt || this.fighter.hurtBox == _hurt)
                return;
            
            if (!_hurt.head && !_hurt.shield)
                _hurt.Hurt(0.5f, knockBack, knockDown);
            
            else if (_hurt.shield)
            {
                // A shield pushes the attacker backwards at knockBack speed, and an AI attacker
                // also sends RestartLevel.
                fighter._rigidbody.velocity = (-fighter.transform.forward) * knockBack;

                if (fighter.ai)
                    Event.SendMessage("RestartLevel");
            }
                
            // OBJECT POOLING
            Pool _pool = this.fighter.HitParticle.GetComponent<Pool>();

            // A pooled effect is moved and reused, returning before the instantiate path below.
            if (_pool)
            {
                _pool.transform.position = this.transform.position;
                _pool.Activate();
                return;
            }

            GameObject _effect = Instantiate(this.fighter.HitParticle, this.transform.position, Quaternion.identity);
            StartCoroutine(KillElement(_effect.GetComponent<ParticleSystem>().main.duration, _effect));
        }
    }
}
