/*
 * Magic turns the effect object on and starts a coroutine that turns it off ten seconds later;
 * overlapping calls each schedule their own switch-off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicScript : MonoBehaviour {

	public GameObject magicEffect;
	Animator anm;
	
	// Use this for initialization
	void Awake () {
	anm = GetComponent<Animator>();
	}
	
	void Start()
	{

	}

	public void Magic()
	{
		magicEffect.SetActive(true);
		Debug.Log("here");
		StartCoroutine(DelayEffectOff());

	}

	IEnumerator DelayEffectOff()
	{
		yield return new WaitForSeconds(10);
		magicEffect.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

		
	}
}
