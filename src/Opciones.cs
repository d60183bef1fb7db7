/*
 * Drives the options menu. Start fills the labels with localized strings from IdiomaManager.Idioma
 * and shows or hides two icons from StartGame flags. BotonConfiguracion maps each button's action
 * string to a sub-panel, an outside link, a mail composer, an alert or a setting toggle. Graphics
 * quality is staged in Configuracion.qualityAux while the menu is open and is applied and saved
 * only by CerrarVentana, which then returns to canvasEntrada. Sub-panels are opened by disabling
 * this object's Canvas rather than deactivating it, so a panel such as Promocode can show the menu
 * again by re-enabling that Canvas.
 */
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opciones.
/// </summary>
public class Opciones : MonoBehaviour 
{		
	
	/// <summary>
	/// Manager de Twitter y Fb
	/// </summary>
	private TwitterSharing Txpost = new TwitterSharing();
	/// <summary>
	/// Canvas Entrada.
	/// </summary>
	public GameObject canvasEntrada = null;
	/// <summary>
	/// Texts Fields.
	/// </summary>
	public UnityEngine.UI.Text textTienda = null;
	public UnityEngine.UI.Text textPatrocinios = null;	
	public UnityEngine.UI.Text textRecomienda = null;
	public UnityEngine.UI.Text textValorar = null;
	public UnityEngine.UI.Text textMasJuegos = null;
	public UnityEngine.UI.Text textSoporte = null;
	public UnityEngine.UI.Text textRecords = null;
	public UnityEngine.UI.Text textCreditos = null;
	public UnityEngine.UI.Text textMasOpciones = null;
	public UnityEngine.UI.Text textAtras = null;
	public UnityEngine.UI.Text textReset = null;
	/// <summary>
	/// textGraficos also shows the name of the staged quality. Start writes it and every CALIDAD
	/// press rewrites it.
	/// </summary>
	public UnityEngine.UI.Text textGraficos = null;
	public UnityEngine.UI.Text textMusica = null;
	public UnityEngine.UI.Text textSonido = null;		
	/// <summary>
	/// The tienda_ monedas.
	/// </summary>
	public GameObject Tienda_Monedas = null;
	/// <summary>
	/// The tienda_ patrocinios.
	/// </summary>
	public GameObject Tienda_Patrocinios = null;
	/// <summary>
	/// El panel de creditos.
	/// </summary>
	public GameObject Creditos = null;
	/// <summary>
	/// El panel de promocode.
	/// </summary>
	public GameObject Promo = null;
	
	/// <summary>
	/// Made visible in Start only when StartGame.A_pasado_revision_def_TRUE is set.
	/// </summary>
	public GameObject Mercha_icon = null;
	/// <summary>
	/// Made visible in Start only when StartGame.A_pasado_revision_def_FALSE is set.
	/// </summary>
	public GameObject Promo_icon = null;

	/// <summary>
	/// MASOPCIONES sets this Animator's "next" bool to true and ATRAS sets it back to false. The
	/// animation controller decides what each value shows.
	/// </summary>
	public Animator containerOpciones = null;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{				
		// Transform.Find with a plain name looks only at direct children, so the title needs a
		// child named exactly TextTitulo.
		transform.Find("TextTitulo").GetComponent<Text>().text = IdiomaManager.Idioma["Configuracion"];
		
		// Apart from textGraficos, these labels are written only here, so they keep the language
		// that was active when Start ran.
		textTienda.text = IdiomaManager.Idioma["Tienda"];
		textPatrocinios.text = IdiomaManager.Idioma["Patrocinios"];
		textRecomienda.text = IdiomaManager.Idioma["Recomienda"];
		textValorar.text = IdiomaManager.Idioma["Valorar"];
		textMasJuegos.text = IdiomaManager.Idioma["MasJuegos"];
		textSoporte.text = IdiomaManager.Idioma["Soporte"];
		textRecords.text = IdiomaManager.Idioma["Records"];
		textCreditos.text = IdiomaManager.Idioma["Creditos"];
		textMasOpciones.text = IdiomaManager.Idioma["Mas_Opciones"];
		textAtras.text = IdiomaManager.Idioma["Atras"];
		
		// Builds the label as the localized word plus ": " plus the quality name. For example,
		// qualityAux 4 gives "...: Auto".
		textGraficos.text = IdiomaManager.Idioma["Graficos"] + ": " + NombreCalidad();
		textReset.text = IdiomaManager.Idioma["Reset"];
		textMusica.text = IdiomaManager.Idioma["Musica"];
		textSonido.text = IdiomaManager.Idioma["Sonido"];				
		
		// Each icon follows its own flag, so both icons, one of them or neither can be visible.
		if(StartGame.A_pasado_revision_def_FALSE)
		{
			Promo_icon.SetActive(true);		
		}
		else
		{
			Promo_icon.SetActive(false);
		}
		
		if(StartGame.A_pasado_revision_def_TRUE)
		{
			Mercha_icon.SetActive(true);		
		}
		else
		{
			Mercha_icon.SetActive(false);
		}
	}
	
	/// <summary>
	/// Cerrars the ventana.
	/// </summary>
	public void CerrarVentana()
	{				
		// Values 0 to 3 are fixed quality levels and 4 means automatic. A fixed choice is applied,
		// saved under Calidad_Grafica, and automatic mode is switched off in the prefs, in
		// Configuracion.tipoCalidad and in CalidadSegunFPS.
		if(Configuracion.qualityAux < 4)
		{
			// The staged value is copied into quality before SetShaders runs, so the shaders use
			// the new level.
			Configuracion.quality = Configuracion.qualityAux;
			Configuracion.ConfiguracionScript.SetShaders();
			GetSetPlayerPrefs.SetGenericPlayerPref("Calidad_Grafica",Configuracion.quality);			
			
			//Sacamos el modo automatico para que nunca nos cambie la calidad
			GetSetPlayerPrefs.SetGenericPlayerPref("CalidadAuto",0);
			Configuracion.tipoCalidad = 0;
			CalidadSegunFPS.activarCalidadAutomatica = false;
			// The second argument true lets Unity also apply the costly quality changes now.
			QualitySettings.SetQualityLevel(Configuracion.quality, true);
		}
		else
		{
			//Activamos el modo automatico de la calidad.
			GetSetPlayerPrefs.SetGenericPlayerPref("Calidad_Grafica",Configuracion.quality);			
			// In automatic mode, Calidad_Grafica is rewritten with the unchanged
			// Configuracion.quality, so only the mode flags change.
			GetSetPlayerPrefs.SetGenericPlayerPref("CalidadAuto",1);
			Configuracion.tipoCalidad = 1;
			
			CalidadSegunFPS.activarCalidadAutomatica = true;
			// Along with enabling automatic quality, the grabandoFPS flag is cleared.
			CalidadSegunFPS.grabandoFPS = false;
		}
		
		AudioManager.AudioM.PlayAudio( "Back", 1.0f, 1.0f);
		
		// Closing reactivates canvasEntrada and deactivates this whole GameObject. Sub-panels
		// differ: they only hide this Canvas.
		canvasEntrada.SetActive(true);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Botons the configuracion.
	/// </summary>
	/// <param name='buttonAction'>
	/// Button action.
	/// </param>
	public void BotonConfiguracion(string buttonAction)
	{
		// The click sound plays for every call, including action strings that match no case.
		AudioManager.AudioM.PlayAudio( "Click", 1.0f, 1.0f);
		
		// The action strings are compared exactly and are case-sensitive, so each button's string
		// must match one of these labels.
		switch (buttonAction)
		{
			case "TIENDA":
			// Only the Canvas is hidden, so this object stays active and the opened panel can show
			// the menu again by re-enabling the Canvas.
			gameObject.GetComponent<Canvas>().enabled = false;
			Tienda_Monedas.SetActive(true);
			break;	
		case "PATROCINIO":
			gameObject.GetComponent<Canvas>().enabled = false;
			Tienda_Patrocinios.SetActive(true);	
			break;
		
		case "MERCHANDISING":
			Debug.Log("MERCHANDISING");			
			// Compares the name of the system-language enum with "Spanish" to pick which of two
			// shop links to open.
			string systemLanguage = Application.systemLanguage.ToString();
			if(systemLanguage == "Spanish") 
			{
				Application.OpenURL("http://www.latostadora.com/minidrivers");
			}
			else
			{
				Application.OpenURL("http://www.tostadora.co.uk/minidrivers");
			}
			
			break;
		
		case "RECOMIENDA":
			Debug.Log("RECOMIENDA");
			SendEmail();			
			break;	
		
		case "FACEBOOK":
			Debug.Log("FACEBOOK");
			FB();			
			break;	
		
		case "TWITTER":
			Debug.Log("TWITTER");
			Tw();			
			break;	
		
		case "VALORAR":
			Debug.Log("VALORAR");
			Ratear();			
			break;	
			
		case "MASJUEGOS":
			Debug.Log("MASJUEGOS");			
			Application.OpenURL("http://www.welrilorgames.com");
			break;	
			
		case "SOPORTE":
			Debug.Log("SOPORTE");
			SendEmailSupport();
			break;	
		
		case "RECORDS":
			Debug.Log("RECORDS");
			GameCenter.GameCenterScript.Ver_leaderBoard();
			break;	
		
		case "CREDITOS":
			gameObject.GetComponent<Canvas>().enabled = false;
			Creditos.SetActive(true);	
			break;	
		
		case "PROMOCODE":
			gameObject.GetComponent<Canvas>().enabled = false;
			Promo.SetActive(true);	
			break;	
		
		case "MASOPCIONES":
			// This only sets an Animator parameter and does not touch any of the panels directly.
			containerOpciones.SetBool("next", true);
			break;	
		
		case "ATRAS":
			containerOpciones.SetBool("next", false);
			break;				
		
		case "CALIDAD":
			// Cycles the staged value through 0 to 4 and wraps around. For example, 3 becomes 4
			// (Auto), and 4 becomes 5 and is reset to 0. Nothing is applied until CerrarVentana.
			Configuracion.qualityAux++;
            if (Configuracion.qualityAux >= 5)
            {            	
				Configuracion.qualityAux = 0;	
            }
			textGraficos.text = IdiomaManager.Idioma["Graficos"] + ": " + NombreCalidad();
				
			break;	
		
		case "MUSICA":
			// The music state is saved as the string "ON" or "OFF". Any other value, including a
			// missing key, is treated as on, so the first press turns music off.
			string MusicStatus = PlayerPrefs.GetString("Music");		     
		    
			if (MusicStatus == "OFF")
		    {		     
		     	GameManager.Musica_Status = true;
				// The off branch pauses rather than stops the music, so turning it back on calls
				// both PlayMusic and ResumeMusic.
				AudioManager.AudioM.PlayMusic("Menu", 1.0f,1.0f);
				AudioManager.AudioM.ResumeMusic();
				GetSetPlayerPrefs.SetGenericPlayerPrefString("Music", "ON");
		    }
		    else
		    {
		    	GameManager.Musica_Status = false;
				AudioManager.AudioM.PauseMusic();
				GetSetPlayerPrefs.SetGenericPlayerPrefString("Music", "OFF");
		    }
		    
			break;	
		
		case "SONIDO":			
			// The sound toggle follows the same ON/OFF rule as music, but it only changes the flag
			// and the saved pref and makes no audio call here.
			string SoundStatus = PlayerPrefs.GetString("Sound");		     
		    
			if (SoundStatus == "OFF")
		    {		     
		     	GameManager.Sonido_Status = true;
				GetSetPlayerPrefs.SetGenericPlayerPrefString("Sound", "ON");
		    }
		    else
		    {
		    	GameManager.Sonido_Status = false;
				GetSetPlayerPrefs.SetGenericPlayerPrefString("Sound", "OFF");
		    }
			
			break;		
			
		case "RESET":			
			// The reset itself is not done in this method. The Canvas is hidden and
			// AlertEventos.Alerta is given the identifier ResetValues together with its two button
			// labels.
			GetComponent<Canvas>().enabled = false;
			AlertEventos.Alerta("Restaurar", IdiomaManager.Idioma["RestaurarValores"],false, "Aceptar", "Cancelar", "ResetValues");
			
			break;	
		}
	}
	
	/// <summary>
	/// Ratear this instance.
	/// </summary>
	private void Ratear()
	{
		// The review-request state is reset first and then the prompt is requested at once, with
		// localized title and text.
		EtceteraAndroid.resetAskForReview();
		EtceteraAndroid.askForReviewNow(IdiomaManager.Idioma["Review_titulo"],IdiomaManager.Idioma["Review_Desc"], false);
	}
	
	/// <summary>
	/// SendEmails the support.
	/// </summary>
	private void SendEmailSupport()
	{
		// The support body is a localized intro, then blank lines left for the user's text, then a
		// block of version and device information.
		var body = IdiomaManager.Idioma["Suppor_desc"]+"\n";        
        body += "\n";        
        body += "\n";        
        body += "\n";        
        body += "\n";
        body += "\n";
        body += "*-------------DEVICE INFO:----------------- \n";    	
		body += "Game Version: "+StartGame.VERSION + "\n";    	
    	body += "Device Type: "+SystemInfo.deviceType + "\n";
    	body += "Model Name: "+SystemInfo.deviceModel + "\n";
		body += "OS: "+SystemInfo.operatingSystem + "\n";    
		
		Debug.Log("Support ____________________________________:\n" + body);
		EtceteraAndroid.showEmailComposer("support@welrilorgames.com", "Support MiniDrivers",
		body, true);
	}
	
	/// <summary>
	/// SendEmails the s.
	/// </summary>
	private void SendEmail()
	{		
		// The localized share text is used as a format string with a single space filling its
		// placeholder.
		var body = string.Format(IdiomaManager.Idioma["Text_Share"], " ");
		string path = Resources.Load("Logo").ToString();
		// The recipient is left empty so the user picks it. The body is HTML made of the share
		// text, an img tag whose source is the string from the Logo resource, and a store link.
		EtceteraAndroid.showEmailComposer(string.Empty, "MiniDrivers", body+ "<img src=\"" + path + "\"></img>"+"<br><br><a href=\"https://play.google.com/store/apps/details?id=com.minidrivers.formula1.com\">https://play.google.com/store/apps/details?id=com.minidrivers.formula1.com</a>",true);
	}
	
	/// <summary>
	/// FBs this instance.
	/// </summary>
	private void FB()
	{	
		// The Facebook alert offers two localized choices and carries the identifier FaceBook. The
		// Canvas is hidden after the alert is requested.
		AlertEventos.Alerta("FACEBOOK", IdiomaManager.Idioma["Ayudanos_Desc"],true, "Postear", "Hazte_fan", "FaceBook");			
		GetComponent<Canvas>().enabled = false;
	}
	
	/// <summary>
	/// Tws this instance.
	/// </summary>
	private void Tw()
	{		
		// The Twitter alert works like FB but uses its own button labels and the identifier
		// Twitter.
		AlertEventos.Alerta("TWITTER", IdiomaManager.Idioma["Ayudanos_Desc"],true, "Twittear", "Siguenos", "Twitter");
		GetComponent<Canvas>().enabled = false;
	}
	
	/// <summary>
	/// Nombres the calidad.
	/// </summary>
	/// <returns>
	/// The calidad.
	/// </returns>
	private string NombreCalidad()
	{
		string nombre_calidad = string.Empty;
		
		// A qualityAux outside 0 to 4 matches no case and yields an empty name.
		switch (Configuracion.qualityAux)
		{
			// Case 0 baja
			case 0:			
				nombre_calidad = IdiomaManager.Idioma["Baja"];				
				break;
			case 1:			
				nombre_calidad = IdiomaManager.Idioma["Normal"];				
				break;
			case 2:			
				nombre_calidad = IdiomaManager.Idioma["Alta"];				
				break;
			case 3:			
				nombre_calidad = IdiomaManager.Idioma["Ultra"];				
				break;
			case 4:			
				// The automatic mode's name is the literal "Auto" and is not looked up in the
				// language table.
				nombre_calidad = "Auto";				
				break;
		}
		
		return nombre_calidad;
	}
}
