using UnityEngine;

public class Rings : MonoBehaviour {

	public AudioClip ringSound;
	bool callOnce = true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {}

	void OnTriggerEnter(Collider other) {
		
		// The flag stops a second overlap, within the same frame, from advancing the objective
		// twice before deactivation.
		if(other.CompareTag("Player") && (callOnce))
		{
			callOnce = false;
			GameManager.instance.PlayAudioClip(ringSound);
			GameManager.instance.updateObjective();
			gameObject.SetActive(false);
		}

		
	}
}
