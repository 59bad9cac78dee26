using UnityEngine;
using Game;

public class HadoSpawner : MonoBehaviour
{
    public GameObject HadoPrefab;
    /// <summary>
    /// Called by the clip's event: the fireball leaves from here, facing the same way, and belongs
    /// to the fighter.
    /// </summary>
    public void Spawn()
    {
        GameObject _hado = Instantiate(HadoPrefab, transform.position, transform.rotation);
        _hado.GetComponent<Hadouken>().fighter = GetComponentInParent<Fighter>();
    }
}
