/*
 * Sends a typed code to a server and grants in-game currency when the reply is exactly "YES".
 * Check_promo hides the Acp object and starts Verificar. Verificar posts the code as the form
 * field promocode and shows the result in msg, and Reiniciar clears the message after two seconds
 * and shows Acp again. A granted code is saved through SetDatosPrincipales and closes the panel,
 * which re-enables the options Canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Promocode : MonoBehaviour 
{
	public UnityEngine.UI.Text promo = null;
	/// <summary>
	/// Hidden while a request is in flight so the same code cannot be sent twice, and shown again
	/// by Reiniciar.
	/// </summary>
	public GameObject Acp = null;
	public UnityEngine.UI.Text msg = null;
	
	public Canvas configuracion = null;
	
	// Use this for initialization
	void Start () 
	{
		msg.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void CerrarVentana()
	{		
		AudioManager.AudioM.PlayAudio( "Back", 1.0f, 1.0f);
		
		gameObject.SetActive(false);	
		configuracion.enabled = true;						
	}
	
	
	public void Check_promo()
	{
		Debug.Log("PromoCode: "+promo.text.ToUpper());
		
		// Input with no characters does nothing, so Dame_promo always gets a code of at least one
		// letter.
		if(promo.text.ToUpper() != string.Empty)
		{
			Acp.SetActive(false);
			StartCoroutine(Verificar());			
		}
	}
	
	IEnumerator Verificar()
	{
		string code = promo.text.ToUpper();
		
	     string url = "http://www.welrilorgames.com/promocode.php";
		
		WWWForm form = new WWWForm();
		form.AddField("promocode",code);
		
		WWW www = new WWW(url,form);
		yield return www;
		
		// A network error shows a retry message. Any reply other than exactly "YES", such as "yes"
		// or "YES" with a trailing newline, counts as invalid.
		if (www.error != null) /* has error */
		{			
			msg.color = UnityEngine.Color.red;
			msg.text = "Error. prueba más tarde.";			
		}
		else
		{			
			Debug.Log("Es Valido? : "+ www.text);			
			string Valido = www.text;
			
			if(Valido == "YES")
			{
				msg.color = UnityEngine.Color.blue;
				msg.text = "Aceptado.";
				
				Dame_promo(code);
			}
			else
			{
				msg.color = UnityEngine.Color.red;
				msg.text = "No Valido.";			
			}
		}
		
		StartCoroutine(Reiniciar());
	}
	
	IEnumerator Reiniciar()
	{
		yield return new WaitForSeconds(2.0f);
		
		
		msg.text = string.Empty;
		Acp.SetActive(true);
	}

	void Dame_promo(string tx)
	{
		string primero = tx.Substring(0,1);
		
		Debug.Log("Empieza por : "+ primero);
		
		if(primero == "A")
		{
			GameManager.monedas += InAppManager._cantidadMiniPackMonedas;
		}
		else if(primero == "B")
		{
			GameManager.monedas += InAppManager._cantidadLargePackMonedas;
		}
		else if(primero == "C")
		{
			GameManager.monedas += InAppManager._cantidadPremiumPackMonedas;
		}
		else if(primero == "D")
		{
			GameManager.monedas += InAppManager._cantidadFavouritePackMonedas;
		}
		else if(primero == "E")
		{
			GameManager.monedas += InAppManager._cantidadDeluxePackMonedas;
		}
		else if(primero == "F")
		{
			GameManager.monedas += InAppManager._cantidadFreePackMonedas;
		}
		else if(primero == "G")
		{
			GameManager.patrocinios += InAppManager._cantidadMiniPackPatrocinios;
		}
		else if(primero == "H")
		{
			GameManager.patrocinios += InAppManager._cantidadFavouritePackPatrocinios;
		}
		else if(primero == "I")
		{
			GameManager.patrocinios = 10000000;
		}
		else if(primero == "J")
		{
			GameManager.monedas += InAppManager._cantidadFreePackMonedas;
		}			
				
		// Stars, sponsors and coins are saved together, even when only one of them changed.
		GetSetPlayerPrefs.SetDatosPrincipales(GameManager.estrellas, GameManager.patrocinios, GameManager.monedas);
		CerrarVentana();
	}
}
