/*
 * When a member is bound, the toggle writes its boolean on each press and starts from the current
 * value; otherwise the label child is hidden.
 */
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
			if (field != "")
			{
				niceToggle.pressed += delegate (bool b)
				{
					Write(b);
				};
				niceToggle.Initialize((bool)Value());
			}
			if (field != "")
				noon.text = field;
			else transform.Find("TMPText").gameObject.SetActive(false);
		}
	}
}
