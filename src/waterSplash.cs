using UnityEngine;

public class waterSplash : MonoBehaviour {
	
	RaceManager raceMan;
	public AudioSource splashWater;

	// Use this for initialization
	void Start () 
	{
		raceMan = GameObject.Find("Logica_Juego/RaceManager").GetComponent<RaceManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
	// The splash plays only while Sonido_Status is true, for any collider entering the trigger.
	if(GameManager.Sonido_Status)
	{
		splashWater.Play();
	}}
}
