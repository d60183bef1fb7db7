/*
 * Sells coin and sponsorship packs through Prime31's GoogleIAB plugin and credits them to
 * GameManager. Awake publishes the instance, Start initializes billing, and OnEnable/OnDisable
 * attach the handlers to GoogleIABManager events. Once billing is supported, the product list is
 * queried; the inventory callback marks products as loaded, restores the lifetime membership and
 * parses prices into the static floats. Comprar records the id in Tmp_Id and starts a purchase.
 * Success credits the pack through Comprado, while failures use Tmp_Id to close the matching
 * purchase screen.
 */
using UnityEngine;
using Prime31;

using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;

public class InAppManager : MonoBehaviourGUI
{
	/// <summary>
	/// Inspector pack sizes. Comprado adds the static underscore counterparts, not these instance
	/// fields.
	/// </summary>
	public int cantidadMiniPackMonedas;
	public int cantidadFavouritePackMonedas;
	public int cantidadLargePackMonedas;
	public int cantidadDeluxePackMonedas;
	public int cantidadPremiumPackMonedas;
	public int cantidadFreePackMonedas;
	public static int _cantidadMiniPackMonedas;
	public static int _cantidadFavouritePackMonedas;
	public static int _cantidadLargePackMonedas;
	public static int _cantidadDeluxePackMonedas;
	public static int _cantidadPremiumPackMonedas;
	public static int _cantidadFreePackMonedas;
	
	/// <summary>
	/// Store prices written by Cargar_Precios; they stay 0 until an inventory query succeeds.
	/// </summary>
	public static float mdcoinpack1; 
	public static float mdcoinpack2; 
	public static float mdcoinpack3; 
	public static float mdcoinpack4;
	public static float mdcoinpack5;
	
	public int cantidadMiniPackPatrocinios;
	public int cantidadFavouritePackPatrocinios;
	public int cantidadFreePackPatrocinios;
	public static int _cantidadMiniPackPatrocinios;
	public static int _cantidadFavouritePackPatrocinios;
	public static int _cantidadFreePackPatrocinios;
	
	public static float mdsponsorpack1;
	public static float mdsponsorpack2;
	public static float mdlifemember;
	/// <summary>
	/// Assigned in Awake so other scripts can reach this instance.
	/// </summary>
	public static InAppManager InAppManagerScript;
	public GameObject CanvasMonedas;
	public GameObject CanvasPatrocinios;
	private float Tm = 0f;
	private bool Cargando = false;
	private float TimeOut = 10f;
	
	#region Monedas
	/// <summary>
	/// Product ids. Cargar_productos queries its own copy of this list, so a new product has to be
	/// added there too, and to the if-chains in Cargar_Precios, Error_fin and Comprado.
	/// </summary>
	string[] iosProductIds = new string[] {
		"mdcoinpack1", "mdcoinpack2", "mdcoinpack3", 
		"mdcoinpack4", "mdcoinpack5", "mdsponsorpack1", 
		"mdsponsorpack2", "mdlifemember"
	};
	
	string[] androidSkus = new string[] {
		"mdcoinpack1", "mdcoinpack2", "mdcoinpack3", 
		"mdcoinpack4", "mdcoinpack5", "mdsponsorpack1", 
		"mdsponsorpack2", "mdlifemember"
	};
	
	/// <summary>
	/// Products_cargados becomes true after a successful inventory query and stops further queries
	/// from purchases. Tmp_Id keeps the id last passed to Comprar, because the failure events carry
	/// no product id.
	/// </summary>
	public static bool Products_cargados = false;
	public static int ValorProducto = 0;
	public static string Tmp_Id = "";
	
	public static List<GoogleSkuInfo> AndroidProductsinfo = new List<GoogleSkuInfo>();
	#endregion
	
	void Awake(){
		InAppManagerScript = this;
	}
	
	#region Init
	void Start ()
	{
		// key from the developer console.
		var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		// The automatic receipt validation is unsupported at this time for GooglePlay, so we must disable
		// it to make all the events and listeners work correctly.
		GoogleIAB.setAutoVerifySignatures( false );
		GoogleIAB.init( key );
	}
	#endregion
	
	#region Comprar por iap
	/// <summary>
	/// Turns commas into dots, then keeps only digits and dots. For example, "1,99 €" becomes
	/// "1.99" and "$0.99" becomes "0.99".
	/// </summary>
	private string limpiar_precio(string p){
		string allowedChars;
		p = p.Replace(",", "."); 
		allowedChars = "01234567890.";
		p = new string( p.Where(c => allowedChars.Contains(c)).ToArray() );
		return(p);
	}
	
	/// <summary>
	/// Asynchronous: the result arrives later in queryInventorySucceededEvent or
	/// queryInventoryFailedEvent.
	/// </summary>
	void Cargar_productos(){
		
		Debug.Log ("################### Skus ##########################");
		Debug.Log ("################### Skus ##########################");
		Debug.Log ("################### Skus ##########################");
		Debug.Log ("################### Skus ##########################");
		
		string[] skus = new string[] {
			"mdcoinpack1", "mdcoinpack2", "mdcoinpack3", 
			"mdcoinpack4", "mdcoinpack5", "mdsponsorpack1", 
			"mdsponsorpack2", "mdlifemember"
		};
		GoogleIAB.queryInventory( skus );
	}
	
	/// <summary>
	/// Parses with the invariant culture to match the '.' that limpiar_precio produces. Unknown ids
	/// are ignored.
	/// </summary>
	void Cargar_Precios(string id, string p){
		if(id == "mdcoinpack1"){
			mdcoinpack1 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if(id == "mdcoinpack2"){
			mdcoinpack2 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if(id == "mdcoinpack3"){
			mdcoinpack3 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if(id == "mdcoinpack4"){
			mdcoinpack4 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if(id == "mdcoinpack5"){
			mdcoinpack5 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if (id == "mdsponsorpack1") {
			mdsponsorpack1 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if (id == "mdsponsorpack2") {
			mdsponsorpack2 = float.Parse(p, CultureInfo.InvariantCulture);
		}else if (id == "mdlifemember") {
			mdlifemember = float.Parse(p, CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Tmp_Id is stored before the purchase starts so a failure handler can find the right screen.
	/// The inventory query and the purchase are issued back to back without waiting for each other.
	/// </summary>
	public void Comprar(string id){
		Tmp_Id = id;
		if (!Products_cargados) {
			Cargar_productos();
		}

		Cargando = true;
		GoogleIAB.purchaseProduct( id );
	}
	
	/// <summary>
	/// Coin packs close the CompraMonedas screen, while sponsorship packs and mdlifemember close
	/// the CompraPatrocinios screen. An unknown id does nothing.
	/// </summary>
	private void Error_fin(string id){
		if (id == "mdcoinpack1") {
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack2") {
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack3") {
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack4") {
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack5") {
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if(id == "mdsponsorpack1"){
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}else if(id == "mdsponsorpack2"){
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}else if(id == "mdlifemember"){
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}
	}
	
	/// <summary>
	/// Adds the pack amount to the matching counter, except mdlifemember, which sets sponsorships
	/// to 10000000. It then closes the screen, stores No_publi as 1 and saves all three totals.
	/// Example: 200 coins plus a mini pack of 500 saves Monedas as 700.
	/// </summary>
	private void Comprado(string id){
		if (id == "mdcoinpack1") {
			GameManager.monedas = GameManager.monedas + _cantidadMiniPackMonedas;
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack2") {
			GameManager.monedas = GameManager.monedas + _cantidadFavouritePackMonedas;
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack3") {
			GameManager.monedas = GameManager.monedas + _cantidadLargePackMonedas;
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack4") {
			GameManager.monedas = GameManager.monedas + _cantidadDeluxePackMonedas;
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdcoinpack5") {
			GameManager.monedas = GameManager.monedas + _cantidadPremiumPackMonedas;
			CanvasMonedas.GetComponent<CompraMonedas>().Fin_trabajo();
		}else if (id == "mdsponsorpack1") {
			GameManager.patrocinios = GameManager.patrocinios + _cantidadMiniPackPatrocinios;
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}else if (id == "mdsponsorpack2") {
			GameManager.patrocinios = GameManager.patrocinios + _cantidadFavouritePackPatrocinios;
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}else if (id == "mdlifemember") {
			GameManager.patrocinios = 10000000;
			CanvasPatrocinios.GetComponent<CompraPatrocinios>().Fin_trabajo();
		}
		
		// Runs for every purchase, recognised id or not; InitDatosPrincipales turns it into
		// No_Publicidad on the next load.
		PlayerPrefs.SetInt ("No_publi", 1);
		
		GetSetPlayerPrefs.SetDatosPrincipales (GameManager.estrellas, GameManager.patrocinios, GameManager.monedas);
	}
	
	/// <summary>
	/// Unlike Comprar, this leaves Tmp_Id unchanged, so a failure closes the screen for the id last
	/// given to Comprar.
	/// </summary>
	public void Comprar_NoCosumible(string id){
		if (!Products_cargados) {
			Cargar_productos();
		}
		GoogleIAB.purchaseProduct( id );
	}
	
	/// <summary>
	/// Re-queries the inventory; the success handler restores mdlifemember from the returned
	/// purchases.
	/// </summary>
	public void Restore_purchases(){
		Cargar_productos();
	}
	#endregion
	
	#region Event Listeners
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the pairs matched, so the static
	/// events never call a disabled component.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoortant events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Starts the first product query as soon as billing is confirmed.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		if (!Products_cargados) {
			Cargar_productos();
		}
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	/// <summary>
	/// Replaces AndroidProductsinfo with the returned SKUs. An owned mdlifemember sets sponsorships
	/// to 10000000 in memory only; this handler does not save it.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		AndroidProductsinfo = skus;
		// Log the item information
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		Products_cargados = true;
		
		Debug.Log("Product list received" + skus);
		
		for (int i = 0; i < purchases.Count; i ++) {
			Debug.Log ("------------------------- Precios: " + purchases [i].productId);
			if (purchases [i].productId == "mdlifemember" && purchases [i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
				GameManager.patrocinios = 10000000;
			}
		}
		
		for (int i = 0; i < skus.Count; i ++) {
			Debug.Log("------------------------- Precios: " + skus [i].productId);
			Debug.Log("------------------------- Precios: " + skus [i].price);
			Cargar_Precios(skus [i].productId, limpiar_precio(skus [i].price));
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	/// <summary>
	/// Repeatable packs are consumed so they can be bought again, while mdlifemember is left
	/// unconsumed so inventory queries keep reporting it. Comprado credits the purchase
	/// immediately, without waiting for the consume result.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		if(purchase.productId != "mdlifemember"){
			GoogleIAB.consumeProduct( purchase.productId );
		}
		Comprado(purchase.productId);
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		Error_fin(Tmp_Id);
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	/// <summary>
	/// Comprado has already credited the pack by the time this fires, so this handler only closes
	/// the screen for Tmp_Id.
	/// </summary>
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		Error_fin(Tmp_Id);
	}
	#endregion
}
