namespace DalbeNix.Core.DesignPatterns.Helpers
{
    /// <summary>
    /// Base of every event the EventBus holds; the hub keeps one instance per concrete type.
    /// </summary>
    public abstract class BaseEventBusAction
    {
    }
}
