using UnityEngine;

namespace DalbeNix.ObjectPooling
{
    /// <summary>
    /// An object kept and reused in place of new instances: the caller moves it and Activate
    /// plays it again from the start.
    /// </summary>
    public class Pool : MonoBehaviour
    {
        public void Activate()
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }
}
