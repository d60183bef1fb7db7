/*
 * Runs the coin shop window: it shows each pack's coin amount, store price and discount badge, and
 * sends purchases to InAppManager, or the free pack to AdsManager. Update re-reads the
 * InAppManager values every half second of unscaled time, so prices that arrive later replace the
 * BUY placeholder while the window is open. On opening, Update applies per-scene camera and canvas
 * changes through ActiveParameters, and CerrarVentana reverses them. CompraPack swaps the window
 * for the working panel through Trabajando, and Fin_trabajo swaps them back.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompraMonedas : MonoBehaviour
{
    /// <summary>
    /// Coin amount labels, one per pack, rewritten by ActualizarDatosMonedas on every refresh.
    /// </summary>
    public Text cantidadMiniPackMonedas;
    public Text cantidadFavouritePackMonedas;
    public Text cantidadLargePackMonedas;
    public Text cantidadDeluxePackMonedas;
    public Text cantidadPremiumPackMonedas;
    public Text cantidadFreePackMonedas;

    /// <summary>
    /// Price labels; each shows the store price or the word BUY.
    /// </summary>
    public Text precioMiniPackMonedas;
    public Text precioFavouritePackMonedas;
    public Text precioLargePackMonedas;
    public Text precioDeluxePackMonedas;
    public Text precioPremiumPackMonedas;

    /// <summary>
    /// Discount badges; each must have a child named Text that receives the percentage.
    /// </summary>
    public GameObject favouritePercent;
    public GameObject largePercent;
    public GameObject deluxePercent;
    public GameObject premiumPercent;

    public Canvas configuracion;
    public Canvas barraSuperior;
    public GameObject barraSuperiorObject;
    public Canvas canvasCoches;
    public GameObject canvasFinalTorneo;
    /// <summary>
    /// The shop content that Trabajando hides while a purchase or video is pending.
    /// </summary>
    public GameObject yo;
    /// <summary>
    /// Panel with a child named Text that shows the localized waiting message.
    /// </summary>
    public GameObject working;
    public GameObject flag;
    
    /// <summary>
    /// Set by ActiveParameters and cleared by ResetParameters; while false, Update reapplies the
    /// per-scene setup on every frame.
    /// </summary>
    bool activeScript;
    /// <summary>
    /// Seconds since the last refresh; ActualizarDatosMonedas sets it back to zero, which is what
    /// makes the refresh in Update repeat every half second.
    /// </summary>
    float counter;
    bool finTrabajoFlag;
    
    void Start()
    {
        activeScript = false;
        working.SetActive(false);
        ActualizarDatosMonedas();
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the refresh running even when Time.timeScale is zero.
        counter += Time.unscaledDeltaTime;
        if (counter >= 0.5f)
        {
            ActualizarDatosMonedas();
        }
        // Only the Campeonatos, Torneos and SeleccionCoches branches call ActiveParameters; in
        // Entrada and every other scene activeScript stays false, so this block runs again each
        // frame.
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
                // Tells the drag camera a purchase is active and hides the car canvas;
                // CerrarVentana calls CompraDesactivada and enables the canvas again.
                Camera.main.GetComponent<DragCamera>().CompraActivada();
                canvasCoches.enabled = false;
                ActiveParameters();
            }
            else if (Application.loadedLevelName == "Entrada")
            {
            }
            else
            {
                // In scenes not named above, the end-of-tournament panel and the top bar object
                // are hidden; CerrarVentana shows both again.
                canvasFinalTorneo.SetActive(false);
                barraSuperiorObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Deactivating this GameObject first stops later Update calls, so the per-scene setup is not
    /// reapplied while the rest of this method undoes it. In Entrada it only re-enables the
    /// configuracion canvas.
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
    
    /// <summary>
    /// Marks the setup as done, shows flag and disables the barraSuperior canvas; ResetParameters
    /// undoes exactly these three steps.
    /// </summary>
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
    /// tipoPack selects MINI, FAVOURITE, LARGE, DELUXE, PREMIUM or FREE; any other value matches no
    /// case and still opens the working panel with the loading text.
    /// </summary>
    public void CompraPack(string tipoPack)
    {
        bool isAlert = false;
        AudioManager.AudioM.PlayAudio("Click", 1, 1);
        switch (tipoPack)
        {
            case "MINI":
                {
                    // With GameManager.debug_appleDemo set, the pack amount is added to the
                    // balance directly and no store request is made; otherwise the product id goes
                    // to InAppManager.Comprar.
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadMiniPackMonedas;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdcoinpack1");
                    }
                    Debug.Log("Compro Pack MINI");
                    break;
                }
            case "LARGE":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadLargePackMonedas;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdcoinpack3");
                    }
                    Debug.Log("Compro Pack LARGE");
                    break;
                }
            case "PREMIUM":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadPremiumPackMonedas;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdcoinpack5");
                    }
                    Debug.Log("Compro Pack PREMIUM");
                    break;
                }
            case "FAVOURITE":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadFavouritePackMonedas;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdcoinpack2");
                    }
                    Debug.Log("Compro Pack FAVOURITE");
                    break;
                }
            case "DELUXE":
                {
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadDeluxePackMonedas;
                    }
                    else
                    {
                        InAppManager.InAppManagerScript.Comprar("mdcoinpack4");
                    }
                    Debug.Log("Compro Pack DELUXE");
                    break;
                }
            case "FREE":
                {
                    // Cleared before the video starts so that WorkingOff, ten seconds later, sees
                    // only whether this video was watched.
                    AdsManager.hemosVistoVideo = false;
                    if (GameManager.debug_appleDemo)
                    {
                        GameManager.monedas = GameManager.monedas + InAppManager._cantidadFreePackMonedas;
                    }
                    else
                    {
                        if (AdsManager.Hay_videos())
                        {
                            Debug.Log("Hay VIDEOs");
                            AdsManager.AdsManagerScript.PlayAVideo("Free_pack_monedas");
                        }
                        else
                        {
                            Debug.Log("No VIDEO ver alert");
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
    }
    
    /// <summary>
    /// Hides the shop content and shows the working panel. Only FREE starts the ten-second
    /// WorkingOff timeout; for paid packs the panel stays until Fin_trabajo is called.
    /// </summary>
    void Trabajando(string tipoPack)
    {

        yo.SetActive(false);
        working.SetActive(true);
        if (tipoPack == "FREE")
        {
            working.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["BuscandoVideo"];
            finTrabajoFlag = false;
            // The coroutine is started by its name as a string, so renaming WorkingOff without
            // changing this string would stop the timeout from starting.
            StartCoroutine("WorkingOff");
        }
        else
        {
            working.transform.Find("Text").GetComponent<Text>().text = IdiomaManager.Idioma["Cargando"];
        }
    }
    /// <summary>
    /// Reverses Trabajando by showing the shop content again and hiding the working panel.
    /// </summary>
    public void Fin_trabajo()
    {

        yo.SetActive(true);
        working.SetActive(false);
    }
    
    /// <summary>
    /// Resets counter, then rewrites every label from the current InAppManager values; Start and
    /// the half-second tick in Update both call it.
    /// </summary>
    public void ActualizarDatosMonedas()
    {
        counter = 0;
        // The free-pack entry is visible only while StartGame.A_pasado_revision_def_FALSE is true.
        if (StartGame.A_pasado_revision_def_FALSE)
        {
            transform.Find("BackgroundBlack/FREE_Pack").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BackgroundBlack/FREE_Pack").gameObject.SetActive(false);
        }
        transform.Find("BackgroundBlack/TextTitulo").GetComponent<Text>().text = IdiomaManager.Idioma["Monedas"];
        
        // The n0 format adds group separators and no decimals, so 25000 becomes 25,000 under an
        // English culture.
        cantidadMiniPackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadMiniPackMonedas);
        cantidadFavouritePackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadFavouritePackMonedas);
        cantidadLargePackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadLargePackMonedas);
        cantidadDeluxePackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadDeluxePackMonedas);
        cantidadPremiumPackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadPremiumPackMonedas);
        cantidadFreePackMonedas.text = "$ " + string.Format("{0:n0}", InAppManager._cantidadFreePackMonedas);

        // A store price is shown only once products are loaded and the price is above zero;
        // otherwise the label reads BUY.
        precioMiniPackMonedas.text = (InAppManager.Products_cargados && InAppManager.mdcoinpack1 > 0) ? "$ " + InAppManager.mdcoinpack1 : "BUY";
        precioFavouritePackMonedas.text = (InAppManager.Products_cargados && InAppManager.mdcoinpack2 > 0) ? "$ " + InAppManager.mdcoinpack2 : "BUY";
        precioLargePackMonedas.text = (InAppManager.Products_cargados && InAppManager.mdcoinpack3 > 0) ? "$ " + InAppManager.mdcoinpack3 : "BUY";
        precioDeluxePackMonedas.text = (InAppManager.Products_cargados && InAppManager.mdcoinpack4 > 0) ? "$ " + InAppManager.mdcoinpack4 : "BUY";
        precioPremiumPackMonedas.text = (InAppManager.Products_cargados && InAppManager.mdcoinpack5 > 0) ? "$ " + InAppManager.mdcoinpack5 : "BUY";

        // Each badge compares a pack's coins per unit of price with the Mini pack and appears only
        // when Porcentaje is above zero, that is, when the pack gives more coins per unit of
        // price.
        if (Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadFavouritePackMonedas, InAppManager.mdcoinpack2) > 0)
        {
            favouritePercent.SetActive(true);
            favouritePercent.transform.Find("Text").GetComponent<Text>().text = "-" + Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadFavouritePackMonedas, InAppManager.mdcoinpack2) + "%";
        }
        else
        {
            favouritePercent.SetActive(false);
        }

        if (Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadLargePackMonedas, InAppManager.mdcoinpack3) > 0)
        {
            largePercent.SetActive(true);
            largePercent.transform.Find("Text").GetComponent<Text>().text = "-" +  Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadLargePackMonedas, InAppManager.mdcoinpack3) + "%";
        }
        else
        {
            largePercent.SetActive(false);
        }

        if (Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadDeluxePackMonedas, InAppManager.mdcoinpack4) > 0)
        {
            deluxePercent.SetActive(true);
            deluxePercent.transform.Find("Text").GetComponent<Text>().text = "-" +  Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadDeluxePackMonedas, InAppManager.mdcoinpack4) + "%";
        }
        else
        {
            deluxePercent.SetActive(false);
        }

        if (Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadPremiumPackMonedas, InAppManager.mdcoinpack5) > 0)
        {
            premiumPercent.SetActive(true);
            premiumPercent.transform.Find("Text").GetComponent<Text>().text = "-" +  Porcentaje(InAppManager._cantidadMiniPackMonedas, InAppManager.mdcoinpack1, InAppManager._cantidadPremiumPackMonedas, InAppManager.mdcoinpack5) + "%";
        }
        else
        {
            premiumPercent.SetActive(false);
        }
    }

    /// <summary>
    /// Waits ten seconds of scaled time, unlike the unscaled refresh counter. If
    /// AdsManager.hemosVistoVideo is still false by then, it shows the no-videos alert, and in
    /// either case it closes the working panel.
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
    /// Returns how much cheaper per coin pack 2 is than pack 1, in whole percent. An int divided by
    /// a float gives a float, so nothing is truncated. Example: 1000 coins at 1 and 6000 at 5 give
    /// 1000 and 1200 coins per unit; 100 - 100*1000/1200 = 16.67, which rounds to 17.
    /// </summary>
    int Porcentaje(int cantidad1, float precio1, int cantidad2, float precio2)
    {
        return Mathf.RoundToInt(100 - (100 * (cantidad1 / precio1) / (cantidad2 / precio2)));
    }
}
