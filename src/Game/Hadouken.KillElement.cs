using System.Collections;
using UnityEngine;

namespace Game
{
    public partial class Hadouken
    {
        /// <summary>
        /// Destroys the element once it has played for the given time.
        /// </summary>
        private IEnumerator KillElement(float _delay, GameObject _element)
        {
            yield return new WaitForSeconds(_delay);
            Destroy(_element);
        }
    }
}
