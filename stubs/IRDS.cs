// Stands in for the IRDS racing system (race statistics, level-load settings, AI drivers, car input):
// plain state the host sets; the input setters store their values.
using UnityEngine;

public class IRDSStatistics : MonoBehaviour
{
	// Host-set race state, read through the static getters.
	public static IRDSCarControllerAI currentCar;
	public static bool canRace;
	public static int totalLaps;
	public static bool GO;
	// Host-set: every driver in the race (the player's car included).
	public IRDSCarControllerAI[] drivers = new IRDSCarControllerAI[0];

	public static IRDSCarControllerAI GetCurrentCar()
	{
		return currentCar;
	}

	public static bool GetCanRace()
	{
		return canRace;
	}

	public static void SetCanRace(bool value)
	{
		canRace = value;
	}

	public static int GetTotalLaps()
	{
		return totalLaps;
	}

	public IRDSCarControllerAI[] GetAllDrivers()
	{
		return drivers;
	}
}

public class IRDSLevelLoadVariables : MonoBehaviour
{
	public string selectedCar = "";
	public GameObject[] CarsForRace = new GameObject[0];
}

// A driver's car: name (of the prefab, without "(Clone)"), lap, position, lap time, end of race, wrong way.
public class IRDSCarControllerAI : MonoBehaviour
{
	public string carName = "";
	public int racePosition;
	public int lap;
	public float currentLapTime;
	public bool endRace;
	public bool wrongWay;
	public float respawnTimer;

	public string GetCarName()
	{
		return carName;
	}

	public int GetLap()
	{
		return lap;
	}

	public float GetCurrentLapTime()
	{
		return currentLapTime;
	}

	public bool GetEndRace()
	{
		return endRace;
	}

	public bool GetWrongWay()
	{
		return wrongWay;
	}

	public void SetRespawnTimer(float seconds)
	{
		respawnTimer = seconds;
	}
}

public class IRDSCarControllInput : MonoBehaviour
{
	public float throttleInput;
	public float brakeInput;
	public float handBrakeInput;

	public void setThrottleInput(float value)
	{
		throttleInput = value;
	}

	public void setBrakeInput(float value)
	{
		brakeInput = value;
	}

	public void setHandBrakeInput(float value)
	{
		handBrakeInput = value;
	}
}

public class IRDSCarControllInputEdys : MonoBehaviour
{
	public bool estoyDesviandome;
}
