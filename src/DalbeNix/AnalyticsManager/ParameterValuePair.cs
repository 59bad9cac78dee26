/*
 * Pairs an analytics parameter with the float value that SendEvent sends.
 */
namespace DalbeNix.AnalyticsManager
{
	public class ParameterValuePair
	{
		public AnalyticsManager.Parameter parameter;
		public float value1;
	}
}
