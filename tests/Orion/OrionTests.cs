/*
 * Checks the Orion console, which turns Command-marked fields and methods of scene components into
 * rows of agents that show and edit each member, and which lists logs as colour-tagged rows.
 * Console builds the GUI with one agent prefab per kind, and Fill wires each component reference
 * to a new child. Two engine steps pass before the rows are read. Target covers each agent kind,
 * and Ship has an enum with spaced values.
 */
using System;
using System.Linq;
using DalbeNix.Orion;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Command = DalbeNix.Orion.Orion.Command;

public class OrionTests : EngineTest
{
    public class Target : MonoBehaviour
    {
        [Command] public bool on;
        [Command] public string label = "a";
        /// <summary>
        /// stepInt 2 makes one forward click on the counter go from 3 to 5.
        /// </summary>
        [Command(stepInt = 2)] public int count = 3;
        [Command] public LogType type = LogType.Log;
        [Command] public float level = 0.5f;
        [Command] public Vector3 at = new Vector3(1f, 2f, 3f);
        /// <summary>
        /// Logs a warning carrying every field value, so the final log row shows the result of all
        /// edits.
        /// </summary>
        [Command(description = "Fire!")] public void Fire() => Debug.LogWarning($"{on} {label} {count} {type} {level} {at}");
        /// <summary>
        /// Private, yet it still gets a row (row 6, showing "4.00").
        /// </summary>
        [Command] private int hidden = 4;
    }

    public class Ship : MonoBehaviour
    {
        public enum Warp { Slow = 1, Fast = 5, Ludicrous = 10 }
        [Command] public Warp warp = Warp.Fast;
    }

    /// <summary>Gives each reference of the component a child holding it, as a prefab's are.</summary>
    private static T Fill<T>(T c) where T : Component
    {
        // Recurses into each added component. Fields typed exactly MonoBehaviour, or as any Agent,
        // are left unset.
        foreach (var f in c.GetType().GetFields())
            if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(MonoBehaviour) && !typeof(Agent).IsAssignableFrom(f.FieldType))
            {
                var child = new GameObject(f.Name);
                child.transform.SetParent(c.transform);
                f.SetValue(c, Fill(child.AddComponent(f.FieldType)));
            }
        return c;
    }

    private static GameObject Prefab<T>(Action<T> setup = null) where T : Agent =>
        EngineHost.Prefab(typeof(T).Name, go =>
        {
            var agent = Fill(go.AddComponent<T>());
            setup?.Invoke(agent);
        });

    /// <summary>The console with an agent prefab of each kind; a vector's axes are InputFields whose agent only names the axis.</summary>
    private static OrionGUI Console(params Type[] scene)
    {
        OrionGUI gui = null;
        EngineHost.Build(() =>
        {
            foreach (var type in scene) new GameObject(type.Name, type);
            gui = Fill(Add<OrionGUI>("console"));
            // A width of 400 makes Resize(0.5f) give 200.
            gui.self.sizeDelta = new Vector2(400f, 800f);
            // These colours appear in the color tags of log rows: white for logs, yellow for
            // warnings and red for errors.
            gui.settings = new Settings { defaultColor = "FFFFFF", warningColor = "FFFF00", errorColor = "FF0000" };
            gui.minionAgent = Prefab<Minion>();
            gui.toggleAgent = Prefab<ToggleAgent>(t => t.niceToggle.trueSet = t.niceToggle.falseSet = new NiceToggle.StateSettings());
            gui.fieldAgent = Prefab<InputFieldAgent>();
            gui.counterAgent = Prefab<CounterAgent>();
            gui.dropAgent = Prefab<DropAgent>();
            gui.sliderAgent = Prefab<SliderAgent>();
            // The label under the execute button shows a method's description, such as "Fire!".
            gui.methodAgent = Prefab<MethodAgent>(m => new GameObject("label", typeof(TMP_Text)).transform.SetParent(m.executeButton.transform));
            gui.vectorAgent = Prefab<VectorAgent>(v => v.inputs = new[] { "x", "y", "z" }.Select(n =>
            {
                var axis = new GameObject(n, typeof(InputField));
                axis.transform.SetParent(v.transform);
                new GameObject("placeholder", typeof(Text)).transform.SetParent(axis.transform);
                var agent = axis.AddComponent<InputFieldAgent>();
                agent.enabled = false;
                return agent;
            }).ToArray());
            gui.logAgent = EngineHost.Prefab("log", go => new GameObject("text", typeof(TMP_Text)).transform.SetParent(go.transform));
        });
        // Tests read rows right after this, so the rows must exist after these two steps.
        EngineHost.Step(2);
        return gui;
    }

    [Fact]
    public void ConsoleShowsCommandMembersAsAgentsThatEditThemAndLogsInColour()
    {
        var gui = Console(typeof(Target));
        T Row<T>(int i) => gui.agentsPanel.GetChild(i).GetComponentInChildren<T>();

        var input = Row<InputFieldAgent>(1);
        var counter = Row<CounterAgent>(2);
        var drop = Row<DropAgent>(3);
        var slider = Row<SliderAgent>(4);
        var axis = Row<VectorAgent>(5).inputs[1].GetComponent<InputField>();
        // Eight Command members give eight rows. Fields come first, the private one included, and
        // the method comes last, although Fire is declared before hidden.
        Assert.Equal(8, gui.agentsPanel.childCount);
        Assert.Equal("Fire", Row<Agent>(7).noon.text);
        Assert.Equal("Fire!", Row<MethodAgent>(7).executeButton.GetComponentInChildren<TMP_Text>().text);
        Assert.Equal("4.00", Row<CounterAgent>(6).currentText.text);
        // Initial values: label "a", count 3 shown as "3.00", type Log, level 0.5, and 2 for the y
        // axis of at.
        Assert.Equal("a 3.00 Log 0.5 2", $"{input.input.text} {counter.currentText.text} {drop.dropdown.options[drop.dropdown.value].text} {slider.currentText.text} {axis.text}");

        Row<ToggleAgent>(0).niceToggle.Press();
        input.input.text = "hi";
        input.InputEdit();
        EngineHost.Click(counter.forwardButton.gameObject);
        // Option 2 of the LogType dropdown is Warning, the value that shows up in Fire's message.
        drop.dropdown.value = 2;
        drop.DropEdit();
        // The slider value is set between pointer down and up, with a frame in between, as in a
        // drag.
        slider.OnPointerDown(null);
        slider.slider.value = 0.25f;
        EngineHost.Step();
        slider.OnPointerUp(null);
        axis.text = "7";
        axis.onEndEdit.Invoke("7");
        EngineHost.Click(Row<MethodAgent>(7).executeButton.gameObject);
        gui.OpenLogs();

        // The row is yellow because Fire logs with LogWarning. The text carries each edit: toggle
        // True, "hi", 3 + 2 = 5, Warning, 0.25 and y set to 7.
        Assert.Equal("<color=#FFFF00><b>[Warning]</b> True hi 5 Warning 0.25 (1.00, 7.00, 3.00)</color>",
            gui.logsHolder.GetComponentInChildren<TMP_Text>().text);
    }

    [Fact]
    public void ConsoleColoursErrorsAndPlainLogsClearsThemAndHidesResizesAndFocuses()
    {
        var gui = Console();
        Debug.LogError("boom");
        Debug.Log("note");
        string Logs() => string.Join(" ", gui.logsHolder.GetComponentsInChildren<TMP_Text>().Select(t => t.text));
        // Rows keep log order, red for the error and white for the plain log.
        Assert.Equal("<color=#FF0000><b>[Error]</b> boom</color> <color=#FFFFFF><b>[Log]</b> note</color>", Logs());
        gui.ClearLogs();
        EngineHost.Step();
        // Cleared rows are counted only after a step.
        Assert.Equal(0, gui.logsHolder.childCount);

        gui.Resize(0.5f);
        Assert.Equal(200f, gui.self.sizeDelta.x);
        gui.Hide();
        Assert.False(gui.self.gameObject.activeSelf);
        gui.Toggle();
        Assert.True(gui.self.gameObject.activeSelf);

        var panel = Add<RectTransform>("panel");
        gui.Focus(panel);
        // Focus parents the console under the panel, and UnFocus puts it back at the root.
        Assert.Same(panel, gui.transform.parent);
        gui.UnFocus();
        Assert.Null(gui.transform.parent);
        Assert.False(gui.Focusing());
    }

    [Fact]
    public void AnEnumDropdownShowsTheOptionOfTheFieldsValue()
    {
        var drop = Console(typeof(Ship)).agentsPanel.GetComponentInChildren<DropAgent>();
        // Fast is 5 while the dropdown has only three options, so the shown option must follow the
        // enum member rather than use its number as an index.
        Assert.Equal("Fast", drop.dropdown.options[drop.dropdown.value].text);
    }

    [Fact]
    public void ResetLevelTypedWith1FromTheConsoleResetsAndReloadsTheScene()
    {
        GameScene.Register();
        EngineHost.Start();
        EngineHost.Advance(0.5f);
        var method = Console().agentsPanel.GetComponentsInChildren<MethodAgent>().Single(m => m.field == "ResetLevel");
        // The method takes its argument from the input field in its row, so "1" is the value the
        // reset receives.
        method.GetComponentInChildren<InputFieldAgent>().input.text = "1";
        EngineHost.Click(method.executeButton.gameObject);
        EngineHost.Advance(0.5f);
        EngineHost.Click("Start");
        EngineHost.Advance(0.5f);
        // After the reset and reload, pressing Start shows the opponent "Kenji".
        Assert.Equal("Kenji", GameObject.Find("OpponentName").GetComponent<TMP_Text>().text);
        Game.Level.ResetLevel(0);
    }
}
