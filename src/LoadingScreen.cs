/*
 * Fills an image from 0 to 1 over loadTime seconds each time the component is enabled, then calls
 * onLoad once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour 
{
	public float loadTime = 3f;
	[System.NonSerialized] public JackUtils.SimpleFunc onLoad;
	public Image fillImg;
	float currLoaded;
	bool isLoading;

	void OnEnable()
	{
		currLoaded = 0f;
		isLoading = true;
	}

	void Update()
	{
		if (isLoading)
		{
			currLoaded += Time.deltaTime * (1f / loadTime);
			currLoaded = Mathf.Clamp01(currLoaded);

			// Clamp01 makes the value exactly 1 at the end, so this equality test is reached;
			// loadTime 3 at 60 fps takes about 180 frames.
			if (currLoaded == 1f)
			{
				isLoading = false;
				if (onLoad != null)
					onLoad();
			}
		}
		fillImg.fillAmount = currLoaded;
	}
}
