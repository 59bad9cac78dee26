using UnityEngine;

public class ShieldRipples : MonoBehaviour
{
    public GameObject ShieldHit_FX;

    Material mat;

    private void OnCollisionEnter(Collision co)
    {
        // A ripple starts where the shield is struck, facing out, and goes once it has played.
        ContactPoint _contact = co.GetContact(0);
        GameObject _ripple = Instantiate(ShieldHit_FX, _contact.point, Quaternion.LookRotation(_contact.normal));
        Destroy(_ripple, _ripple.GetComponent<ParticleSystem>().main.duration);
    }
}
