using UnityEngine;

public class iceBlock_Faces : MonoBehaviour {

	public GameObject bloqueHielo;
	public Mesh meshNormal;
	public Mesh mesh2Sided;
	
	string cocheJugador;

	// Use this for initialization
	void Start () 
	{
		Debug.Log("PARENT NAME: " + transform.parent.name);

		// Ya no es un nombre estatico del coche del jugador, es el cocho jugador escogido en el menu.
		cocheJugador = IRDSStatistics.GetCurrentCar().GetCarName() + "(Clone)";
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Camera mode 1 on the player's own car swaps in the two-sided mesh, so the faces still
		// render from inside the block.
		if (GameManager.camaraGuardada == 1 && transform.parent.name == cocheJugador)
		{
			bloqueHielo.GetComponent<MeshFilter>().mesh = mesh2Sided;
		} else 
		{
			bloqueHielo.GetComponent<MeshFilter>().mesh = meshNormal;
		}

	}
}
