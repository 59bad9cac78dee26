using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
namespace DalbeNix.Orion
{
	public class ToggleAgent : Agent
	{

		public Image back;
		public NiceToggle niceToggle;
		public override void Load()
		{
			if (f != "")
			{
				AccessTools.Field t = new AccessTools.Field(m.GetType(), f);
				niceToggle.onValueChanged.AddListener(delegate (bool b)
				{
					t.SetValue(m, b);
				});
				niceToggle.SetIsOn((bool)t.GetValue(m));
			}
			if (text != "")
				tmpText.text = text;
			else transform.Find("TMPText").gameObject.SetActive(false);
		}
	}
}
