// Stand-in for the Unity engine (UnityEngine): physics contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    /// <summary>What OnCollisionEnter receives: the other object and the contact points.</summary>
    public partial class Collision
    {
        internal readonly List<ContactPoint> m_Contacts = new List<ContactPoint>();

        public int contactCount => m_Contacts.Count;
        public ContactPoint[] contacts => m_Contacts.ToArray();
        public ContactPoint GetContact(int index) => m_Contacts[index];
    }
}
