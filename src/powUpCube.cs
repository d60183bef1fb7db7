/*
 * A power-up pickup box. When an object on layer 31 or 8 enters its trigger, it plays the pickup
 * sound, hides its visuals and disables its own collider, then shows them again after three
 * seconds. Update enables the pickup AudioSource only while sound is on, and SonidoPw plays the
 * clip for a given power-up index.
 */
using UnityEngine;
using System.Collections;

public class powUpCube : MonoBehaviour 
{
	RaceManager raceMan;
	public Transform frame;
	public Transform questionMark;
	public Transform shadow;
	
	public ParticleSystem glowFx;
	public Collider powUpCollider;

	public AudioSource powCogido;
	public Transform esferaPow;
	
	public AudioClip impactosMuro;
	public AudioClip[] PwSounds;
	
	// Use this for initialization
	void Start () 
	{
		raceMan = GameObject.Find("Logica_Juego/RaceManager").GetComponent<RaceManager>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
			if(GameManager.Sonido_Status)
			{
				powCogido.enabled=true;
			}else{
				powCogido.enabled=false;
			}


	}





	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 31 || other.gameObject.layer == 8)
		{
			powCogido.Play ();

			// Disabling the collider here stops further triggers during the three-second wait.
			swichPowUp(false);
			StartCoroutine(RespawnPowUp());
		}
	}
	
	void swichPowUp(bool estado)
	{
		frame.renderer.enabled = estado;
		questionMark.renderer.enabled = estado;
		powUpCollider.enabled = estado;
		shadow.renderer.enabled = estado;
		esferaPow.gameObject.SetActive(estado);

		
		if (estado == false)
		{
			glowFx.Stop();
		}
		else 
		{
			glowFx.Play();
		}
	}
	
	/// <summary>
	/// Waits three seconds, then restores the renderers, the collider, the sphere and the glow
	/// effect.
	/// </summary>
	IEnumerator RespawnPowUp()
	{
		yield return new WaitForSeconds(3.0f);
		swichPowUp(true);
	}

	/// <summary>
	/// pwi indexes PwSounds directly, so it must be between 0 and the array length minus one.
	/// </summary>
	public void SonidoPw(int pwi)
	{
		Debug.Log("PwUpindex: " + pwi);
		// Plays only when Sonido_Status is true, as in Update.
		if(GameManager.Sonido_Status)
		{
			audio.clip = PwSounds[pwi];
			audio.Play();
		}
	}


}
