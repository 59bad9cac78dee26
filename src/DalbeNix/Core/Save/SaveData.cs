using System;

namespace DalbeNix.Core.Save
{
    /// <summary>
    /// Base of the data a <see cref="SaveManager{T}"/> writes: it carries the time of its last save.
    /// </summary>
    [Serializable]
    public abstract class SaveData<T> where T : SaveData<T>
    {
        /// <summary>
        /// Local time of the last save, in round-trip format.
        /// </summary>
        public string dateTime;

        public void UpdateDateTime()
        {
            dateTime = DateTime.Now.ToString("o");
        }

        /// <summary>
        /// Fills the data a new game starts with; the base keeps the field defaults.
        /// </summary>
        public virtual T CreateDefault()
        {
            return (T)this;
        }
    }
}
