/*
 * Each frame, uniformly scales self so its whole rect fits inside its parent's rect, keeping its
 * aspect ratio.
 */
using UnityEngine;

public class Fitter : MonoBehaviour
{
	public RectTransform self;

	private void Update()
	{
		Rect parent = ((RectTransform)self.parent).rect;
		float scale = Mathf.Min(parent.width / self.rect.width, parent.height / self.rect.height);
		self.localScale = new Vector3(scale, scale, 1f);
	}
}
