// Stands in for the vehicle physics package (CarControl, CarSound, CarMain): plain state only, no simulation.
using UnityEngine;

[System.Serializable]
public class CarFrictionCurve
{
	public float grip = 1000f;
	public float drift = 500f;
}

public class CarControl : MonoBehaviour
{
	public float velocidad;
	public float maxSpeed = 60f;
	public float motorPerformancePeak = 5800f;
	public float steerInput;
	public CarFrictionCurve ForwardWheelFriction = new CarFrictionCurve();
	public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();
}

public class CarSound : MonoBehaviour
{
	public AudioSource EngineAudio;
	public AudioSource SkidAudio;
	public float impactMinVolume = 0.1f;
	public float impactMaxVolume = 1f;

	// The package makes its own audio sources when none are set.
	void Awake()
	{
		if (EngineAudio == null)
		{
			EngineAudio = gameObject.AddComponent<AudioSource>();
		}
		if (SkidAudio == null)
		{
			SkidAudio = gameObject.AddComponent<AudioSource>();
		}
	}
}

// The on-screen controls' virtual inputs and the surface the player's car is on.
public class CarMain : MonoBehaviour
{
	public static float virtual_up;
	public static float virtual_left;
	public static float virtual_right;
	public static bool enCesped;
	public static bool enAgua;
}
