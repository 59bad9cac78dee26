using UnityEngine;

namespace Facebook.Unity.Example;

/// <summary>
/// Sample menu built on MenuBase; payProduct is the only state it holds.
/// </summary>
internal class Pay : MenuBase
{
	private string payProduct;

	protected override void GetGui()
	{
	}

	private void CallFBPay()
	{
	}
}
