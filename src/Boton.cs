using UnityEngine;

public class Boton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Sends the root object's name to a "Seleccionado" handler on the main camera, which must
	/// exist.
	/// </summary>
	void OnMouseUp()
	{
		Camera.main.SendMessage("Seleccionado", transform.root.name);
	}
	   void OnMouseDown() {
		Camera.main.SendMessage("Estoy_EnBoton");
	}
}
