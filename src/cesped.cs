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
	/// Any collision with this object marks the car as on grass, whatever touched it.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{	
		CarMain.enCesped = true;
	}
	
	void OnCollisionStay(Collision other)
	{	Debug.Log(other.gameObject.name);
	}

	void OnCollisionExit(Collision other)
	{	
		CarMain.enCesped = false;
	}
}
