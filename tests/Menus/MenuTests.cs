/*
 * Drives a MenuManager holding three prefab menus, A, B and C, through showing, hiding,
 * transitions, hide-all, invisible mode and blocking. Scene builds the manager inside
 * EngineHost.Build and gives it one transition for both directions, and Transit can swap that
 * transition between checks. Look sums up a menu's alpha, position and scale, so a test can tell
 * whether a transition was still changing them.
 */
using System.Linq;
using DalbeNix.Menus;
using DalbeNix.Menus.Transitions;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    private MenuManager manager;

    private void Scene(Transition transition = null) => EngineHost.Build(() =>
    {
        manager = Add<MenuManager>("Menus");
        var prefabs = new[] { "A", "B", "C" }.Select(name => EngineHost.Prefab(name, go =>
            new GameObject("Body").AddComponent<Body>().transform.SetParent(go.transform)).AddComponent<Menu>()).ToList();
        EngineHost.Set(manager, "menuList", EngineHost.Asset<MenuList>("List", list => EngineHost.Set(list, "menus", prefabs)));
        Transit(transition);
    });

    private void Transit(Transition transition)
    {
        EngineHost.Set(manager, "transitionIn", transition);
        EngineHost.Set(manager, "transitionOut", transition);
    }

    /// <summary>
    /// Fields come as name, value pairs; a name with no value after it makes fields[i + 1] throw.
    /// </summary>
    private static T Tr<T>(params object[] fields) where T : Transition => EngineHost.Asset<T>(typeof(T).Name, t =>
    {
        for (int i = 0; i < fields.Length; i += 2) EngineHost.Set(t, (string)fields[i], fields[i + 1]);
    });

    private static string Look(Menu menu) =>
        $"{menu.Animator.MenuCanvasGroup.alpha} {menu.Animator.MenuContainer.anchoredPosition} {menu.Animator.MenuContainer.localScale}";

    [Fact]
    public void MenusShowAndHideThroughTheManagerWithEachTransitionOverTime()
    {
        Scene();
        var menu = manager.GetMenu("A");
        Assert.Same(menu, manager.GetMenu("A"));
        Assert.Same(menu, manager.GetMenu<Menu>());
        int calls = 0;
        // Every transition here lasts one second in total, so at 0.5 s the menu is still showing
        // and after 1.1 s it is shown; hiding follows the same timing.
        foreach (var transition in new Transition[]
        {
            Tr<Fade>("_duration", 1f, "_toAlpha", 1f), Tr<Move>("_duration", 1f, "_from", Vector2.one),
            Tr<MoveAndFade>("_moveFadeProperties", new MoveAndFade.MoveFadeProperties { FadeDuration = 1f, MoveDelay = 0.5f, MoveDuration = 0.5f, ToAlpha = 1f }),
            Tr<Pop>("_popProperties", new Pop.PopProperties { FadeDuration = 0.5f, ScaleDuration = 1f, ToScale = Vector3.one }),
            Tr<Scale>("_duration", 1f, "_to", Vector3.one), Tr<Wait>("duration", 1f)
        })
        {
            Transit(transition);
            menu.Show(() => calls++);
            EngineHost.Advance(0.5f);
            string middle = Look(menu);
            Assert.True(menu.state == Menu.State.Showing && manager.DisplayedMenus.Contains(menu));
            EngineHost.Advance(0.6f);
            Assert.True(menu.IsShown && menu.enabled && menu.Animator.gameObject.activeSelf);
            // Only Wait leaves alpha, position and scale the same half-way through as at the end;
            // every other transition must still be changing them.
            Assert.Equal(transition is Wait, middle == Look(menu));
            menu.Hide(() => calls++);
            EngineHost.Advance(0.5f);
            Assert.True(menu.IsClosing && menu.Animator.gameObject.activeSelf);
            EngineHost.Advance(0.6f);
            Assert.True(menu.state == Menu.State.Hidden && !menu.enabled && !menu.Animator.gameObject.activeSelf);
        }
        // Six transitions, each calling back once on show and once on hide.
        Assert.Equal(12, calls);
        Assert.Null(manager.GetMenu("D"));
        Assert.Contains("[Error] D is not in the menu list !", Log);
    }

    [Fact]
    public void HideAllCallsBackOnceWhenTheLastShownMenuIsHidden()
    {
        Scene(Tr<Fade>("_duration", 1f));
        var menus = new[] { "A", "B", "C" }.Select(manager.GetMenu).ToList();
        int calls = 0;
        // With no menu shown, the callback runs at once.
        manager.HideAllMenus(() => calls++);
        Assert.Equal(1, calls);
        menus[0].Show();
        EngineHost.Advance(1.1f);
        manager.HideAllMenus(() => calls++);
        // The hide uses the one-second fade, so nothing happens after 0.9 s and one more call
        // arrives by 1.9 s after the hide started.
        EngineHost.Advance(0.9f);
        Assert.Equal(1, calls);
        EngineHost.Advance(1f);
        Assert.Equal(2, calls);
        Assert.Empty(manager.DisplayedMenus);
    }

    [Fact]
    public void ANewTransitionOfAMenuStopsTheOneItReplaces()
    {
        Scene();
        var menu = manager.GetMenu("A");
        System.Collections.IEnumerator Frames(string name)
        {
            while (true)
            {
                Debug.Log(name);
                yield return null;
            }
        }
        manager.PlayTransition(menu, Frames("first"));
        manager.PlayTransition(menu, Frames("second"));
        // Drops whatever was logged while the transitions started, so only the two stepped frames
        // are counted. Both say "second", so the first transition no longer runs.
        Log.Clear();
        EngineHost.Step(2);
        Assert.Equal(new[] { "second", "second" }, Log);
    }

    [Fact]
    public void InvisibleModeHidesAllButTheNewestAndShowsThemBackWhenLeft()
    {
        Scene();
        var menus = new[] { "A", "B", "C" }.Select(manager.GetMenu).ToList();
        menus.ForEach(menu => menu.Show());
        manager.InvisibleMode = true;
        // Only C, the last one shown, stays displayed; A and B are closed and their animators
        // deactivated.
        Assert.Equal(new[] { menus[2] }, manager.DisplayedMenus);
        Assert.True(menus[0].IsClosed && !menus[0].Animator.gameObject.activeSelf);
        manager.InvisibleMode = false;
        // Leaving the mode brings back all three in their original order, each fully shown.
        Assert.Equal(menus, manager.DisplayedMenus);
        Assert.True(menus.All(menu => menu.IsShown));
    }

    [Fact]
    public void BlocksAddUpUntilAsManyUnblocksOrAForcedOne()
    {
        Scene();
        manager.Block();
        manager.Block();
        manager.Unblock();
        Assert.True(manager.IsBlocked);
        manager.Unblock(true);
        Assert.False(manager.IsBlocked);
        // An extra Unblock on an unblocked manager leaves no debt: the one Block after it blocks
        // again.
        manager.Unblock();
        manager.Block();
        Assert.True(manager.IsBlocked);
    }
}
