namespace DalbeNix.MayoManager
{
    public static partial class Analytics
    {
        public partial class LevelEvent
        {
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
