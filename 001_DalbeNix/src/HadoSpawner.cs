using UnityEngine;
using DalbeNix;

public class HadoSpawner : MonoBehaviour
{
    public GameObject HadoPrefab;
    public void Spawn()
    {
        
    }
}
