using UnityEngine;

public class Trabajando : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Sets the child "Text" label to the localized "Cargando" string.
		transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = IdiomaManager.Idioma["Cargando"];
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
