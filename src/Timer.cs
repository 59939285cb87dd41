/*
 * Counts down each frame from the seconds given to StartTimer and shows whole seconds rounded up
 * (2.3 shows "3"). At zero it stops and reports a loss to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public Text timerText;
	[HideInInspector]
	public bool stop;
	float timeLeft;

	public void StartTimer(float seconds)
	{
		timeLeft = seconds;
		stop = false;
	}

	// Update is called once per frame
	void Update () {
		if(stop)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0)
		{
			timeLeft = 0;
			stop = true;
			GameManager.instance.GameOver("lose");
		}
		timerText.text = Mathf.CeilToInt(timeLeft).ToString();
	}
}
