/*
 * Shows one member's value in a TMP input field and writes typed text back to it. Load moves the
 * field into the watch button icon's parent and stretches it to fill that parent. Tick refreshes
 * the text from Value while the user isn't editing. InputEdit converts the text to the member's
 * type and passes it to Edit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DalbeNix.Orion
{
    public class InputFieldAgent : Agent {
        
        public TMP_InputField input;

        private bool selected = false;
        
        public object link = null;
        
        public override void Load()
        {
            var field = Field();
            
            value = false;
            if (field.FieldType == typeof(bool))
                value = (bool) Value() ? 1 : 0;
            
            input.transform.SetParent(watchButtonIcon.transform.parent);
            input.transform.localScale = Vector3.one;
            input.transform.localPosition = Vector3.zero;
            input.transform.localEulerAngles = Vector3.zero;

            (input.transform as RectTransform).offsetMin = Vector2.zero;
            (input.transform as RectTransform).offsetMax = Vector2.zero;
            (input.transform as RectTransform).anchorMin = Vector2.zero;
            (input.transform as RectTransform).anchorMax = Vector2.one;
        }
        
        public override void Tick()
        {
            // Skipped while selected, so a refresh doesn't overwrite text the user is typing.
            if (selected || link != null) return;

            input.text = $"{Value()}";
        }

        public void InputEdit()
        {
            var field = Field();
            // Convert.ChangeType throws when the text doesn't parse, for example "abc" for an int
            // member.
            Edit(Convert.ChangeType(input.text, field.FieldType));
        }

        public void Select()
        {
            selected = true;
        }

        public void Deselect()
        {
            selected = false;
        }
    }
}
