using UnityEngine;

public class sonidoON_OFF : MonoBehaviour {

	public AudioSource soundClick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Mutes the click while Sonido_Status is false.
	if (!GameManager.Sonido_Status)
		{
			soundClick.mute = true;
		}else{
			soundClick.mute = false;
		}
	}
}
