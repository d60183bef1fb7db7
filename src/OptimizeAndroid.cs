/*
 * Declares a device-type enum and static fields for a start flag, a device type and a
 * Configuracion reference. Its Start and Update are empty, so it does no work each frame.
 */
using UnityEngine;

public class OptimizeAndroid : MonoBehaviour 
{
	public enum TipoDispositico
	{
		iPhone4,
		iPhone4S,
		iPhone5,
		iPhone5S,
		iPhone6,
		iPhone6P,
		iPhoneU,
		iPad2G,
		iPad3G,
		iPad4G,
		iPad5G,
		iPadAir2
	};	
	
	public static bool startGame;			
	public static TipoDispositico tipoDispositivo;
	
	public static bool scriptConfiguracionLoaded;
	public static Configuracion ConfiguracionScript;		
	
	// Use this for initialization
	void Start () 
	{		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
}
