/*
 * Each frame moves the CanvasGroup's alpha toward 1 after FadeIn or toward 0 after FadeOut, a full
 * swing taking the given seconds.
 */
using UnityEngine;

public class Fader : MonoBehaviour {

	public static Fader Instance;
	CanvasGroup overlay;
	float speed;

	void Awake () {
		Instance = this;
		overlay = GetComponent<CanvasGroup>();
	}

	public void FadeIn(float seconds)
	{
		speed = 1 / seconds;
	}

	public void FadeOut(float seconds)
	{
		speed = -1 / seconds;
	}

	// Update is called once per frame
	void Update () {
		overlay.alpha = Mathf.Clamp01(overlay.alpha + speed * Time.deltaTime);
	}
}
