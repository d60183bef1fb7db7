using UnityEngine;

/// <summary>
/// Only holds references to the on/off images; Start and Update are empty.
/// </summary>
public class music_sound_imgSave : MonoBehaviour {
	
	public bool soundButton;
	public GameObject SNDimgOn;
	public GameObject SNDimgOff;
	public bool musicButton;
	public GameObject MSCimgOn;
	public GameObject MSCimgOff;
	
	
	// Use this for initialization
	void Start () {
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		
	}
}
