using UnityEngine;

public class Fitter : MonoBehaviour
{
	public RectTransform self;

	private void Update()
	{
	}
}
