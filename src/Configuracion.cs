using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Picks a graphics quality level from 0 to 3 from the device model and hardware. At level 0 it
/// swaps the listed materials to cheaper shaders.
/// </summary>
public class Configuracion : MonoBehaviour
{	
	//Constantes de calidad grafica// nota: configuracion de calidad grafica establece en unity
	private const int LOW=0;
	private const int NORMAL=1;
	private const int HIGH=2;
	private const int GREAT=3;
	
	//Array que contiene los materiales a los que vamos a cambiar el shader
	public Material[] materialsToChange;
	
	//Lista de referencias para guardar los shader originales de los materiales
	private List<Shader> shaderList; // uso para guardar los cahders originales de los materiales, uso una lista que es como un array
	
	// Variable para activar el script desde la escena MainMenu
	public static bool scriptConfiguracionLoaded; 
	
	public static Configuracion ConfiguracionScript;

	public static int tipoCalidad;
	
	public static int quality;
	
	public static int qualityAux;
	
	//Variables para guardar shaders
	private Shader shaderReflective;
	
	private Shader shaderSpecular;
	
	private Shader shaderMDCarreteraLluvia;
	
	private Shader shaderMDCarreteraSeca;
	
	private Shader shaderDiffuse;
	
	private Shader shaderTransparent;
	
	private Shader shaderMobileBumpedSpec;

	private Shader shaderEasyWater;
	
	

	public static bool startGame = false;

	// Written around a prize's sponsorship multiplier and its word on a stage card
	public static string entradasPatrocinio = " (x";
	public static string salidaPatrocinio = ")";

	/// <summary>
	/// Shaders are looked up and the originals recorded in Awake, before Start's Optimizacion may
	/// swap them. That way RestoreShaders can put the originals back.
	/// </summary>
	void Awake()
	{
		ConfiguracionScript = this;

		//Encontramos los shaders que necesitamos// uso estos shaders para cambiar los materiales de la carroceria y de otros modelos ptra que consuman menor calidad
		FindShaders();
		startGame = true;
	}
	
	void Start()
	{
		Optimizacion();
		scriptConfiguracionLoaded = true;
	}
	
	//Funcion que calcula la calidad del movil
	public void Optimizacion()
	{

		CanvasDebug.Write("Name: "+SystemInfo.deviceName);
		CanvasDebug.Write("Model: "+SystemInfo.deviceModel);
		CanvasDebug.Write("Type: "+SystemInfo.deviceType);
		
	//para establecer la calidad de los dispositivos se debe consultar en la pagina devicespecifications
		switch (SystemInfo.deviceModel)
        {
	        case "Amazon KFJWA":
		        quality = NORMAL;
		        break;
	        
	        case "Amazon KFJWI":
		        quality = NORMAL;
		        break;
	        case "Amazon KFTT":
		        quality = NORMAL;
		        break;
	        
	        
	        case "Amazon KFOT":
		        quality = NORMAL;
		        break;
	        case "Amazon Kindle Fire":
		        quality = LOW;
		        break;
        
	        case "HTC HTC One mini":
		        quality = GREAT;
		        break;
						
			case "LGE LG-D855":
				quality = GREAT;
				break;
			
			case "samsung SM-T210":
				quality = LOW;
				break;
			case "Sony C6603":
				quality = NORMAL;
				break;
			case "LGE Nexus 4":
				quality = HIGH;
				break;

			case "LGE LG-E460":
				quality = NORMAL;
				break;

			case "Acer A1-840FHD":
				quality = NORMAL;
				break;

			
			
			default:
				
				/* Esta parte indica que si la tarjeta grafica tiene  segn 
				 * unity com la calidad "PRO" basado en el nivel de shader minimo que 
				 * tenga, entonces se hacen los siguentes calculos, pero sino se 
				 * queda la calidad "NORMAL" */
				quality = NORMAL;
				
				if(SystemInfo.graphicsShaderLevel >= 30)
				{
					//Graphics
					if (SystemInfo.processorCount >= 4)
					{
						// Both branches give 3, so any GPU memory of 128 MB or more means GREAT.
						if (SystemInfo.graphicsMemorySize >= 175)
						{
							quality = GREAT;
							
						}
						else if (SystemInfo.graphicsMemorySize >= 128)
						{
							quality = GREAT;
							
						}
						else {
							
							quality = NORMAL;
						}
						
						
					}
					else if (SystemInfo.processorCount == 2)
					{
						//2 cors > 1 Ghz
						if (SystemInfo.graphicsMemorySize >= 256)
						{
							quality = NORMAL;
							
						}
					}
				}
				else
				{
					// Mobile

					
					
					quality = NORMAL;
					
				}
				
				break;
        }
		
		// Only the lowest level swaps shaders. Higher levels leave the materials untouched.
		if (quality == LOW)
		{
			//cambio el shader y mas abajo modifico el color color new uity colol) tengo q hacerlo ipor cada color q tenogan en mi escena, que muelestia
			ChangeShaders();
		}
		
		// qualityAux keeps the auto-detected level.
		qualityAux = quality;
	}
	
	
	public void SetShaders()
	{
		if (quality == LOW)
		{
			ChangeShaders();
		}
		else
		{
			RestoreShaders();
		}
	}
	
	
	
	/*Esta funcion se encarga de cambiar todos los shaders de los materiales de la lista
	 * por otros basicos que los moviles y tablets no tengan ningun problema*/
	public void ChangeShaders()
	{
		Debug.Log("Cambiando shaders");
		
		for (int r = 0; r < materialsToChange.Length; r++)
		{
			//Guardamos el shader original antes de cambiarlo
			shaderList.Add(materialsToChange[r].shader);
			
			if(materialsToChange[r].shader == shaderReflective|| materialsToChange[r].shader == shaderSpecular||materialsToChange[r].shader == shaderMobileBumpedSpec)
			{
				materialsToChange[r].shader = shaderDiffuse;
			}
			else if(materialsToChange[r].shader == shaderEasyWater)
			{
				// Transparente en vez de Reflective
				materialsToChange[r].shader = shaderTransparent;
				
				//Cambiamos el color para que no se vea tan oscuro
				materialsToChange[r].color = new Color(0f,0.84f,0.84f,0.5f);
				
			}
			else if(materialsToChange[r].shader == shaderMDCarreteraLluvia || materialsToChange[r].shader == shaderMDCarreteraSeca)
			{
				// The road texture is read before the shader swap, because the diffuse shader has
				// no _MainTex1 property to read from afterwards.
				Texture2D textura1 = materialsToChange[r].GetTexture("_MainTex1") as Texture2D;
				materialsToChange[r].shader = shaderDiffuse;
				materialsToChange[r].color = new Color (0.5f,0.5f,0.5f,1.0f);
				
				//Referiencio el material a la textura original si es que esta usaba la textura _MainTex1
				materialsToChange[r].SetTexture("_MainTex",textura1);
				
			}
		}
	}
	
	//Funcion que se encarga de devolver cada material a su shader original
	public void RestoreShaders()
	{
		// Relies on shaderList entries lining up with materialsToChange by index. Materials whose
		// original shader is not one of the known ones are left as they are, and any color changes
		// stay.
		for (int s = 0; s < materialsToChange.Length; s++)
		{
			if(shaderList[s] == shaderReflective)
			{
				materialsToChange[s].shader = shaderReflective;
			}
			else if(shaderList[s] == shaderSpecular)
			{
				materialsToChange[s].shader = shaderSpecular;
			}
			else if(shaderList[s] == shaderMobileBumpedSpec)
			{
				materialsToChange[s].shader = shaderMobileBumpedSpec;
			}
			else if(shaderList[s] == shaderEasyWater)
			{
				materialsToChange[s].shader = shaderEasyWater;
			}
			//Shaders MiniDrivers
			else if(shaderList[s] == shaderMDCarreteraLluvia)
			{
				materialsToChange[s].shader = shaderMDCarreteraLluvia;
			}
			else if(shaderList[s] == shaderMDCarreteraSeca)
			{
				materialsToChange[s].shader = shaderMDCarreteraSeca;
			}
		}
	}
	
	//Funcion que se encarga de rellenar las variables con los shaders que sabemos que van a cambiar
	private void FindShaders()
	{
		shaderReflective = Shader.Find("Reflective/Specular"); // aqui referencio los shaders de la escena, no el asset shader
		
		shaderSpecular = Shader.Find("Specular");
		
		shaderMDCarreteraLluvia = Shader.Find("MiniDrivers/Carretera_Lluvia");
		shaderMDCarreteraSeca = Shader.Find("MiniDrivers/Carretera_Seca");
		
		shaderDiffuse = Shader.Find("Diffuse");
		
		shaderTransparent = Shader.Find("Transparent/Diffuse");
		
		shaderMobileBumpedSpec = Shader.Find("Mobile/Bumped Specular");
		
		shaderEasyWater = Shader.Find("EWater/Reflective/EW14_C_TT_B_D_FO_R");
		
		shaderList = new List<Shader>();
		
		for (int z = 0; z < materialsToChange.Length; z++)
		{
			shaderList.Add(materialsToChange[z].shader);
		}
		
	}
	
	
	/// <summary>
	/// Saves the chosen level, fixes the shaders, then applies the Unity quality level. qual must
	/// be a valid quality index from 0 to 3.
	/// </summary>
	public void ChangeQuality(int qual)
	{
		quality = qual;
		GetSetPlayerPrefs.SetGenericPlayerPref("Calidad_Grafica", quality);
		SetShaders();
		QualitySettings.SetQualityLevel(quality,true);
	}
}
