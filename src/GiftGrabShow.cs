using UnityEngine;

public class GiftGrabShow : MonoBehaviour {

	public GameObject gift;
	public Animator anm;
	public GameObject guy;
	// Use this for initialization
	void Start () {
		anm = guy.GetComponent<Animator>();
	}
	
	void OnTriggerEnter(Collider other) {
		// Only fires when this object is tagged dropPoint, so the same script can sit on other
		// objects and do nothing.
		if(other.CompareTag("Player") && (transform.tag == "dropPoint"))
		{
		gift.SetActive(true);
		anm.Play("Happy");
		}

	}

	// Update is called once per frame
	void Update () {
		
	}
}
