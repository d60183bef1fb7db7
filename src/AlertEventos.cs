using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's alert window. This script sits on an active object of the scene; the window is its
/// child "Panel" (inactive until an alert is shown), which holds:
///   Panel/Titulo (Text), Panel/Texto (Text),
///   Panel/BotonSi and Panel/BotonNo (buttons, each with a child "Text" for its label),
///   Panel/BotonCerrar (button).
/// The buttons call BotonSi, BotonNo and BotonCerrar, which close the window and then act on the
/// alert's evento, so an action that shows another alert leaves that one on screen.
/// </summary>
public class AlertEventos : MonoBehaviour
{
	public static AlertEventos AlertEventosScript;
	
	public string evento = string.Empty;
	
	// The store page, as Opciones.SendEmail links it.
	static string URL_Tienda = "https://play.google.com/store/apps/details?id=com.minidrivers.formula1.com";
	
	void Awake()
	{
		AlertEventosScript = this;
	}
	
	/// <summary>
	/// Title and button labels are language keys where the language has them; the text is shown as
	/// given. An empty botonSi hides the "yes" button; alertaSi shows the close button.
	/// </summary>
	public static void Alerta(string titulo, string texto, bool alertaSi, string botonSi, string botonNo, string evento)
	{
		Transform panel = AlertEventosScript.transform.Find("Panel");
		
		AlertEventosScript.evento = evento;
		panel.Find("Titulo").GetComponent<Text>().text = Traduce(titulo);
		panel.Find("Texto").GetComponent<Text>().text = texto;
		panel.Find("BotonSi").gameObject.SetActive(botonSi != string.Empty);
		panel.Find("BotonSi/Text").GetComponent<Text>().text = Traduce(botonSi);
		panel.Find("BotonNo/Text").GetComponent<Text>().text = Traduce(botonNo);
		panel.Find("BotonCerrar").gameObject.SetActive(alertaSi);
		panel.gameObject.SetActive(true);
	}
	
	static string Traduce(string clave)
	{
		return IdiomaManager.Idioma.ContainsKey(clave) ? IdiomaManager.Idioma[clave] : clave;
	}
	
	public void BotonSi()
	{
		Cerrar();
		
		switch (evento)
		{
		case "ResetValues":
			GetSetPlayerPrefs.ResetSettings();
			break;
		case "VersionNueva":
			Application.OpenURL(URL_Tienda);
			break;
		case "FaceBook":
		case "Twitter":
			Compartir();
			break;
		case "VerVideoPatrocinador":
			LoadParameters.LoadParametersScript.ViewVideo(1);
			break;
		case "NoHayPatrocinios":
		case "NoHayPatrociniosReintentos":
			InAppManager.InAppManagerScript.CanvasPatrocinios.SetActive(true);
			break;
		case "Abandonar":
			GameManager.numeroDeCursasSinAcabar++;
			GetSetPlayerPrefs.SetCarrerasSinAcabar(GameManager.numeroDeCursasSinAcabar);
			RaceManager.RaceManagerScript.ExitTutorial();
			break;
		case "ExitTutorial":
			RaceManager.RaceManagerScript.ExitTutorial();
			break;
		}
	}
	
	public void BotonNo()
	{
		Cerrar();
		
		switch (evento)
		{
		case "VersionNueva":
			StartGame.New_version = false;
			break;
		case "FaceBook":
		case "Twitter":
			Compartir();
			break;
		case "VerVideoPatrocinador":
		case "NoHayPatrocinios":
			LoadParameters.LoadParametersScript.ViewVideo(2);
			break;
		case "IrTiendaPatrocinios":
			InAppManager.InAppManagerScript.CanvasPatrocinios.SetActive(true);
			break;
		}
	}
	
	public void BotonCerrar()
	{
		Cerrar();
		
		// The tournament screen was frozen before this alert and no shop will release it.
		if (evento == "IrTiendaPatrocinios")
		{
			LoadParameters.LoadParametersScript.ReleaseCamera();
		}
	}
	
	void Cerrar()
	{
		transform.Find("Panel").gameObject.SetActive(false);
		
		// The options hid their canvas to show these alerts.
		if (evento == "ResetValues" || evento == "FaceBook" || evento == "Twitter")
		{
			(FindObjectOfType(typeof(Opciones)) as Opciones).GetComponent<Canvas>().enabled = true;
		}
	}
	
	void Compartir()
	{
		string texto = Uri.EscapeDataString(string.Format(IdiomaManager.Idioma["Text_Share"], " "));
		string tienda = Uri.EscapeDataString(URL_Tienda);
		
		if (evento == "FaceBook")
		{
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + tienda + "&quote=" + texto);
		}
		else
		{
			Application.OpenURL("https://twitter.com/intent/tweet?text=" + texto + "&url=" + tienda);
		}
	}
}
