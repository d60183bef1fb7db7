using UnityEngine;

/// <summary>
/// Music and sound effects of the whole game. The startup scene's instance is kept across scenes;
/// an instance in a later scene destroys itself. Clips are found by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager AudioM;

	public AudioClip[] clips = new AudioClip[0];

	private AudioSource efectos;
	private AudioSource musica;
	private AudioListener oido;
	private bool musicaPausada;

	void Awake ()
	{
		if (AudioM != null && AudioM != this)
		{
			Destroy (gameObject);
			return;
		}
		AudioM = this;
		DontDestroyOnLoad (gameObject);

		efectos = gameObject.AddComponent<AudioSource> ();
		musica = gameObject.AddComponent<AudioSource> ();
		musica.loop = true;
		oido = gameObject.AddComponent<AudioListener> ();
	}

	AudioClip Clip (string nombre)
	{
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i].name == nombre)
			{
				return clips[i];
			}
		}
		return null;
	}

	public void PlayAudio (string nombre, float volumen, float pitch)
	{
		if (GameManager.Sonido_Status)
		{
			efectos.pitch = pitch;
			efectos.PlayOneShot (Clip (nombre), volumen);
		}
	}

	/// <summary>
	/// Starts the named music, unless it is already the one playing or paused (ResumeMusic
	/// carries on a paused one).
	/// </summary>
	public void PlayMusic (string nombre, float volumen, float pitch)
	{
		AudioClip clip = Clip (nombre);
		if (GameManager.Musica_Status && (musica.clip != clip || (!musica.isPlaying && !musicaPausada)))
		{
			musica.clip = clip;
			musica.volume = volumen;
			musica.pitch = pitch;
			musica.Play ();
			musicaPausada = false;
		}
	}

	// Stopping and pausing act whatever the music setting: turning the music off pauses it.
	public void StopMusic ()
	{
		musica.Stop ();
		musicaPausada = false;
	}

	public void PauseMusic ()
	{
		if (musica.isPlaying)
		{
			musica.Pause ();
			musicaPausada = true;
		}
	}

	public void ResumeMusic ()
	{
		if (GameManager.Musica_Status && musicaPausada)
		{
			musica.Play ();
			musicaPausada = false;
		}
	}

	public void PitchMusic (float pitch)
	{
		if (GameManager.Musica_Status)
		{
			musica.pitch = pitch;
		}
	}

	public void DisableListener ()
	{
		oido.enabled = false;
	}
}
