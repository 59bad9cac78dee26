// Stand-in for the Facebook SDK for Unity (Facebook.Unity): MenuBase, the base of its sample
// screens. Each frame the screen is drawn anew by GetGui as lines of text (Lines); the host types
// into a field and presses a button by its label, and the next drawing acts on it.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public abstract class MenuBase : MonoBehaviour
    {
        private readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        private readonly HashSet<string> pressed = new HashSet<string>();
        private string status = "Ready";
        private string lastResponse = "";

        /// <summary>What the screen showed in its last drawing.</summary>
        public List<string> Lines { get; } = new List<string>();

        public void Press(string label) => pressed.Add(label);

        public void Type(string label, string text) => typed[label] = text;

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            Lines.Add($"[{label}]");
            return pressed.Remove(label);
        }

        protected string TextField(string label, string text)
        {
            if (typed.Remove(label, out string entered)) text = entered;
            Lines.Add($"{label}: {text}");
            return text;
        }

        protected void Picture(Texture texture) => Lines.Add($"<picture {texture.width}x{texture.height}>");

        /// <summary>Shows and logs a result.</summary>
        protected void HandleResult(IResult result)
        {
            status = !string.IsNullOrEmpty(result.Error) ? "Error" : result.Cancelled ? "Cancelled" : "Success";
            lastResponse = result.Error ?? result.RawResult ?? "";
            Debug.Log($"{status}: {lastResponse}");
        }

        private void Update()
        {
            Lines.Clear();
            GetGui();
            Lines.Add($"Status: {status}");
            Lines.Add($"Response: {lastResponse}");
        }
    }
}
