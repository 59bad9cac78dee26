/*
 * A class-only attribute holding one integer execution order, which is fixed when the attribute is
 * constructed.
 */
namespace DalbeNix.Core.Attributes;

[System.AttributeUsage(System.AttributeTargets.Class)]
public sealed class ScriptExecutionOrderAttribute : System.Attribute
{
	public readonly int ExecutionOrder;

	public ScriptExecutionOrderAttribute(int executionOrder)
	{
		ExecutionOrder = executionOrder;
	}
}
