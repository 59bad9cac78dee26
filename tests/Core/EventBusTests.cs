/*
 * Checks that EventBus.Get returns one shared event object per action type, both without and with
 * a typed argument. It also checks that listeners added to that object run on Invoke and stop
 * running once removed singly or all at once.
 */
using System.Collections.Generic;
using DalbeNix.Core.DesignPatterns;
using Xunit;

public class EventBusTests
{
    public class Ping : EventBus.EventBusAction { }

    public class Score : EventBus.EventBusAction<int> { }

    [Fact]
    public void OneSharedEventPerTypeReachesItsListenersUntilRemoved()
    {
        var calls = new List<string>();
        void A() => calls.Add("a");
        void B(int value) => calls.Add("b" + value);

        Assert.Same(EventBus.Get<Ping>(), EventBus.Get<Ping>());
        EventBus.Get<Ping>().AddListener(A);
        // A is added a second time on purpose, so one Invoke should run it twice and one
        // RemoveListener should take away only one copy.
        EventBus.Get<Ping>().AddListener(A);
        EventBus.Get<Score>().AddListener(B);

        EventBus.Get<Ping>().Invoke();
        EventBus.Get<Score>().Invoke(3);
        EventBus.Get<Ping>().RemoveListener(A);
        EventBus.Get<Ping>().Invoke();
        EventBus.Get<Ping>().RemoveAllListener();
        EventBus.Get<Score>().RemoveListener(B);
        EventBus.Get<Ping>().Invoke();
        EventBus.Get<Score>().Invoke(4);

        // The first Ping invoke runs A once per add, giving "a", "a"; Score adds "b3"; after one
        // RemoveListener the single remaining copy gives the last "a". The two invokes after
        // RemoveAllListener and the removal of B add nothing.
        Assert.Equal(new[] { "a", "a", "b3", "a" }, calls);
    }
}
