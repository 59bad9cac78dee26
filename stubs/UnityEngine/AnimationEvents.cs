// Stand-in for the Unity engine (UnityEngine): the events of animation clips and the IK goals.
// The host gives an animator the events of the clip each trigger plays; an event calls its
// function by name on the animator's object that many seconds after the trigger. No skeleton is
// posed, so IK goals are taken and not applied.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public partial class Animator
    {
        [SerializeField] private List<(string trigger, float time, string function)> m_Events = new List<(string, float, string)>();
        private readonly List<(double time, string function)> m_Due = new List<(double, string)>();
        private int m_TriggersSeen;

        static Animator() => PlayerLoop.AddHook(LoopPhase.Update, PlayEvents);

        /// <summary>An event of the clip the trigger plays: the function called that many seconds into it.</summary>
        public void AddEvent(string trigger, float time, string function) => m_Events.Add((trigger, time, function));

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }

        private static void PlayEvents()
        {
            foreach (var animator in Object.FindObjectsOfType<Animator>().Where(a => a.enabled))
            {
                foreach (string trigger in animator.Triggers.Skip(animator.m_TriggersSeen))
                    animator.m_Due.AddRange(animator.m_Events.Where(e => e.trigger == trigger).Select(e => (Time.timeAsDouble + e.time, e.function)));
                animator.m_TriggersSeen = animator.Triggers.Count;
                foreach (var due in animator.m_Due.Where(d => d.time <= Time.timeAsDouble).ToList())
                {
                    animator.m_Due.Remove(due);
                    foreach (var behaviour in animator.GetComponents<MonoBehaviour>())
                        PlayerLoop.SendMessage(behaviour, due.function);
                }
            }
        }
    }
}
