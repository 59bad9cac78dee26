/*
 * A menu screen whose button sends the typed product string to FB.Canvas.Pay, with HandleResult
 * receiving the result.
 */
namespace Facebook.Unity.Example;

internal class Pay : MenuBase
{
	private string payProduct;

	protected override void GetGui()
	{
		payProduct = TextField("Product", payProduct);
		if (Button("Call Pay"))
		{
			CallFBPay();
		}
	}

	private void CallFBPay()
	{
		FB.Canvas.Pay(payProduct, HandleResult);
	}
}
