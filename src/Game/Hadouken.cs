using UnityEngine;

namespace Game
{
    public partial class Hadouken : MonoBehaviour
    {
        public Fighter fighter;
        [SerializeField] private float speed;
        [SerializeField] private ParticleSystem HitPs;
        [SerializeField] private ParticleSystem MovePs;
        [SerializeField] private new Collider collider;
        private bool hited;

        private void FixedUpdate()
        {
            if (hited)
                return;
            
            // Moves a fixed step per physics tick along its own forward, so speed is distance per
            // FixedUpdate rather than per second; a negative speed moves it backwards.
            transform.position += transform.forward * speed;
        }

        private void OnTriggerEnter(Collider other)
        {
            Debug.Log(other.name);
            HurtBox _hurt = other.GetComponentInChildren<HurtBox>();
            // Ignores colliders without a HurtBox and the thrower's own hurt box.
            if (!_hurt || this.fighter.hurtBox == _hurt)
                return;

            // A shield reverses the direction instead of stopping the projectile.
            if (_hurt.shield)
                this.speed *= -1;
            
            // hited allows only one hit, and disabling the collider stops further triggers.
            if (!_hurt.head && !_hurt.shield && !hited)
            {
                _hurt.Hurt(0.5f, 1.2f, false);
                hited = true;
                MovePs.gameObject.SetActive(false);
                collider.enabled = false;
                StartCoroutine(KillElement(this.HitPs.main.duration, this.gameObject));
            }
        }
    }
}
