namespace DalbeNix.Core.Attributes;

/// <summary>
/// Execution orders shared by scripts that must run before the others, for
/// <see cref="ScriptExecutionOrderAttribute"/>.
/// </summary>
public enum ScriptRank
{
	Managers = -10
}
