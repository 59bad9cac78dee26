/*
 * A slider bound to a member through the Agent base class's Value and Write. Load sets the range
 * and the initial value. The pointer-down flag sets the sync direction in Tick: while pressed, the
 * slider writes into the member; otherwise the slider follows the member.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
namespace DalbeNix.Orion
{
	public class SliderAgent : Agent, IPointerUpHandler, IPointerDownHandler
	{

		[Header("Custom Properties")] public TMP_Text currentText;
		public TMP_Text minText;
		public TMP_Text maxText;
		public Slider slider;
		public Vector2 range;
		bool pointed;
		public void Load(float min, float max)
		{
			slider.minValue = min;
			slider.maxValue = max;
			range = new Vector2(min, max);
			// The current value is read only when a member is bound.
			if (field != "")
			{
				slider.value = (float)Value();
			}
			minText.text = min.ToString();
			maxText.text = max.ToString();
			// On every change, the labels are reset to the min and max captured by this call.
			slider.onValueChanged.AddListener(c => { minText.text = min.ToString(); maxText.text = max.ToString(); });
		}
		public void OnPointerDown(PointerEventData eventData)
		{
			pointed = true;
		}
		public void OnPointerUp(PointerEventData eventData)
		{
			pointed = false;
		}
		public override void Tick()
		{
			if (pointed == true)
			{
				Write(slider.value);
				currentText.text = slider.value.ToString();
			}
			else
			{
				slider.value = (float)Value();
				currentText.text = slider.value.ToString();
			}
		}
	}
}
