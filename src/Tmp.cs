using UnityEngine;
using System.Linq;

public class Tmp : MonoBehaviour {
	/// <summary>
	/// Sample price string used for the cleaning test.
	/// </summary>
	private string s = "0,99 €";
	
	// Use this for initialization
	void Start () 
	{
		limpiar_precio (s);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	private void limpiar_precio(string p)
	{
		string valor;
		//ponemos punto en vez de coma en caso de que tuviera coma
		p = p.Replace(",",".");
		
		//En este string guardamos los  únicos carácteres que nos interesan del string original
		string allowedChars = "01234567890.";
		// Keeps only digits and points; every other character is dropped.
		valor = new string(p.Where(c => allowedChars.Contains(c)).ToArray());

	}

}
