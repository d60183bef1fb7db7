using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of the menus: coins, sponsorships and stars, with the glyphs the game's font draws
/// for them ("$", "{" and "}").
/// </summary>
public class ActualizaMenuSuperior : MonoBehaviour
{
	public static ActualizaMenuSuperior ActualizaMenuSuperiorScript;

	public Text textMonedas;
	public Text textPatrocinios;
	public Text textEstrellas;

	void Awake ()
	{
		ActualizaMenuSuperiorScript = this;
	}

	void Start ()
	{
		Actualiza_Datos ();
	}

	public void Actualiza_Datos ()
	{
		textMonedas.text = "$ " + GameManager.monedas;
		textPatrocinios.text = "{ " + GameManager.patrocinios;
		textEstrellas.text = "} " + GameManager.estrellas;
	}
}
