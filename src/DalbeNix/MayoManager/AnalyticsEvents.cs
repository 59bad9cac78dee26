using System;
using System.Collections.Generic;
using DalbeNix.LevelManager.Levels;

namespace DalbeNix.MayoManager
{
    public static partial class Analytics
    {
        /// <summary>
        /// Also the started level that LevelManager.StartLevel returns: the game reports to it.
        /// </summary>
        public partial class LevelEvent : ILevel
        {
            /// <summary>
            /// How many times the count of each action was tracked for this level.
            /// </summary>
            private Dictionary<LevelActions, int> counts = new Dictionary<LevelActions, int>();

            public LevelEvent(int index, string id)
            {
                this.index = index.ToString();
                this.id = id;
                this.hasId = !string.IsNullOrEmpty(id);
            }

            public void EndLevel(bool isVictory)
            {
                if (isVictory)
                    this.ProgressionComplete();
                else
                    this.ProgressionFailed();
            }

            /// <summary>
            /// Hands the handler the number of times the action was tracked before for this level,
            /// so 0 the first time the level starts.
            /// </summary>
            public void TrackCount(LevelActions action, Action<int> onCount)
            {
                this.counts.TryGetValue(action, out int count);
                this.counts[action] = count + 1;
                onCount(count);
            }

            public void SendCustomAction(string action, string value)
            {
                this.CustomEvent(action + ":" + value);
            }

            public partial class StepEvent
            {
                public StepEvent(LevelEvent levelEvent, int index)
                {
                    this.levelEvent = levelEvent;
                    this.index = index.ToString();
                }
            }
        }
    }
}
