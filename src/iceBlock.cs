using UnityEngine;
using System.Collections;

public class iceBlock : MonoBehaviour {

	public Animator blockAnim;

	// Use this for initialization
	void Start () 
	{
		blockAnim = GetComponent<Animator>();
		// Starts the freeze animation at once and turns it off after 5 seconds.
		blockAnim.SetBool("hit", true);
		StartCoroutine(despawnBlock());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator despawnBlock()
	{
		yield return new WaitForSeconds(5.0f);
		blockAnim.SetBool("hit", false);
	}
}
