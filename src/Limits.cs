/*
 * Trigger volume that puts the player's car on a respawn timer. Once racing is allowed, Update
 * caches the current IRDS car and tags it and its direct children "Player". Entering the volume or
 * staying inside it sets a 4-second timer, and leaving sets 0.1 seconds.
 */
using UnityEngine;

public class Limits : MonoBehaviour {

	private IRDSCarControllInput irdsInput;
    private bool done;
	private bool agua;
	private Transform cochePlayer;

	void Start () {	}

	void Update () {
		// Runs only until a car is cached; iterating a Transform visits its immediate children
		// only.
		if(cochePlayer == null && IRDSStatistics.GetCanRace()) {
			cochePlayer = IRDSStatistics.GetCurrentCar ().transform;
            if(IRDSStatistics.GetCurrentCar().tag != "Player"){
                foreach(Transform hijo in cochePlayer){
                    hijo.gameObject.tag = "Player";
                }
                IRDSStatistics.GetCurrentCar ().tag = "Player";
            }
		}

	}

	/// <summary>
	/// Only OnTriggerStay checks the Player tag. Enter and exit react to any collider once a car is
	/// cached.
	/// </summary>
	void OnTriggerStay (Collider other) {
        if (other.tag == "Player" && cochePlayer != null && IRDSStatistics.GetCanRace ())
        {
			IRDSStatistics.GetCurrentCar ().SetRespawnTimer (4f);
		}
	}

    void OnTriggerExit(Collider other)
    {
        if (cochePlayer != null && IRDSStatistics.GetCanRace ())
        {
			IRDSStatistics.GetCurrentCar ().SetRespawnTimer (0.1f);
		}
    }

	void OnTriggerEnter (Collider other)
	{
		if (cochePlayer != null && IRDSStatistics.GetCanRace ()) 
		{
			IRDSStatistics.GetCurrentCar ().SetRespawnTimer (4f);
		}
	}
}
