using System.Collections.Generic;
using UnityEngine;
using DalbeNix.MayoManager.Analyticss;

namespace DalbeNix.MayoManager
{
    public static partial class Analytics
    {
        public partial class LevelEvent
        {
            protected string index;
            protected string id;
            protected bool hasId = false;
            protected string world;
            protected string indexAndWorld;
            protected bool hasWorld = false;
            private Dictionary<int, StepEvent> stepEvents = new Dictionary<int, StepEvent>();
            private StepEvent bStepEvent = null;
            protected float sessionPlaytimeStart = 0f;



            public void SetWorld(int index)
            {
                switch (index)
                {
                    case 0:
                        {
                            this.world = "Tutorial";
                            break;
                        }
                    case 1:
                        {
                            this.world = "Easy";
                            break;
                        }
                    case 2:
                        {
                            this.world = "Normal";
                            break;
                        }
                    case 3:
                        {
                            this.world = "Hard";
                            break;
                        }
                }

                this.indexAndWorld = ("World " + this.world + " Level " + this.index + ".");
            }

            public StepEvent GetStep(int index)
            {
                if (this.stepEvents.ContainsKey(index))
                {
                    this.bStepEvent = this.stepEvents[index];
                }
                else
                {
                    this.bStepEvent = new StepEvent(this, index);
                    this.stepEvents[index] = this.bStepEvent;
                }

                return this.bStepEvent;
            }

            public void CustomEvent(string eventName)
            {
                Analytics.CustomEvent(this.indexAndWorld + eventName);
            }

            public void CustomEvent(string eventName, float eventValue)
            {
                Analytics.CustomEvent(this.indexAndWorld + eventName, eventValue);
            }

            public void ProgressionStart()
            {
                this.sessionPlaytimeStart = AnalyticsTime.Instance.SessionPlaytime;
            }

            public void ProgressionComplete()
            {
                this.ProgressionTime();
            }

            public void ProgressionFailed()
            {
                this.ProgressionTime();
            }

            protected void ProgressionTime()
            {
                var value = AnalyticsTime.Instance.SessionPlaytime - this.sessionPlaytimeStart;
#if _DEBUG
                Debug.Log("Progression time:" + value);
#endif

                this.sessionPlaytimeStart = -1.0f;
            }

            public void Reset()
            {
                this.bStepEvent = null;
                this.world = null;
                this.index = default;
                this.id = null;
                this.indexAndWorld = null;
                this.hasId = false;
                this.hasWorld = false;
            }

            public void Skip()
            {
                this.Reset();
            }

            public void Money(int value, int valueInWallet)
            {
            }

            public void Score(int value)
            {
            }

            public void Progression(int value)
            {
            }

            public void PlayerPerformance(string name, int value)
            {
            }

            public void PlayerPerformance(string name, float value)
            {
            }

            public void PlayerPerformance(string name, string value)
            {
            }

            public void IncrementalUpgrade(string name, int level)
            {
            }

            public void IncrementalOfflineReward(int value)
            {
            }

            public partial class StepEvent
            {
                protected LevelEvent levelEvent;
                protected string index;
                protected float sessionPlaytimeStart = 0f;

                public void CustomEvent(string eventName)
                {
                    this.levelEvent.CustomEvent("[" + this.index + "] " + eventName);
                }

                public void CustomEvent(string eventName, float eventValue)
                {
                    this.levelEvent.CustomEvent("[" + this.index + "] " + eventName, eventValue);
                }
                public void ProgressionStart()
                {
                    this.sessionPlaytimeStart = AnalyticsTime.Instance.SessionPlaytime;
                }

                public void ProgressionComplete()
                {
                    this.ProgressionTime();

                    this.levelEvent.ProgressionComplete();
                }

                public void ProgressionFailed()
                {
                    this.levelEvent.ProgressionFailed();
                }

                protected void ProgressionTime()
                {
                    this.sessionPlaytimeStart = -1.0f;
                }

                public void Reset()
                {
                }

                public void Skip()
                {
                }
            }
        }

        private static Dictionary<int, LevelEvent> levelEvents = new Dictionary<int, LevelEvent>();
        private static LevelEvent bLevelEvent = null;

        public static LevelEvent GetLevel(int index, string id = "")
        {
            if (Analytics.levelEvents.ContainsKey(index))
            {
                Analytics.bLevelEvent = Analytics.levelEvents[index];
            }
            else
            {
                Analytics.bLevelEvent = new LevelEvent(index, id);
                Analytics.levelEvents[index] = Analytics.bLevelEvent;
            }

            return Analytics.bLevelEvent;
        }
        
        public static void CustomEvent(string eventName)
        {
#if _DEBUG
            Debug.Log(eventName);
#endif
        }

        public static void CustomEvent(string eventName, float eventValue)
        {
#if _DEBUG
            Debug.Log(eventName + ":" + eventValue);
#endif
        }
    }
}
