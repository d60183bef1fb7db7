using UnityEngine;

public class playAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
// Uses the legacy Animation component on this object and plays its default clip once at start.
animation.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
