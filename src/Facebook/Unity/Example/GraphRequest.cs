/*
 * Sample menu that redraws its buttons on every GUI pass to fetch the user's profile picture,
 * upload a screenshot, or send a typed Graph API GET query, with all results passed to
 * HandleResult.
 */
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
		if (Button("Get Profile Photo"))
		{
			FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
		}
		if (Button("Take and Upload Screenshot"))
		{
			StartCoroutine(TakeScreenshot());
		}
		apiQuery = TextField("Request", apiQuery);
		if (Button("Call Graph API"))
		{
			FB.API(apiQuery, HttpMethod.GET, HandleResult);
		}
		if (profilePic != null)
		{
			Picture(profilePic);
		}
	}

	private void ProfilePhotoCallback(IGraphResult result)
	{
		// The last good picture stays when a request fails or returns no texture.
		if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
		{
			profilePic = result.Texture;
		}
		HandleResult(result);
	}

	private System.Collections.IEnumerator TakeScreenshot()
	{
		// Capturing before the frame finishes rendering could grab an incomplete image.
		yield return new UnityEngine.WaitForEndOfFrame();
		UnityEngine.Texture2D screenshot = UnityEngine.ScreenCapture.CaptureScreenshotAsTexture();
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddBinaryData("image", screenshot.EncodeToPNG(), "Screenshot.png");
		FB.API("me/photos", HttpMethod.POST, HandleResult, form);
	}
}
