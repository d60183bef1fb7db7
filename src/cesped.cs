using UnityEngine;

public class cesped : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	/// <summary>
	/// The player's car (tagged "Player") touching this object marks it as on grass; leaving clears it.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{	
		if (other.gameObject.tag == "Player") CarMain.enCesped = true;
	}
	
	void OnCollisionStay(Collision other)
	{	Debug.Log(other.gameObject.name);
	}

	void OnCollisionExit(Collision other)
	{	
		if (other.gameObject.tag == "Player") CarMain.enCesped = false;
	}
}
