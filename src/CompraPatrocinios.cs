/*
 * Runs the sponsorship shop window in the same way as the coin shop. It labels the Mini,
 * Favourite, Free and Infinite packs, refreshes them every half second of unscaled time, and sends
 * purchases to InAppManager or the free pack to AdsManager. Update applies per-scene camera and
 * canvas changes once through ActiveParameters, and CerrarVentana reverses them. It also offers a
 * restore-purchases action, and in the debug demo mode it closes the working panel as soon as a
 * purchase is made.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompraPatrocinios : MonoBehaviour
{
    /// <summary>
    /// Amount labels exist for Mini, Favourite and Free only; the Infinite pack has a price label
    /// but no amount.
    /// </summary>
    public Text cantidadMiniPackPatrocinios;
    public Text cantidadFavouritePackPatrocinios;
    public Text cantidadFreePackPatrocinios;
    public Text precioMiniPackPatrocinios;
    public Text precioFavouritePackPatrocinios;
    public Text precioInfinitePackPatrocinios;

    public GameObject favouritePercent;

    /// <summary>
    /// The shop content hidden while a purchase or video is pending.
    /// </summary>
    public GameObject yo;
    public GameObject working;

    public Canvas configuracion;
    public Canvas barraSuperior;
    public GameObject barraSuperiorObject;
    public Canvas canvasCoches;
    public GameObject canvasFinalTorneo;
    public GameObject flag; 
    
    /// <summary>
    /// Set by ActiveParameters and cleared by ResetParameters; while false, Update reapplies the
    /// per-scene setup on every frame.
    /// </summary>
    bool activeScript;
    /// <summary>
    /// Seconds since the last refresh; ActualizarDatosPatrocinio sets it back to zero.
    /// </summary>
    float counter;
    bool finTrabajoFlag;
    
    void Start()
    {
        activeScript = false;
        working.SetActive(false);
        ActualizarDatosPatrocinio();
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the refresh running when Time.timeScale is zero.
        counter += Time.unscaledDeltaTime;
        if (counter >= 0.5f)
        {
            ActualizarDatosPatrocinio();
        }
        // Only three branches set activeScript, so in Entrada the log line is written on every
        // frame while the window is open.
        if (!activeScript)
        {
            if (Application.loadedLevelName == "MainMenu_Campeonatos")
            {
                LoadCampeonatos.LoadCampeonatosScript.StopCamera();
                ActiveParameters();
            }
            else if (Application.loadedLevelName == "MainMenu_Torneos")
            {
                LoadParameters.LoadParametersScript.StopCamera();
                ActiveParameters();
            }
            else if (Application.loadedLevelName == "SeleccionCoches")
            {
                Camera.main.GetComponent<DragCamera>().CompraActivada();
                canvasCoches.enabled = false;
                ActiveParameters();
            }
            else if (Application.loadedLevelName == "Entrada")
            {
                Debug.Log("Estrada");
            }
            else
            {
                canvasFinalTorneo.SetActive(false);
                barraSuperiorObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Deactivating the GameObject first stops later Update calls, so the per-scene setup is not
    /// reapplied while this method undoes it.
    /// </summary>
    public void CerrarVentana()
    {
        AudioManager.AudioM.PlayAudio("Back", 1, 1);
        gameObject.SetActive(false);
        if (Application.loadedLevelName == "Entrada")
        {
            configuracion.enabled = true;
        }
        else if (Application.loadedLevelName == "MainMenu_Campeonatos")
        {
            LoadCampeonatos.LoadCampeonatosScript.ReleaseCamera();
            ResetParameters();
        }
        else if (Application.loadedLevelName == "MainMenu_Torneos")
        {
            LoadParameters.LoadParametersScript.ReleaseCamera();
            ResetParameters();
        }
        else if (Application.loadedLevelName == "SeleccionCoches")
        {
            Camera.main.GetComponent<DragCamera>().CompraDesactivada();
            canvasCoches.enabled = true;
            ResetParameters();
        }
        else
        {
            canvasFinalTorneo.SetActive(true);
            barraSuperiorObject.SetActive(true);
        }
    }
    
    void ActiveParameters()
    {
        activeScript = true;
        flag.SetActive(true);
        barraSuperior.enabled = false;
    }
    
    void ResetParameters()
    {
        flag.SetActive(false);
        activeScript = false;
        barraSuperior.enabled = true;
    }
    
    /// <summary>
    /// tipoPack selects MINI, FAVOURITE, INFINITE or FREE; any other value matches no case and only
    /// opens the working panel.
    /// </summary>
    public void CompraPack(string tipoPack)
    {
        bool isAlert = false;
        AudioManager.AudioM.PlayAudio("Click", 1, 1);
        switch (tipoPack)
        {
            case "MINI":
                {
                    // With GameManager.debug_appleDemo set, the balance is changed directly;
                    // otherwise the product id goes to InAppManager.Comprar.
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.patrocinios = GameManager.patrocinios + InAppManager._cantidadMiniPackPatrocinios;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdsponsorpack1");
                    }
                    Debug.Log("Compro Patrocinio MINI");
                    break;
                }
            case "FAVOURITE":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.patrocinios = GameManager.patrocinios + InAppManager._cantidadFavouritePackPatrocinios;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdsponsorpack2");
                    }
                    Debug.Log("Compro Patrocinio FAVOURITE");
                    break;
                }
            case "INFINITE":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        // In the debug demo this pack overwrites the balance with a fixed value
                        // instead of adding to it.
                        GameManager.patrocinios = 10000000;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdlifemember");
                    }
                    Debug.Log("Compro Patrocinio INFINITE");
                    break;
                }
            case "FREE":
                {
                    // Cleared before the video starts so that WorkingOff checks only this video.
                    AdsManager.hemosVistoVideo = false;
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.patrocinios = GameManager.patrocinios + InAppManager._cantidadFreePackPatrocinios;
                    }
                    else
                    {
                        if (AdsManager.Hay_videos())
                        {
                            AdsManager.AdsManagerScript.PlayAVideo("Free_pack_patrocinios");
                        }
                        else
                        {
                            AlertEventos.Alerta("No_Hay_Videos_DIsponibles", IdiomaManager.Idioma["No_Hay_Videos_DIsponibles_Desc"], false, string.Empty, "Aceptar", "No_permitido");
                            // The alert has already informed the player, so the working panel and
                            // its timeout are skipped.
                            isAlert = true;
                        }
                    }
                    Debug.Log("Veo VIDEO");
                    break;
                }
        }
        if (!isAlert)
        {
            Trabajando(tipoPack);
        }
        // In the debug demo nothing is pending, so the panel opened by Trabajando closes at once;
        // for FREE, the WorkingOff coroutine keeps running and calls Fin_trabajo again after ten
        // seconds.
        if (GameManager.debug_appleDemo)
        {
            Fin_trabajo();
        }
    }

    /// <summary>
    /// Starts a store restore and closes the window at once; the working panel is not shown and no
    /// result is awaited here.
    /// </summary>
    public void RestorePurchase()
    {
        AudioManager.AudioM.PlayAudio("Click", 1, 1);
        InAppManager.InAppManagerScript.Restore_purchases();
        CerrarVentana();
    }

    /// <summary>
    /// Hides the shop content and shows the working panel; only FREE starts the ten-second
    /// WorkingOff timeout.
    /// </summary>
    void Trabajando(string tipoPack)
    {
        yo.SetActive(false);
        working.SetActive(true);
        if (tipoPack == "FREE")
        {
            working.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["BuscandoVideo"];
            finTrabajoFlag = false;
            // Started by name, so this string must match the coroutine's method name.
            StartCoroutine("WorkingOff");
        }
        else
        {
            working.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["Cargando"];
        }
    }
    /// <summary>
    /// Reverses Trabajando.
    /// </summary>
    public void Fin_trabajo()
    {
        yo.SetActive(true);
        working.SetActive(false);
    }
    
    
    /// <summary>
    /// Resets counter and rewrites every label, including the title and the restore button text,
    /// from the current InAppManager and IdiomaManager values.
    /// </summary>
    public void ActualizarDatosPatrocinio()
    {
        counter = 0;
        if (StartGame.A_pasado_revision_def_FALSE)
        {
            transform.Find("BackgroundBlack/FREE_Pack").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BackgroundBlack/FREE_Pack").gameObject.SetActive(false);
        }
        transform.Find("BackgroundBlack/TextTitulo").GetComponent<Text>().text = IdiomaManager.Idioma["Patrocinios"];
        transform.Find("BackgroundBlack/Button/PurchaseText").GetComponent<Text>().text = IdiomaManager.Idioma["Restaurar_compra"];
        
        // Amounts are prefixed with a brace and a space instead of the coin shop's dollar sign; n0
        // adds group separators.
        cantidadMiniPackPatrocinios.text = "{ " + string.Format("{0:n0}", InAppManager._cantidadMiniPackPatrocinios);
        cantidadFavouritePackPatrocinios.text = "{ " + string.Format("{0:n0}", InAppManager._cantidadFavouritePackPatrocinios);
        cantidadFreePackPatrocinios.text = "{ " + string.Format("{0:n0}", InAppManager._cantidadFreePackPatrocinios);

        // A store price is shown only when products are loaded and the price is above zero;
        // otherwise the label reads BUY.
        precioMiniPackPatrocinios.text = (InAppManager.Products_cargados && InAppManager.mdsponsorpack1 > 0) ? "$ " + InAppManager.mdsponsorpack1 : "BUY";
        precioFavouritePackPatrocinios.text = (InAppManager.Products_cargados &&InAppManager.mdsponsorpack2 > 0) ? "$ " + InAppManager.mdsponsorpack2 : "BUY";
        precioInfinitePackPatrocinios.text = (InAppManager.Products_cargados &&InAppManager.mdlifemember > 0) ? "$ " + InAppManager.mdlifemember : "BUY";

        // Only the Favourite pack has a badge, compared per unit of price against Mini and shown
        // only when the result is above zero.
        if (Porcentaje(InAppManager._cantidadMiniPackPatrocinios, InAppManager.mdsponsorpack1, InAppManager._cantidadFavouritePackPatrocinios, InAppManager.mdsponsorpack2) > 0)
        {
            favouritePercent.SetActive(true);
            favouritePercent.transform.Find("Text").GetComponent<Text>().text = "-" + Porcentaje(InAppManager._cantidadMiniPackPatrocinios, InAppManager.mdsponsorpack1, InAppManager._cantidadFavouritePackPatrocinios, InAppManager.mdsponsorpack2) + "%";
        }
        else
        {
            favouritePercent.SetActive(false);
        }
    }
    
     /// <summary>
     /// After ten seconds of scaled time, shows the no-videos alert if no video was registered as
     /// watched, then closes the working panel.
     /// </summary>
     IEnumerator WorkingOff()
    {
        yield return new WaitForSeconds(10);
        if (!AdsManager.hemosVistoVideo)
        {
            AlertEventos.Alerta("No_Hay_Videos_DIsponibles", IdiomaManager.Idioma["No_Hay_Videos_DIsponibles_Desc"], false, string.Empty, "Aceptar", "No_permitido");
        }
        Fin_trabajo();
    }
    
    /// <summary>
    /// Whole-percent saving per sponsorship of pack 2 against pack 1. Example: 5 at a price of 1
    /// and 30 at a price of 4 give 5 and 7.5 per unit; 100 - 100*5/7.5 = 33.33, which rounds to 33.
    /// </summary>
    int Porcentaje(int cantidad1, float precio1, int cantidad2, float precio2)
    {
        return Mathf.RoundToInt(100 - (100 * (cantidad1 / precio1) / (cantidad2 / precio2)));
    }
}
