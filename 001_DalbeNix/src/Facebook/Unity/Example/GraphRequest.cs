namespace Facebook.Unity.Example;

/// <summary>
/// Sample menu built on MenuBase; its menu content comes from the GetGui override.
/// </summary>
internal class GraphRequest : MenuBase
{
	private string apiQuery;

	private UnityEngine.Texture2D profilePic;

	protected override void GetGui()
	{
	}

	private void ProfilePhotoCallback(IGraphResult result)
	{
	}

	private System.Collections.IEnumerator TakeScreenshot()
	{
		return null;
	}
}
