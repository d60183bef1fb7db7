using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rewarded videos and interstitials. StartGame fills the provider lists from the server (or the
/// offline defaults); the first provider with an ad ready is used.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public static AdsManager AdsManagerScript;
	
	public static List<string> Adslist = new List<string>();
	public static List<string> VAdslist = new List<string>();
	
	public static int porcentajeAnuncios;
	public static bool hemosVistoVideo;
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		AdsManagerScript = this;
	}
	
	public static bool Hay_videos()
	{
		for (int i = 0; i < VAdslist.Count; i++)
		{
			if (AdNetworks.HasVideo(VAdslist[i]))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The reward is given only for a video watched to the end.
	/// </summary>
	public void PlayAVideo(string reason)
	{
		for (int i = 0; i < VAdslist.Count; i++)
		{
			if (AdNetworks.HasVideo(VAdslist[i]))
			{
				AdNetworks.ShowVideo(VAdslist[i], (bool visto) => {
					if (visto)
					{
						Recompensa(reason);
					}
					else if (reason == "JuegoConPatrocinios")
					{
						LoadParameters.LoadParametersScript.ReleaseCamera();
					}
				});
				return;
			}
		}
	}
	
	void Recompensa(string reason)
	{
		hemosVistoVideo = true;
		
		switch (reason)
		{
		case "Free_pack_monedas":
			GameManager.monedas += InAppManager._cantidadFreePackMonedas;
			break;
		case "Free_pack_patrocinios":
		case "JuegoConPatrocinios":
			GameManager.patrocinios += InAppManager._cantidadFreePackPatrocinios;
			break;
		case "Reintentos":
			GameManager.Reintentos = 2;
			break;
		}
		
		GetSetPlayerPrefs.SetDatosPrincipales(GameManager.estrellas, GameManager.patrocinios, GameManager.monedas);
		
		if (ActualizaMenuSuperior.ActualizaMenuSuperiorScript != null)
		{
			ActualizaMenuSuperior.ActualizaMenuSuperiorScript.Actualiza_Datos();
		}
		
		if (reason == "JuegoConPatrocinios")
		{
			GameManager.juegoConPatrocinio = true;
			LoadParameters.LoadParametersScript.SetParameters();
		}
		else if (reason == "Reintentos")
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	/// <summary>
	/// Never shown once ads were paid off.
	/// </summary>
	public void PlayAIntertitial()
	{
		if (GameManager.No_Publicidad)
		{
			return;
		}
		
		for (int i = 0; i < Adslist.Count; i++)
		{
			if (AdNetworks.HasInterstitial(Adslist[i]))
			{
				AdNetworks.ShowInterstitial(Adslist[i]);
				return;
			}
		}
	}
}
