/*
 * Spins the object, and on any collision jolts a struck rigidbody, sets fields on its carComponent
 * if present, then destroys itself.
 */
using UnityEngine;

public class RotaBoomerang : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// 800 degrees per second about z, scaled by deltaTime.
		transform.Rotate(0, 0, 800 * Time.deltaTime);


	}
	
	void OnCollisionEnter (Collision other) {
		
		if (other.rigidbody)
		{
			other.rigidbody.AddTorque(Vector3.forward * 10000f, ForceMode.Impulse);
			if (other.transform.GetComponent<carComponent>() != null)
			{
				other.transform.GetComponent<carComponent>().me_ha_dado_boomerang = true;
				other.transform.GetComponent<carComponent>().Tm_boom = 0;
			}
		}
		Destroy (this.gameObject);

	}
}
