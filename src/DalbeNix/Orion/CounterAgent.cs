/*
 * Shows a numeric field with minus and plus buttons that move it by a fixed step, converting
 * through float in both directions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DalbeNix.Orion
{
    public class CounterAgent : Agent {
        
        [Header("COUNTER REFERENCES")]
        public Button backwardButton;
        public Button forwardButton;
        
        public TMP_Text backwardText;
        public TMP_Text forwardText;
        public TMP_Text currentText;
        
        private float step;

        public void Load(float _step)
        {
            step = _step;
            var field = Field();
            
            backwardButton.onClick.RemoveAllListeners();
            forwardButton.onClick.RemoveAllListeners();
            
            // Starts from the shown text rather than the field and converts the result back to the
            // field's type; for an int field showing 1.50 with step 0.1, the new value 1.4 becomes
            // 1.
            backwardButton.onClick.AddListener(() =>
            {
                Edit(Convert.ChangeType(
                    (float) Convert.ChangeType(currentText.text, typeof(float)) - step,
                    field.FieldType));
            });
            forwardButton.onClick.AddListener(() =>
            {
                Edit(Convert.ChangeType(
                    (float) Convert.ChangeType(currentText.text, typeof(float)) + step,
                    field.FieldType));
            });
        }
        
        /// <summary>
        /// Replaces the base Tick, so the watch button and its icon are not refreshed for counters;
        /// all three labels show two decimals.
        /// </summary>
        public override void Tick()
        {
            var value = (float) Convert.ChangeType(Value(), typeof(float));
            
            backwardText.text = $"{value - step:F2}";
            forwardText.text = $"{value + step:F2}";
            currentText.text = $"{value:F2}";
        }
    }
}
