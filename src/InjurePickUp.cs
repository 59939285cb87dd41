/*
 * Handles a carry sequence with one script on two trigger objects told apart by tag. Entering the
 * pickUp trigger fades, swaps the ground model for the shoulder one and changes the music;
 * entering dropPoint fades and hides the shoulder model. Each path fades in over 1 s, swaps at 2
 * s, fades out, then after 1 s more advances the GameManager objective and disables this trigger.
 */
using UnityEngine;

public class InjurePickUp : MonoBehaviour {

	public GameObject injuredGroundGirl;
	public GameObject injuredShoulderGirl;
	bool pickUpOnce = true;
	bool dropOnce = true;
	bool changeOnce = true;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.CompareTag("Player") && (transform.tag == "pickUp") && pickUpOnce)
		{
			pickUpOnce = false;
		    Fader.Instance.FadeIn(1);
			Invoke("FadeOut",2);
			
	
		}
		if(other.CompareTag("Player") && (transform.tag == "dropPoint") && dropOnce)
		{
			dropOnce = false;
		    Fader.Instance.FadeIn(1);
			Invoke("FadeOut1",2);

		}
	}

	void FadeOut()
	{
		injuredGroundGirl.SetActive(false);
		injuredShoulderGirl.SetActive(true);
		ChangeSound();
		Fader.Instance.FadeOut(1);
		Invoke("FadeOver",1);
		
	}

	void FadeOut1()
	{
		injuredShoulderGirl.SetActive(false);
		Fader.Instance.FadeOut(1);
		Invoke("FadeOver",1);

	}

	void FadeOver()
	{
			GameManager.instance.updateObjective();
			gameObject.SetActive(false);
	}

	void ChangeSound()
	{
		if(changeOnce)
		{
			changeOnce = false;
			var cam = GameObject.Find("MainCam");
			cam.GetComponent<AudioSource>().enabled = false;
			cam.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
		}
	}
}
