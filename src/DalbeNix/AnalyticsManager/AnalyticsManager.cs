using DalbeNix.Core.DesignPatterns;
using DalbeNix.MayoManager;

namespace DalbeNix.AnalyticsManager
{
	/// <summary>
	/// Sends named events with a parameter and a value to the analytics.
	/// </summary>
	public class AnalyticsManager : Singleton<AnalyticsManager>
	{
		public class Parameter
		{
			public enum Name
			{
				AD_PLACEMENT
			}

			public Name name;
			public string value;
		}

		/// <summary>
		/// Sends the event as "name(PARAMETER:value)" with the pair's value.
		/// </summary>
		public void SendEvent(string _name, ParameterValuePair _pair)
		{
			Analytics.CustomEvent(_name + "(" + _pair.parameter.name + ":" + _pair.parameter.value + ")", _pair.value1);
		}
	}
}
