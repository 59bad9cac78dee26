/*
 * Shows an enum or bool field in a TMP dropdown. Load maps the field's current value to an option
 * index, and DropEdit maps the chosen index back to a field value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DalbeNix.Orion
{
    public class DropAgent : Agent {
        [Header("DROPDOWN REFERENCES")]
        public TMP_Dropdown dropdown;
        public RectTransform content;

        public Type type;
        public Array values;
        
        public override void Load()
        {
            var field = Field();

            this.values = null;
            if (field.FieldType.IsEnum)
                this.values = Enum.GetValues(field.FieldType);
            
            // value holds the dropdown index: a bool maps true to 1 and false to 0, and an enum
            // value maps to its position in Enum.GetValues.
            value = false;
            if (field.FieldType == typeof(bool))
                value = ((bool) Value()) ? 1 : 0;
            
            if (this.values != null)
                value = Array.IndexOf(this.values, Value());

            dropdown.ClearOptions();
            if (this.values != null)
                dropdown.AddOptions(new List<string>(Enum.GetNames(field.FieldType)));
            dropdown.value = (int) value;
            
            // Moves the dropdown into the watch icon's parent and stretches it to fill that rect
            // with zero offsets.
            dropdown.transform.SetParent(watchButtonIcon.transform.parent, false);
            dropdown.transform.localScale = Vector3.one;
            
            (dropdown.transform as RectTransform).offsetMin = Vector3.zero;
            (dropdown.transform as RectTransform).offsetMax = Vector3.zero;
            (dropdown.transform as RectTransform).anchorMin = Vector2.zero;
            (dropdown.transform as RectTransform).anchorMax = Vector2.one;
        }
        
        public void DropEdit()
        {
            // Enum fields get the value at the chosen index; for other fields, index 1 writes true
            // and any other index writes false.
            if (this.values != null)
                Edit(this.values.GetValue(dropdown.value));
            else Edit(dropdown.value == 1);
        }
    }
}
