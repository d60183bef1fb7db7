/*
 * Places a chase camera behind a target at a fixed yaw, pulling it farther and higher as the car
 * speeds up. Start applies per-track settings chosen by GameManager.circuito and finds the rain
 * particles when rain is on. Update turns the speed of MainObj's CarControl into distance and
 * height. LateUpdate then places the camera, damps its height, aims it at the target and scales
 * the rain particles with distance.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollow : MonoBehaviour {
	#region Fields

	RaceManager raceMan;
	
	public Transform target;
	
	public float distance = 16;
	public float height = 19;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f; 

	
	public float minDistance;
	public float minHeight;
	
	public float maxDistance;
	public float maxHeight;
	
	public float rotacion = 270f;
	
	public GameObject MainObj;
	
	
	
	//Materiales
	
	private Material material;
	#endregion

	private GameObject particlesBounces;
	
	void Start () {
	
		// Find returns null when nothing lives at this path, so Start then throws before the track
		// settings below are applied.
		raceMan = GameObject.Find("Logica_Juego/RaceManager").GetComponent<RaceManager>();

		material = raceMan.carreteraSeca;

		if((GameManager.lluvia == 1) || (GameManager.debug_lluviaForzada == 1))
		{
			particlesBounces = GameObject.Find("Logica_Circuito/CFX2_Rain");
		}

	
		// All cases share distance, height, maximums and damping; they differ in
		// minDistance/minHeight (5/9 for tracks 4, 8, 9 and 10, else 7/7) and rotacion (502 for 4
		// and 8, 246 for 5 and unmatched values, else 488).
		switch(GameManager.circuito)
		{
			case 1:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			// Quaternion.Euler accepts angles past 360, so 488 gives the same yaw as 128 degrees.
			rotacion = 488;
			break;


			case 2:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;
			
			
			case 3:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;
			
			
			case 4:
			distance = 7f;
			height = 4f;
			minDistance = 5f;
			minHeight = 9f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 502;
			break;
			
			
			case 5:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 246;
			break;
			
			case 6:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;
			
			
			case 7:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;
			
			
			case 8:
			distance = 7f;
			height = 4f;
			minDistance = 5f;
			minHeight = 9f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 502;
			break;
			
			
			case 9:
			distance = 7f;
			height = 4f;
			minDistance = 5f;
			minHeight = 9f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;
			
			
			case 10:
			distance = 7f;
			height = 4f;
			minDistance = 5f;
			minHeight = 9f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 488;
			break;

			default:
			distance = 7f;
			height = 4f;
			minDistance = 7f;
			minHeight = 7f;
			
			maxDistance = 28f;
			maxHeight = 30f;
			
			heightDamping = 1.0f;
			rotationDamping = 1f; 
			
			rotacion = 246;
			break;
		}
	}
	
	void Update () {

		// Lerp clamps its factor to 0..1: speed 0 gives the minimums and 30 or more the maximums.
		// At speed 15 with the default case's values, distance is lerp(7, 28, 0.5) = 17.5 and
		// height is 18.5. This overwrites the distance and height set in Start every frame.
		distance = Mathf.Lerp (minDistance, maxDistance, (MainObj.GetComponent<CarControl>().velocidad/30));
		height = Mathf.Lerp (minHeight, maxHeight, (MainObj.GetComponent<CarControl>().velocidad/30));

		
		// Set in Update, before LateUpdate moves the camera, so it holds the position reached in
		// the previous frame.
		CamaraWOw.campos = transform.position;

	}
	
	
	void LateUpdate () {
		
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, rotacion, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The offset uses the fixed yaw rotacion, not the target's heading, so the camera stays on
		// one world side of the car as it turns.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
		
		
		
		//SOLO PARA LLUVIA
		if((GameManager.lluvia == 1) || (GameManager.debug_lluviaForzada == 1))
		{
			// Size grows linearly with distance: 0.25 at 7 and 0.25 + 21 × 0.0625 = 1.5625 at 28.
			particlesBounces.GetComponent<ParticleSystem>().startSize =  0.25f + ((distance - 7f) * 0.0625f);
		}
		
		
		
	}
}
