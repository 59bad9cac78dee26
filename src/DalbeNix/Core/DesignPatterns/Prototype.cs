using UnityEngine;

namespace DalbeNix.Core.DesignPatterns
{
    /// <summary>
    /// A template object whose clones are made beside it, as the rows of a list.
    /// </summary>
    public abstract class Prototype<T> : MonoBehaviour where T : Prototype<T>
    {
        /// <summary>
        /// The prototype a clone was made from; null on the prototype itself.
        /// </summary>
        protected T prototype;

        /// <summary>
        /// Makes an active copy beside this prototype and calls OnClone on the copy.
        /// </summary>
        public T Clone()
        {
            T clone = Instantiate((T)this, this.transform.parent);
            clone.prototype = (T)this;
            clone.gameObject.SetActive(true);
            clone.OnClone();
            return clone;
        }

        /// <summary>
        /// Calls OnUnclone, then destroys this clone.
        /// </summary>
        public void Unclone()
        {
            this.OnUnclone();
            Destroy(this.gameObject);
        }

        protected abstract void OnClone();

        protected abstract void OnUnclone();
    }
}
