using UnityEngine;

public class ShieldRipples : MonoBehaviour
{
    public GameObject ShieldHit_FX;

    Material mat;

    private void OnCollisionEnter(Collision co)
    {
        
    }
}
