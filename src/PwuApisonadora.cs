/*
 * Flattens a car that touches this trigger. When a collider on Car_Layer enters, its root's y
 * scale is set to 0.1. If the collider's own object has a carComponent, Estoy_chafado is set and
 * Tm_chafado is reset to 0.
 */
using UnityEngine;

public class PwuApisonadora : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{				
		if(other.transform.gameObject.layer == LayerMask.NameToLayer("Car_Layer"))
		{
			Vector3 newScale = other.transform.root.localScale;					
			newScale.y = 0.1f;
			other.transform.root.localScale = newScale;						
			
			if(other.transform.GetComponent<carComponent>())
			{
				other.transform.GetComponent<carComponent>().Estoy_chafado = true;
				other.transform.GetComponent<carComponent>().Tm_chafado = 0;
			}
		}
	}
	
}
