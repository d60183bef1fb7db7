/*
 * Runs the menu scene's options window, coin and sponsorship shops, promo code form, alert window
 * and ad-video rewards through the host's frame loop, and checks scene names, prefs, the static
 * game counters and which UI objects are shown. The constructor calls Limpiar before every test,
 * and Limpiar rebuilds language, audio, ads and the alert window with fixed pack amounts and a
 * balance of 10 coins and 3 sponsorships, so most expected totals are those sums. Compras builds
 * the two shops under an InAppManager, Abre opens one, and Opciones builds the whole options
 * window on top of them. Pulsa turns 0, 1 and any other number into the alert's yes, no and close
 * buttons, so a test can write a run of presses as a string of digits.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The new version alert, options, the coin and sponsorship shops and the promo code, and the
/// alerts', shops' and ads' rules they rest on.
/// </summary>
public class ShopsAndAlertsTests
{
	/// <summary>
	/// The store page that the new-version alert opens, and that the share alerts carry, escaped,
	/// inside their links.
	/// </summary>
	const string Tienda = "https://play.google.com/store/apps/details?id=com.minidrivers.formula1.com";

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from the default server
	/// state.
	/// </summary>
	public ShopsAndAlertsTests()
	{
		Limpiar(TestHost.Server);
	}

	/// <summary>A clean start; the menu scene's language, audio, ads and alert window.</summary>
	static void Limpiar(string servidor)
	{
		// The host is reset before any object is made; the promo code test calls this again with
		// its own server, or with null to mean no network.
		TestHost.Reset(servidor);
		// The scene name is set directly, without loading a scene, so the objects below are built
		// as the menu scene's own.
		Application.loadedLevelName = "Entrada";
		TestHost.Make<IdiomaManager>("IdiomaManager");
		Inicio.CrearAudio();
		TestHost.Make<AdsManager>("AdsManager");
		Inicio.CrearAlerta();
		// The pack amounts StartGame sets from the server.
		InAppManager._cantidadMiniPackMonedas = 1000;
		InAppManager._cantidadFavouritePackMonedas = 6000;
		InAppManager._cantidadLargePackMonedas = 15000;
		InAppManager._cantidadDeluxePackMonedas = 40000;
		InAppManager._cantidadPremiumPackMonedas = 100000;
		InAppManager._cantidadFreePackMonedas = 500;
		InAppManager._cantidadMiniPackPatrocinios = 5;
		InAppManager._cantidadFavouritePackPatrocinios = 15;
		InAppManager._cantidadFreePackPatrocinios = 1;
		// The base the expected totals add to: buying the mini pack, for example, should leave 10
		// + 1000 = 1010 coins.
		GameManager.monedas = 10;
		GameManager.patrocinios = 3;
	}

	/// <summary>
	/// The single alert script of the scene, which holds the pending event and the button handlers.
	/// </summary>
	static AlertEventos Alertas => AlertEventos.AlertEventosScript;

	/// <summary>
	/// Reads a Text under the alert panel by relative path, such as "Titulo" or "BotonSi/Text".
	/// </summary>
	static string Alerta(string parte) => TestHost.Obj("Alertas/Panel/" + parte).GetComponent<Text>().text;

	/// <summary>
	/// GameObject.Find returns only active objects, so this also tells whether a window is shown.
	/// </summary>
	static bool Visible(string path) => GameObject.Find(path) != null;

	static void Pulsa(int boton)
	{
		// 0 is yes, 1 is no and any other value is close; the sponsored-stage test feeds the
		// digits of a string through here.
		if (boton == 0) Alertas.BotonSi();
		else if (boton == 1) Alertas.BotonNo();
		else Alertas.BotonCerrar();
	}

	/// <summary>The scene's InAppManager and its two shops, closed, giving back <paramref name="menu"/>.</summary>
	static InAppManager Compras(Canvas menu)
	{
		// Both shops are built with menu as the canvas they hand back on close; tests that never
		// check the menu pass null.
		CompraMonedas m = TestHost.Shop<CompraMonedas>("TiendaMonedas", menu);
		CompraPatrocinios p = TestHost.Shop<CompraPatrocinios>("TiendaPatrocinios", menu);
		// The IAP manager holds both shop objects, and Abre and Opciones read the shops from it.
		return TestHost.Make<InAppManager>("InAppManager", i =>
		{
			i.CanvasMonedas = m.gameObject;
			i.CanvasPatrocinios = p.gameObject;
		});
	}

	static T Abre<T>(InAppManager iap) where T : MonoBehaviour
	{
		// Any T other than CompraMonedas picks the sponsorship shop.
		GameObject tienda = typeof(T) == typeof(CompraMonedas) ? iap.CanvasMonedas : iap.CanvasPatrocinios;
		tienda.SetActive(true);
		// Three frames let the shop's start-up run before the test calls into it.
		Host.Frames(3);
		return tienda.GetComponent<T>();
	}

	/// <summary>The options window of the menu scene, open, with its prefs as the start wrote them.</summary>
	static Opciones Opciones()
	{
		TestHost.Make<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
		TestHost.Make<GameCenter>("GameCenter");
		// Writes the prefs as a first start would, before the window reads them.
		GetSetPlayerPrefs.InitDatosPrincipales();
		Canvas canvas = TestHost.Make<Canvas>("Opciones");
		TestHost.Text("Opciones/TextTitulo");
		InAppManager iap = Compras(canvas);
		// The window gets the entry canvas it returns to on close and the two shops its buttons
		// open.
		Opciones o = TestHost.Make<Opciones>("Opciones", x =>
		{
			x.canvasEntrada = TestHost.Obj("CanvasEntrada");
			x.Tienda_Monedas = iap.CanvasMonedas;
			x.Tienda_Patrocinios = iap.CanvasPatrocinios;
		});
		TestHost.Fill(o, "Opciones");
		// Credits and promo start hidden so the button tests can see that their buttons show them.
		o.Creditos.SetActive(false);
		o.Promo.SetActive(false);
		// One frame lets the window's start run and read the prefs.
		Host.Frame();
		return o;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AlertaDeVersionNueva_RetieneElInicioHastaQueSeResponde(bool descargar)
	{
		// The server reports version 1.5 instead of 1.0, so the start finds a newer version than
		// the app's.
		TestHost.Reset(TestHost.Servidor("getInfoAndroid2.php", t => t.Replace("\"version\": \"1.0\"", "\"version\": \"1.5\"")));
		// A device in French, whose locale reads numbers with a decimal comma.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
		// Thirty frames with no scene change show that the alert holds up the start until it is
		// answered.
		Inicio.CrearEscena();
		string escena = Application.loadedLevelName;
		Host.Frames(30);
		Assert.Equal(escena, Application.loadedLevelName);
		Assert.Equal("New version", Alerta("Titulo"));
		Assert.Equal("Download", Alerta("BotonSi/Text"));

		// Download (0) opens the store page and keeps the scene; no (1) opens nothing and lets the
		// start go on to GameManager.
		Pulsa(descargar ? 0 : 1);
		Host.Frames(30);
		Assert.False(Visible("Alertas/Panel"));
		Assert.Equal(descargar ? Tienda : null, Application.openedURL);
		Assert.Equal(descargar ? escena : "GameManager", Application.loadedLevelName);
	}

	/// <summary>
	/// Every button opens its own window and disables the options canvas under it; the two share
	/// buttons and reset open the alert panel.
	/// </summary>
	[Theory]
	[InlineData("TIENDA", "TiendaMonedas")]
	[InlineData("PATROCINIO", "TiendaPatrocinios")]
	[InlineData("CREDITOS", "Opciones/Creditos")]
	[InlineData("PROMOCODE", "Opciones/Promo")]
	[InlineData("FACEBOOK", "Alertas/Panel")]
	[InlineData("TWITTER", "Alertas/Panel")]
	[InlineData("RESET", "Alertas/Panel")]
	public void BotonesDeVentanaDeOpciones_AbrenSuVentanaSobreLasOpcionesOcultas(string boton, string ventana)
	{
		Opciones o = Opciones();
		o.BotonConfiguracion(boton);
		Host.Frame();
		Assert.True(Visible(ventana));
		Assert.False(o.GetComponent<Canvas>().enabled);
	}

	/// <summary>
	/// Buttons that act without hiding the options: links, the email composer, the review prompt,
	/// the leaderboard and the animator's "next" page flag.
	/// </summary>
	[Theory]
	[InlineData("MERCHANDISING", "http://www.tostadora.co.uk/minidrivers")]
	[InlineData("MASJUEGOS", "http://www.welrilorgames.com")]
	[InlineData("RECOMIENDA", "showEmailComposer:")]
	[InlineData("SOPORTE", "showEmailComposer:support@welrilorgames.com")]
	[InlineData("VALORAR", "askForReviewNow:Rate us")]
	[InlineData("RECORDS", "leaderboard")]
	[InlineData("MASOPCIONES", "next")]
	[InlineData("ATRAS", "")]
	public void OtrosBotonesDeOpciones(string boton, string resultado)
	{
		Opciones o = Opciones();
		// "next" starts true only for ATRAS, so going back shows as the flag turning false and the
		// result "".
		o.containerOpciones.SetBool("next", boton == "ATRAS");
		o.BotonConfiguracion(boton);
		// Takes the first result that is there: an opened URL, else the last Etcetera request with
		// its first argument, else a shown leaderboard, else the "next" flag, else "".
		string hecho = Application.openedURL
			?? (EtceteraAndroid.lastRequest != null ? EtceteraAndroid.lastRequest + ":" + EtceteraAndroid.lastArgs[0] : null)
			?? (Social.leaderboardShown > 0 ? "leaderboard" : o.containerOpciones.GetBool("next") ? "next" : "");
		Assert.Equal(resultado, hecho);
		Assert.True(o.GetComponent<Canvas>().enabled);
	}

	/// <summary>
	/// The button moves qualityAux one step and labels the new value: 0 becomes Normal (level 1), 2
	/// becomes Ultra (3), 4 wraps to Low (0), and 3 becomes Auto, marked here as -1.
	/// </summary>
	[Theory]
	[InlineData(0, "Graphics: Normal", 1)]
	[InlineData(2, "Graphics: Ultra", 3)]
	[InlineData(4, "Graphics: Low", 0)]
	[InlineData(3, "Graphics: Auto", -1)]
	public void Calidad_CiclaYSeAplicaAlCerrar_LaManualApagaLaAutomatica(int antes, string etiqueta, int nivel)
	{
		Opciones o = Opciones();
		Configuracion.qualityAux = antes;
		o.BotonConfiguracion("CALIDAD");
		Assert.Equal(etiqueta, o.textGraficos.text);

		// The chosen quality is applied only on close.
		o.CerrarVentana();
		// Auto was on from the first start; then a race at 10 frames a second.
		TestHost.Make<CalidadSegunFPS>("Calidad");
		CalidadSegunFPS.grabandoFPS = true;
		// Sixty frames of 0.1 s give the FPS watcher six seconds at 10 fps; after a manual choice
		// the level should still equal the one chosen, so the watcher has been switched off.
		Host.Frames(60, 0.1f);
		Assert.True(o.canvasEntrada.activeSelf);
		Assert.False(o.gameObject.activeSelf);
		Assert.Equal(nivel < 0 ? 1 : 0, PlayerPrefs.GetInt("CalidadAuto"));
		Assert.Equal(nivel < 0, CalidadSegunFPS.activarCalidadAutomatica);
		// Auto sets no fixed level, so the level is checked only for a manual choice.
		if (nivel >= 0)
		{
			Assert.Equal(nivel, QualitySettings.GetQualityLevel());
			Assert.Equal(nivel, PlayerPrefs.GetInt("Calidad_Grafica"));
		}
	}

	[Theory]
	[InlineData("MUSICA", "Music")]
	[InlineData("SONIDO", "Sound")]
	public void InterruptoresDeMusicaYSonido_SeGuardan(string boton, string pref)
	{
		Opciones o = Opciones();
		// Music and sound start ON after InitDatosPrincipales, so the first press turns them OFF
		// and the second turns them back ON.
		foreach (bool on in new[] { false, true })
		{
			o.BotonConfiguracion(boton);
			Assert.Equal(on ? "ON" : "OFF", PlayerPrefs.GetString(pref));
			Assert.Equal(on, boton == "MUSICA" ? GameManager.Musica_Status : GameManager.Sonido_Status);
		}
	}

	/// <summary>
	/// Accepting reset clears progress prefs such as Tutorial and Estrellas, then writes the
	/// in-memory coins and sponsorships back; declining leaves the prefs as set, and Monedas and
	/// Patrocinios read 0 because this test never saved them.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Reiniciar_TrasConfirmarConservaMonedasYPatrocinios(bool aceptar)
	{
		Opciones o = Opciones();
		GameManager.monedas = 1234;
		GameManager.patrocinios = 7;
		PlayerPrefs.SetInt("Tutorial", 3);
		PlayerPrefs.SetInt("Estrellas", 20);
		o.BotonConfiguracion("RESET");
		Assert.Equal("Reset", Alerta("Titulo"));

		Pulsa(aceptar ? 0 : 1);
		Assert.False(Visible("Alertas/Panel"));
		Assert.True(o.GetComponent<Canvas>().enabled);
		Assert.Equal(aceptar ? 0 : 3, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(aceptar ? 0 : 20, PlayerPrefs.GetInt("Estrellas"));
		// The coins in memory stay the same whichever answer is given.
		Assert.Equal(1234, GameManager.monedas);
		Assert.Equal(aceptar ? 1234 : 0, PlayerPrefs.GetInt("Monedas"));
		Assert.Equal(aceptar ? 7 : 0, PlayerPrefs.GetInt("Patrocinios"));
	}

	/// <summary>
	/// Either yes (0) or no (1) on the first share alert opens a share link; close (2) on the
	/// second opens nothing. In every case the options come back.
	/// </summary>
	[Theory]
	[InlineData("FACEBOOK", 0, "https://www.facebook.com/sharer/sharer.php?u=")]
	[InlineData("FACEBOOK", 1, "https://www.facebook.com/sharer/sharer.php?u=")]
	[InlineData("TWITTER", 0, "https://twitter.com/intent/tweet?text=")]
	[InlineData("TWITTER", 2, null)]
	public void AlertasDeCompartir_CompartenLaPaginaDeLaTiendaYDevuelvenLasOpciones(string boton, int pulsado, string direccion)
	{
		Opciones o = Opciones();
		o.BotonConfiguracion(boton);
		// These alerts show a close button, unlike the shop alerts further down.
		Assert.True(Visible("Alertas/Panel/BotonCerrar"));
		Pulsa(pulsado);
		Assert.True(o.GetComponent<Canvas>().enabled);
		Assert.False(Visible("Alertas/Panel"));
		if (direccion == null)
		{
			Assert.Null(Application.openedURL);
			return;
		}
		Assert.StartsWith(direccion, Application.openedURL);
		// The link carries the escaped store page and the message text.
		Assert.Contains(Uri.EscapeDataString(Tienda), Application.openedURL);
		Assert.Contains(Uri.EscapeDataString("come and race"), Application.openedURL);
	}

	[Theory]
	[InlineData("MINI", 1000)]
	[InlineData("FAVOURITE", 6000)]
	[InlineData("LARGE", 15000)]
	[InlineData("DELUXE", 40000)]
	[InlineData("PREMIUM", 100000)]
	public void PaqueteDeMonedasCompradoPorLaTienda(string pack, int monedas)
	{
		// The menu starts disabled so the test can see closing the shop enable it again.
		Canvas menu = TestHost.Make<Canvas>("Opciones");
		menu.enabled = false;
		CompraMonedas t = Abre<CompraMonedas>(Compras(menu));

		// With no success flag the purchase fails: the shop hides behind a "Loading..." panel, and
		// two frames later it comes back with the coins unchanged.
		t.CompraPack(pack);
		Assert.False(t.yo.activeSelf);
		Assert.Equal("Loading...", t.working.transform.Find("Text").GetComponent<Text>().text);
		Host.Frames(2);
		Assert.True(t.yo.activeSelf);
		Assert.False(t.working.activeSelf);
		Assert.Equal(10, GameManager.monedas);

		// The flag lets only the next purchase succeed.
		GoogleIAB.TestLetNextPurchaseSucceed = true;
		t.CompraPack(pack);
		Host.Frames(2);
		Assert.True(t.yo.activeSelf);
		Assert.Equal(10 + monedas, GameManager.monedas);
		Assert.Equal(10 + monedas, PlayerPrefs.GetInt("Monedas"));

		t.CerrarVentana();
		Assert.False(t.gameObject.activeSelf);
		Assert.True(menu.enabled);
	}

	/// <summary>
	/// Packs add to the 3 from Limpiar, mini 3 + 5 = 8 and favourite 3 + 15 = 18, while the
	/// infinite pack sets the count to 10000000.
	/// </summary>
	[Theory]
	[InlineData("MINI", 8)]
	[InlineData("FAVOURITE", 18)]
	[InlineData("INFINITE", 10000000)]
	public void PaqueteDePatrociniosCompradoPorLaTienda_LuegoRestaurarDevuelveElInfinitoYCierra(string pack, int patrocinios)
	{
		Canvas menu = TestHost.Make<Canvas>("Opciones");
		menu.enabled = false;
		CompraPatrocinios t = Abre<CompraPatrocinios>(Compras(menu));
		Assert.Equal("Restore purchases", t.transform.Find("BackgroundBlack/Button/PurchaseText").GetComponent<Text>().text);

		t.CompraPack(pack);
		Host.Frames(2);
		Assert.True(t.yo.activeSelf);
		Assert.Equal(3, GameManager.patrocinios);

		GoogleIAB.TestLetNextPurchaseSucceed = true;
		t.CompraPack(pack);
		Assert.False(t.yo.activeSelf);
		Host.Frames(2);
		Assert.True(t.yo.activeSelf);
		Assert.Equal(patrocinios, GameManager.patrocinios);
		Assert.Equal(patrocinios, PlayerPrefs.GetInt("Patrocinios"));

		GameManager.patrocinios = 3; // as on a new install
		// Restore closes the shop and enables the menu at once; two frames later only the infinite
		// pack comes back, and the consumable packs leave the count at 3.
		t.RestorePurchase();
		Assert.False(t.gameObject.activeSelf);
		Assert.True(menu.enabled);
		Host.Frames(2);
		Assert.Equal(pack == "INFINITE" ? patrocinios : 3, GameManager.patrocinios);
	}

	/// <summary>
	/// With the mini pack at 1,00 for 1000 coins, the favourite pack's 6000 coins would cost 6,00
	/// at that rate, so 5,00 is one sixth less and shows a "-17%" badge, while 6,00 and 7,50 show
	/// none.
	/// </summary>
	[Theory]
	[InlineData("5,00 €", "-17%")]
	[InlineData("6,00 €", null)]
	[InlineData("7,50 €", null)]
	public void PreciosEInsigniaDeDescuento_SeMuestranCuandoLaTiendaLosLista(string precio2, string insignia)
	{
		GoogleIAB.TestProducts.Add(new GoogleSkuInfo { productId = "mdcoinpack1", price = "1,00 €" });
		GoogleIAB.TestProducts.Add(new GoogleSkuInfo { productId = "mdcoinpack2", price = precio2 });
		// The shop is opened without Abre's frames, so the first frame still shows what it shows
		// before the store answers.
		CompraMonedas t = Compras(null).CanvasMonedas.GetComponent<CompraMonedas>();
		t.gameObject.SetActive(true);
		Host.Frame();
		// Until the store answers, prices read BUY, and amounts are written with a thousands
		// separator.
		Assert.Equal("BUY", t.precioMiniPackMonedas.text);
		Assert.False(t.favouritePercent.activeSelf);
		Assert.Equal("$ 6,000", t.cantidadFavouritePackMonedas.text);

		// After 30 frames the listed prices show; the large pack is not listed, so it stays BUY.
		Host.Frames(30);
		Assert.Equal("$ 1", t.precioMiniPackMonedas.text);
		Assert.Equal("BUY", t.precioLargePackMonedas.text);
		Assert.Equal(insignia != null, t.favouritePercent.activeSelf);
		if (insignia != null)
		{
			Assert.Equal(insignia, t.favouritePercent.transform.Find("Text").GetComponent<Text>().text);
		}
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void PaqueteGratis_PagaUnVideoVisto_SiNoAvisaEnseguidaOTras10Segundos(bool hayVideo, bool visto)
	{
		// The video network has to be in the list for a free-pack video to be looked for.
		CompraMonedas t = Abre<CompraMonedas>(Compras(null));
		AdsManager.VAdslist.Add("adcolony");
		if (hayVideo)
		{
			AdNetworks.OfferVideo("adcolony", visto);
		}

		// With no video an alert shows at once; with one the working panel waits, and a video
		// watched through pays 500 coins at once (10 + 500 = 510).
		t.CompraPack("FREE");
		Assert.Equal(!hayVideo, Visible("Alertas/Panel"));
		// The no-video alert has no yes button.
		Assert.False(Visible("Alertas/Panel/BotonSi"));
		Assert.Equal(hayVideo, t.working.activeSelf);
		Assert.Equal(visto ? 510 : 10, GameManager.monedas);
		// The wait still holds after 290 frames and is over by 310; a video that was left then
		// brings up the "No videos" alert.
		Host.Frames(290);
		Assert.Equal(hayVideo, t.working.activeSelf);
		Assert.Equal(!hayVideo, Visible("Alertas/Panel"));

		Host.Frames(20);
		Assert.True(t.yo.activeSelf);
		Assert.False(t.working.activeSelf);
		Assert.Equal(!visto, Visible("Alertas/Panel"));
		Assert.Equal(visto ? "" : "No videos", Alerta("Titulo"));
	}

	/// <summary>
	/// A watched video and then one that is left: only the first pays, 3 + 1 = 4, and the second
	/// ends in the alert.
	/// </summary>
	[Fact]
	public void PaqueteGratisDePatrocinios_VideoDejadoTrasUnaRecompensaAvisaQueNoHayVideo()
	{
		CompraPatrocinios t = Abre<CompraPatrocinios>(Compras(null));
		AdsManager.VAdslist.Add("adcolony");
		foreach (bool visto in new[] { true, false })
		{
			AdNetworks.OfferVideo("adcolony", visto);
			t.CompraPack("FREE");
			Host.Frames(310);
			Assert.Equal(!visto, Visible("Alertas/Panel"));
		}
		Assert.Equal(4, GameManager.patrocinios);
	}

	/// <summary>
	/// Each reason pays only for a video watched to the end: the free coin pack +500, the free
	/// sponsorship pack +1, and Reintentos sets two retries and reloads GameManager on the next
	/// frame.
	/// </summary>
	[Theory]
	[InlineData("Free_pack_monedas", true, 510, 3)]
	[InlineData("Free_pack_monedas", false, 10, 3)]
	[InlineData("Free_pack_patrocinios", true, 10, 4)]
	[InlineData("Reintentos", true, 10, 3)]
	[InlineData("Reintentos", false, 10, 3)]
	public void Video_RecompensaSegunElMotivoSoloSiSeVeHastaElFinal(string razon, bool visto, int monedas, int patrocinios)
	{
		ActualizaMenuSuperior barra = TestHost.Make<ActualizaMenuSuperior>("Barra");
		TestHost.Fill(barra, "Barra");
		Application.loadedLevelName = "GameManager";
		string cargada = null;
		// Records any scene the game asks to load instead of building it.
		Host.SceneBuilder = n => cargada = n;
		// -1 is a marker, so the test can tell whether the retry count was set at all.
		GameManager.Reintentos = -1;
		Host.Frame();
		// No video networks are listed yet, so no video counts as there.
		Assert.False(AdsManager.Hay_videos());
		AdsManager.VAdslist.AddRange(new[] { "unityads", "tapjoy" });
		AdNetworks.OfferVideo("tapjoy", visto);
		Assert.True(AdsManager.Hay_videos());

		AdsManager.AdsManagerScript.PlayAVideo(razon);
		Assert.Equal(visto, AdsManager.hemosVistoVideo);
		Assert.Equal(monedas, GameManager.monedas);
		Assert.Equal(patrocinios, GameManager.patrocinios);
		Assert.Equal("$ " + monedas, barra.textMonedas.text);
		// The Patrocinios pref is written only for a watched video; the -1 default shows that it
		// was left alone.
		Assert.Equal(visto ? patrocinios : -1, PlayerPrefs.GetInt("Patrocinios", -1));
		Host.Frame();
		bool reintento = visto && razon == "Reintentos";
		Assert.Equal(reintento ? 2 : -1, GameManager.Reintentos);
		Assert.Equal(reintento ? "GameManager" : null, cargada);
	}

	/// <summary>
	/// With No_publi at 1 the interstitial never shows, even when one is offered.
	/// </summary>
	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void Intersticial_NuncaUnaVezPagadosLosAnuncios(bool pagado, int vistos)
	{
		PlayerPrefs.SetInt("No_publi", pagado ? 1 : 0);
		TestHost.Make<Configuracion>("Configuracion", c => c.materialsToChange = new Material[0]);
		GetSetPlayerPrefs.InitDatosPrincipales();
		AdsManager.Adslist.AddRange(new[] { "admob", "chartboost" });
		AdNetworks.OfferInterstitial("chartboost");
		AdsManager.AdsManagerScript.PlayAIntertitial();
		Assert.Equal(vistos, AdNetworks.InterstitialsShown);
	}

	/// <summary>
	/// An empty code gives no message and no check; a server NO gives "No Valido." and no server
	/// gives the error text. On YES the first letter picks the prize, in either case: a, d, b, e
	/// and c the five coin packs, f and j the free coin pack, g, h and i the sponsorship packs, k
	/// nothing.
	/// </summary>
	[Theory]
	[InlineData("", "NO", "", 10, 3)]
	[InlineData("xyz", "NO", "No Valido.", 10, 3)]
	[InlineData("xyz", null, "Error. prueba más tarde.", 10, 3)]
	[InlineData("a1", "YES", "Aceptado.", 1010, 3)]
	[InlineData("b1", "YES", "Aceptado.", 15010, 3)]
	[InlineData("C1", "YES", "Aceptado.", 100010, 3)]
	[InlineData("d1", "YES", "Aceptado.", 6010, 3)]
	[InlineData("e1", "YES", "Aceptado.", 40010, 3)]
	[InlineData("f1", "YES", "Aceptado.", 510, 3)]
	[InlineData("g1", "YES", "Aceptado.", 10, 8)]
	[InlineData("h1", "YES", "Aceptado.", 10, 18)]
	[InlineData("i1", "YES", "Aceptado.", 10, 10000000)]
	[InlineData("j1", "YES", "Aceptado.", 510, 3)]
	[InlineData("k1", "YES", "Aceptado.", 10, 3)]
	public void CodigoPromocional_PremioSegunLaPrimeraLetra_FormularioDeVueltaTras2Segundos(string codigo, string respuesta, string mensaje, int monedas, int patrocinios)
	{
		// A null server means the check finds no network.
		Limpiar(respuesta == null ? null : TestHost.Servidor("promocode.php", _ => respuesta));
		Canvas menu = TestHost.Make<Canvas>("Opciones");
		menu.enabled = false;
		Promocode p = TestHost.Make<Promocode>("Promo", x => x.configuracion = menu);
		TestHost.Fill(p, "Promo");
		Host.Frame();
		p.promo.text = codigo;
		p.Check_promo();
		Host.Frames(2);
		Assert.Equal(mensaje, p.msg.text);
		Assert.Equal(monedas, GameManager.monedas);
		Assert.Equal(patrocinios, GameManager.patrocinios);
		if (respuesta == "YES") Assert.Equal(new[] { monedas, patrocinios }, new[] { PlayerPrefs.GetInt("Monedas"), PlayerPrefs.GetInt("Patrocinios") });
		// An accepted code closes the form and enables the menu again.
		Assert.Equal(respuesta == "YES", !p.gameObject.activeSelf && menu.enabled);
		// While a code is being checked the accept button is hidden; an empty code never hides it.
		Assert.Equal(codigo == "", p.Acp.activeSelf);

		// After 60 frames a rejected code's form comes back with its message cleared; an accepted
		// code keeps its message.
		Host.Frames(60);
		Assert.True(p.Acp.activeSelf || respuesta == "YES");
		Assert.Equal(respuesta == "YES" ? mensaje : "", p.msg.text);
	}

	/// <summary>
	/// The alert's event decides what its buttons do: only yes on NoHayPatrociniosReintentos opens
	/// the sponsorship shop, and every other press just closes.
	/// </summary>
	[Theory]
	[InlineData("No_permitido", 1, "")]
	[InlineData("CerrarVentana", 1, "")]
	[InlineData("NoHayPatrociniosReintentos", 0, "TiendaPatrocinios")]
	[InlineData("NoHayPatrociniosReintentos", 1, "")]
	public void AlertasDeCierre_CierranYLasDeTiendaAbrenLaTiendaDePatrocinios(string evento, int pulsado, string abierta)
	{
		Compras(null);
		// With these arguments the alert shows no close button and gets the Shop and Continue
		// labels.
		AlertEventos.Alerta("No_Hay_Videos_DIsponibles", "texto", false, "Tienda", "Continuar", evento);
		Assert.Equal("No videos", Alerta("Titulo"));
		Assert.Equal("texto", Alerta("Texto"));
		Assert.Equal("Shop", Alerta("BotonSi/Text"));
		Assert.False(Visible("Alertas/Panel/BotonCerrar"));
		Pulsa(pulsado);
		Assert.False(Visible("Alertas/Panel"));
		Assert.Equal(abierta != "", Visible("TiendaPatrocinios"));
	}

	/// <summary>
	/// Leaving a race asks first: accepting a challenge goes to the tournament menu and counts an
	/// unfinished race, accepting a tutorial exit goes to the entry menu and marks the tutorial
	/// done, and declining stays in GameManager.
	/// </summary>
	[Theory]
	[InlineData("Abandonar", true, "MainMenu_Torneos")]
	[InlineData("Abandonar", false, "GameManager")]
	[InlineData("ExitTutorial", true, "Entrada")]
	[InlineData("ExitTutorial", false, "GameManager")]
	public void AlertasDeSalidaDeCarrera_SalenSoloSiSeAceptan(string evento, bool aceptar, string escena)
	{
		bool tutorial = evento == "ExitTutorial";
		GameManager.tutorialAcabado = !tutorial;
		GameManager.Tipo_carrera_actual = tutorial ? GameManager.Tipos_Carrera.Tuto1 : GameManager.Tipos_Carrera.Reto;
		Application.LoadLevel("GameManager");
		Host.Frame();
		RaceManager r = TestHost.BuildRaceScene();
		Host.Frame();
		// Asks to leave the race, which only opens the alert.
		r.exit();
		Assert.Equal(tutorial ? "Confirm" : "Quit race", Alerta("Titulo"));

		Pulsa(aceptar ? 0 : 1);
		Assert.False(Visible("Alertas/Panel"));
		Host.Frame();
		GameObject fundido = GameObject.Find("FadeScenes");
		// A fade that has started is finished by setting its alpha to full, skipping its
		// animation.
		if (fundido != null && fundido.GetComponent<Animator>().GetBool("Fade"))
		{
			fundido.GetComponent<CanvasGroup>().alpha = 1f;
		}
		Host.Frames(2);
		Assert.Equal(escena, Application.loadedLevelName);
		Assert.Equal(aceptar && !tutorial ? 1 : 0, PlayerPrefs.GetInt("CarrerasSinAcabar"));
		Assert.Equal(aceptar || !tutorial, GameManager.tutorialAcabado);
	}

	/// <summary>
	/// Each digit in pulsados is one press. On an optional stage, yes asks for a video: watched, it
	/// plays with a sponsorship and 1 left; left, the screen comes back; none, a NoHayPatrocinios
	/// alert follows, where yes opens the shop and no plays unsponsored. On a mandatory stage, no
	/// opens the shop and close gives the screen back.
	/// </summary>
	[Theory]
	[InlineData(false, true, "0", "SeleccionCoches|True|1")]
	[InlineData(false, false, "0", "Libre")]
	[InlineData(false, null, "0", "NoHayPatrocinios")]
	[InlineData(false, null, "00", "Tienda")]
	[InlineData(false, null, "01", "SeleccionCoches|False|0")]
	[InlineData(false, null, "1", "SeleccionCoches|False|0")]
	[InlineData(true, null, "1", "Tienda")]
	[InlineData(true, null, "2", "Libre")]
	public void EtapaPatrocinadaSinPatrocinios_AvisaLuegoVideoTiendaOJugarSinPatrocinio_VideoDejadoDevuelveLaPantalla(bool obligatorio, bool? video, string pulsados, string resultado)
	{
		Application.loadedLevelName = "MainMenu_Torneos";
		Compras(null);
		LoadParameters l = TestHost.Torneos();
		Host.Frame();
		GameManager.patrocinios = 0;
		// Unlock level and stars set to 2 make stage 2 playable, so SetPlay reaches the
		// sponsorship check.
		GameManager.nivelDesbloqueoTorneo = GameManager.estrellas = 2;
		LoadParameters.numStage = 2;
		// Only the stage about to be played gets the mandatory flag.
		l.datosTorneo[2].patrocinioObligatorio = obligatorio ? 1 : 0;
		AdsManager.VAdslist.Add("chartboost");
		if (video != null)
		{
			AdNetworks.OfferVideo("chartboost", video.Value);
		}
		l.SetPlay();
		Host.Frames(20);
		Assert.Equal(obligatorio ? "IrTiendaPatrocinios" : "VerVideoPatrocinador", Alertas.evento);
		Assert.False(l.canvas.enabled);

		foreach (char c in pulsados)
		{
			Pulsa(c - '0');
		}
		Host.Frames(2);
		// Sorts the outcome: an open alert gives its event, an open shop gives "Tienda", the
		// tournament screen back with its camera on gives "Libre", and otherwise a fade is under
		// way.
		string hecho = Visible("Alertas/Panel") ? Alertas.evento : Visible("TiendaPatrocinios") ? "Tienda"
			: l.canvas.enabled && l.navigator.GetComponent<CameraMainMenu>().enabled ? "Libre" : null;
		if (hecho == null)
		{
			// Finishes the fade so the loaded scene and the sponsorship state can be read.
			FadeScenes.FadeScenesscript.GetComponent<CanvasGroup>().alpha = 1f;
			Host.Frame();
			hecho = Application.loadedLevelName + "|" + GameManager.juegoConPatrocinio + "|" + GameManager.patrocinios;
		}
		Assert.Equal(resultado, hecho);
	}
}
