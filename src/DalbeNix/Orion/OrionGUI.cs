/*
 * A MonoBehaviour debug console with two tabs: agent widgets and a log list. Start opens the
 * agents tab, records the parent and the base width, loads the Agent components on direct
 * children, and passes every active MonoBehaviour in the scene to Orion.Scan. Agent() creates
 * minion widgets bound to a target member and keeps them in a list used by Refresh, Clear, Hide
 * and Show. While enabled, it turns each Unity log message into a colored row and forces the
 * layout to rebuild. Focus and UnFocus reparent the panel under another RectTransform and restore
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
namespace DalbeNix.Orion
{
	public class OrionGUI : MonoBehaviour
	{

		[Header("Toggle Agent")] public GameObject toggleAgent;
		public GameObject fieldAgent;
		public GameObject dropAgent;
		public GameObject sliderAgent;
		public GameObject counterAgent;
		public GameObject minionAgent;
		public GameObject vectorAgent;
		public GameObject methodAgent;
		public GameObject logAgent;
		[Header("Components")] public RectTransform self;
		public RectTransform content;
		public RectTransform agentsPanel;
		public RectTransform logsPanel;
		public RectTransform logsHolder;
		public RectTransform header;
		public Image background;
		[Header("Images")] public Image agentsButtonImage;
		public Image logsButtonImage;
		[Header("Settings")] public Settings settings;
		bool shown = false;
		List<Minion> minions = new List<Minion>();
		List<TMP_Text> logs = new List<TMP_Text>();
		/// <summary>
		/// Non-null only between Focus and UnFocus.
		/// </summary>
		RectTransform focused;
		Transform parent;
		/// <summary>
		/// Base width taken in Start; Resize scales from it.
		/// </summary>
		float width;
		/// <summary>
		/// Sibling index that the focused RectTransform had before Focus moved it.
		/// </summary>
		int index;
		void Start()
		{
			OpenAgents();
			parent = transform.parent;
			width = self.sizeDelta.x;
			// Only direct children are searched; GetComponents does not look further down the
			// hierarchy.
			for (int i = 0; i < transform.childCount; ++i)
			{
				object[] agents = transform.GetChild(i).GetComponents(typeof(Agent));
				for (int j = 0; j < agents.Length; j++)
				{
					Agent agent = (Agent)agents[j];
					agent.Load();
				}
			}
			Orion.Scan(FindObjectsOfType<MonoBehaviour>());
		}
		public void OpenAgents()
		{
			logsPanel.gameObject.SetActive(false);
			agentsPanel.gameObject.SetActive(true);
			logsButtonImage.color = settings.offButtonColor;
			agentsButtonImage.color = settings.onButtonColor;
		}
		public void OpenLogs()
		{
			agentsPanel.gameObject.SetActive(false);
			logsPanel.gameObject.SetActive(true);
			agentsButtonImage.color = settings.offButtonColor;
			logsButtonImage.color = settings.onButtonColor;
			// Log rebuilds the layout only while this panel is active, so opening it catches up on
			// rows added while hidden.
			StartCoroutine(Rebuild());
		}
		void OnEnable()
		{
			// Subscribing and unsubscribing are paired so a disable and enable cycle leaves a
			// single handler.
			Application.logMessageReceived += HandleLog;
		}
		void OnDisable()
		{
			Application.logMessageReceived -= HandleLog;
		}
		void HandleLog(string logString, string stackTrace, LogType type)
		{
			Log(logString, stackTrace, type);
		}
		public void Log(string log, string trace, LogType type = LogType.Log)
		{
			GameObject obj = Instantiate(logAgent, logsHolder);
			// The text sits on the row's first child; ClearLogs destroys the row through this
			// text's parent.
			TMP_Text text = obj.transform.GetChild(0).gameObject.GetComponent<TMP_Text>();
			logs.Add(text);
			// Example: an Error message "x" becomes "[Error] x", is wrapped in a color tag using
			// settings.errorColor, and then "[Error]" is bolded. The color strings are placed
			// after "#", so they are hex digits without it. Types other than Error and Warning
			// keep the "[Log]" marker and the default color.
			string temp = "[" + type + "] " + log;
			string marker = "[Log]";
			string color = settings.defaultColor;
			if (type == LogType.Error)
			{
				marker = "[Error]";
				color = settings.errorColor;
			}
			else if (type == LogType.Warning)
			{
				marker = "[Warning]";
				color = settings.warningColor;
			}
			temp = "<color=#" + color + ">" + temp + "</color>";
			temp = temp.Replace(marker, "<b>" + marker + "</b>");
			text.text = temp;
			if (logsPanel.gameObject.activeSelf == true)
				StartCoroutine(Rebuild());
		}
		public void ClearLogs()
		{
			for (int i = 0; i < logs.Count; ++i)
				Destroy(logs[i].transform.parent.gameObject);
			logs.Clear();
			StartCoroutine(Rebuild());
		}
		public void Refresh()
		{
			for (int i = 0; i < minions.Count; ++i)
			{
				minions[i].Load();
			}
		}
		IEnumerator Rebuild()
		{
			// The rebuild happens at once; the yield afterwards does nothing more.
			LayoutRebuilder.ForceRebuildLayoutImmediate(logsHolder);
			yield return 1;
		}
		public void Clear()
		{
			for (int i = 0; i < minions.Count; ++i)
				Destroy(minions[i].gameObject);
			minions.Clear();
			LayoutRebuilder.ForceRebuildLayoutImmediate(agentsPanel);
		}
		public Agent Agent(MonoBehaviour mono, string field, Orion.Command attribute)
		{
			// The minion is loaded right after binding so it shows the current value, then the
			// panel layout is rebuilt to fit it.
			Minion agent = Instantiate(minionAgent, agentsPanel).GetComponent<Minion>();
			agent.target = mono;
			agent.field = field;
			agent.command = attribute;
			agent.Load();
			minions.Add(agent);
			LayoutRebuilder.ForceRebuildLayoutImmediate(agentsPanel);
			return agent;
		}
		public void Hide()
		{
			shown = false;
			self.gameObject.SetActive(false);
			foreach (Minion agent in minions)
				agent.gameObject.SetActive(false);
		}
		public void Show()
		{
			shown = true;
			self.gameObject.SetActive(true);
			foreach (Minion agent in minions)
				agent.gameObject.SetActive(true);
		}
		public void Toggle()
		{
			// Hide and Show also set shown, so the flag is written twice.
			if (shown == true)
			{
				shown = false;
				Hide();
			}
			else
			{
				shown = true;
				Show();
			}
		}
		public void Resize(float size)
		{
			// The size is a multiplier of the base width: a width of 400 and size 0.5 give 200.
			self.sizeDelta = new Vector2(width * size, self.sizeDelta.y);
		}
		public void Destroy(Minion m)
		{
			for (int i = 0; i < minions.Count; ++i)
			{
				if (minions[i] == m)
				{
					Destroy(minions[i].gameObject);
					minions.RemoveAt(i);
				}
			}
		}
		public void Destroy(Agent a)
		{
			// Destroys the object only; the minions list is left unchanged.
			Destroy(a.gameObject);
		}
		public bool Focusing()
		{
			return (focused != null);
		}
		public void Focus(RectTransform rt)
		{
			parent = transform.parent;
			// The RectTransform goes last so it draws on top, and the panel is then nested under
			// it.
			index = rt.GetSiblingIndex();
			rt.SetAsLastSibling();
			transform.SetParent(rt);
			focused = rt;
		}
		public void UnFocus()
		{
			if (!Focusing())
				return;
			// The panel goes back to its saved parent as first sibling, and the focused transform
			// returns to its saved index.
			transform.SetParent(parent);
			transform.SetSiblingIndex(0);
			focused.transform.SetSiblingIndex(index);
			focused = null;
			index = 0;
		}

	}
}
