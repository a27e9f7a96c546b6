/*
 * Fits the camera viewport to the 1920x1080 reference aspect once, with black bars, then removes
 * this component.
 */
using UnityEngine;

public class Aspect : MonoBehaviour {
	private void Awake()
	{
		Camera cameraComponent = gameObject.GetComponent<Camera>();
		cameraComponent.backgroundColor = Color.black;    

		float targetaspect = (float)Define.BASE_SCREEN_H / Define.BASE_SCREEN_W;
		float windowaspect = (float)Screen.height / Screen.width;
		float scale;

		// At 2160x1080 the window ratio 0.5 is below 0.5625, so scale is about 0.889 and the bars
		// go on the sides.
		if (targetaspect > windowaspect)
		{
			scale = windowaspect / targetaspect;
			cameraComponent.rect = new Rect((1.0f - scale) * 0.5f, 0, scale, 1);
		}
		else
		{
			scale = targetaspect / windowaspect;
			cameraComponent.rect = new Rect(0, (1.0f - scale) * 0.5f, 1, scale);
		}

		Destroy(this);
	}
}
