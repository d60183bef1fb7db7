/*
 * Grows the object's scale by incrementaScale per second while animShield is true, and shrinks it
 * otherwise. Only the x component is checked: at or past targetScale.x it snaps to targetScale,
 * and below 0 it snaps to zero.
 */
using UnityEngine;

public class shieldSpawn : MonoBehaviour {

	public Vector3 targetScale;
	public Vector3 incrementaScale;
	
	public bool animShield;
		
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	if (animShield)
	{
			spawnShield();
		}else{
			despawnShield();
		}
	}
	
	void spawnShield()
	{
		transform.localScale += incrementaScale* Time.deltaTime;
		if (transform.localScale.x > targetScale.x)
		{
			transform.localScale = targetScale;
		}
	}
	
		void despawnShield()
	{
		transform.localScale -= incrementaScale* Time.deltaTime;
		if (transform.localScale.x < 0)
		{
			transform.localScale = new Vector3(0,0,0);
		}
	}
}
