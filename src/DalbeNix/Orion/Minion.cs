/*
 * Builds the sub-agent for a member on each Load, destroying the previous one first so only one
 * child agent is kept. The member's field type picks the prefab from the parent OrionGUI, and a
 * member with no field is treated as a method. Make copies target, field and this minion as
 * manager into the new agent before that agent's Load runs.
 */
using System.Reflection;
using UnityEngine;
using static Telbetor.Mayo.Dto.Value;

namespace DalbeNix.Orion
{
    /// <summary>
    /// The agent of one [Command] member on the console: it makes the agent that fits the member and links it
    /// </summary>
    public class Minion : Agent
    {
        [Header("MINION REFERENCES")]
        public Orion.Command command;
        private Agent agent;

        public override void Load()
        {
            if (agent != null) Destroy(agent.gameObject);
            var gui = GetComponentInParent<OrionGUI>();
            var type = Field()?.FieldType;
            noon.text = field;

            // A null type, when Field() finds no field, means field names a method, looked up
            // public or non-public on the target's instance type.
            if (type == null) Make<MethodAgent>(gui.methodAgent).Load(target.GetType().GetMethod(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), target, command);
            else if (type == typeof(bool)) Make<ToggleAgent>(gui.toggleAgent).Load();
            else if (type.IsEnum) Make<DropAgent>(gui.dropAgent).Load();
            else if (type == typeof(int)) Make<CounterAgent>(gui.counterAgent).Load(command.stepInt);
            else if (type == typeof(float)) Make<SliderAgent>(gui.sliderAgent).Load(command.rangeFloat.x, command.rangeFloat.y);
            else if (type == typeof(Vector3))
            {
                var vector = Make<VectorAgent>(gui.vectorAgent);
                // The vector's inputs take the imported Value1 to Value4 in order before its Load
                // runs.
                var axes = new[] { Value1, Value2, Value3, Value4 };
                for (int i = 0; i < vector.inputs.Length; i++) vector.inputs[i].value = axes[i];
                vector.Load();
            }
            else Make<InputFieldAgent>(gui.fieldAgent).Load();
        }

        private T Make<T>(GameObject prefab) where T : Agent
        {
            agent = Instantiate(prefab, transform).GetComponent<T>();
            agent.target = target;
            agent.field = field;
            agent.manager = this;
            return (T)agent;
        }
    }
}
