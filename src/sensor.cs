/*
 * A trigger sensor on a car. For the player's car, it sets the global grass and water flags from
 * the physic material of the collider it stays in. For any other car, it drives the AI inputs:
 * full throttle on track, and brake plus handbrake on water.
 */
using UnityEngine;

public class sensor : MonoBehaviour {

	carManager carMan;
	public IRDSCarControllInput carInputsIA;
	public GameObject mainObj;
	public PhysicMaterial pista;
	public PhysicMaterial cesped;
	public PhysicMaterial agua;
	// Use this for initialization
	void Start () 
	{
		carMan = GameObject.Find("CarManager").GetComponent<carManager>();
		carInputsIA = mainObj.GetComponent(typeof(IRDSCarControllInput)) as IRDSCarControllInput;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerStay(Collider other)
	{
		// Identifies the player by comparing object names with the car that carManager found.
		if (mainObj.name == carMan.playerCar.gameObject.name)
		{
			if (other.sharedMaterial != null)
			{
				if (other.sharedMaterial == pista)
				{
					CarMain.enCesped = false;
					CarMain.enAgua = false;
				}
				else if (other.sharedMaterial == cesped)
				{
					CarMain.enCesped = true;
					CarMain.enAgua = false;
				}
				else if (other.sharedMaterial == agua)
				{
					CarMain.enAgua = true;
					CarMain.enCesped = false;
				}
			}
			
			
		}
		else if (other.sharedMaterial != null)
		{
			// A grass material or an unmatched material leaves the AI inputs as they were.
			if (other.sharedMaterial == pista)
			{
						carInputsIA.setThrottleInput(1);
						carInputsIA.setBrakeInput(0);
						carInputsIA.setHandBrakeInput(0);

			}
			if (other.sharedMaterial == agua)
			{
					carInputsIA.setThrottleInput(0);
					carInputsIA.setBrakeInput(1);
					carInputsIA.setHandBrakeInput(1);

			}
		}
	}
}
