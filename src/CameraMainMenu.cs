/*
 * Moves a menu camera along x between stage slots spaced distanceBetweenStages apart. Each Update
 * adds touch-drag velocity that decays, clamps x to the first and last slot, and steps toward a
 * neighbouring slot when an arrow flag is set. It then eases onto the nearest slot, and once it
 * rests exactly on that slot it publishes the index to LoadParameters or LoadCampeonatos.
 * ShowStages keeps only nearby stages active, using static lists and numStages that are shared
 * with the stage loaders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraMainMenu : MonoBehaviour
{
	/// <summary>
	/// Used as the largest step per frame in MoveNext and MovePrevious; against StopCamera's 0.25
	/// pull back, the camera nets 0.3 per frame until it passes the midpoint between slots.
	/// </summary>
	private const float TIME_CHANGE_LEFT_RIGHT = 0.55f;

	private GameObject canvasObject;

	private float velocityX;

	private Touch touch;

	private bool clickLeft;

	private bool clickRight;

	[Range(2f, 8f)]
	public float distanceBetweenStages = 4.5f;

	[Range(0.01f, 1f)]
	public float xSpeed = 0.5f;

	[Range(0.01f, 10f)]
	public float smoothTime = 2f;

	[Range(0.01f, 1f)]
	public float rangeToStop = 2f;

	[Range(0.01f, 1f)]
	public float rangeToShowMenu = 0.05f;

	[Range(1f, 20f)]
	public float timeToReposition = 10f;

	[Range(1f, 5f)]
	public float speedAnimation = 3f;

	public bool levelIsTorneos;

	public bool levelIsCampeonatos;

	public int stagesToShow;

	public static CameraMainMenu CameraMainMenuScript;

	public static int numStages;

	public static List<GameObject> buttons;

	public static List<GameObject> stages;

	public static List<GameObject> cups;

	private float posicionNavigator;

	private GameObject button;

	private string buttonPath;

	private void Awake()
	{
		CameraMainMenuScript = this;
		if (levelIsTorneos)
		{
			canvasObject = GameObject.Find("Canvas/CanvasGroup");
		}
	}

	private void Start()
	{
		// Replaces the shared lists, so anything added to them before this Start runs is lost.
		stages = new List<GameObject>();
		buttons = new List<GameObject>();
		cups = new List<GameObject>();
	}

	private void Update()
	{
		// PlaceCamera clears this flag, so placement happens once per load.
		if (LoadParameters.parametersAreLoaded)
		{
			PlaceCamera();
		}
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				touch = Input.GetTouch(0);
				MoveCamera();
			}
		}
		// The visible window follows the nearest slot; campeonatos mode passes cups and torneos
		// mode passes stages.
		ShowStages(Mathf.RoundToInt(transform.position.x / distanceBetweenStages), !levelIsTorneos ? cups : stages);
		// Drag velocity decays toward zero; with smoothTime 2 the lerp factor is 0.8 times
		// deltaTime.
		velocityX = Mathf.Lerp(velocityX, 0f, Time.deltaTime * (smoothTime / 2.5f));
		transform.position += new Vector3(velocityX, 0f, 0f);
		if (transform.position.x < 0f)
		{
			transform.position = new Vector3(0f, 0f, 0f);
		}
		if (transform.position.x > (numStages - 1) * distanceBetweenStages)
		{
			transform.position = new Vector3((numStages - 1) * distanceBetweenStages, 0f, 0f);
		}
		// CameraMoveRight sets clickLeft, which advances to the next slot; CameraMoveLeft sets
		// clickRight.
		if (clickLeft)
		{
			MoveNext();
		}
		if (clickRight)
		{
			MovePrevious();
		}
		StopCamera();
	}

	private void ShowStages(int pos, List<GameObject> scenarios)
	{
		// Active window is pos ± stagesToShow, clamped to the list. The upper bound can equal
		// Count, and the i <= last check stays within range only because the loop stops at Count.
		int first = pos - stagesToShow;
		int last = pos + stagesToShow;
		if (first < 0)
		{
			first = 0;
		}
		if (last > scenarios.Count)
		{
			last = scenarios.Count;
		}
		for (int i = 0; i < scenarios.Count; i++)
		{
			if (i >= first && i <= last)
			{
				// Only the centred slot's button gets posIni false in torneos mode, and only the
				// centred cup gets moveCup true in campeonatos mode.
				if (levelIsTorneos)
				{
					if (i == pos)
					{
						buttons[i].GetComponent<Animator>().SetBool("posIni", false);
					}
					else
					{
						buttons[i].GetComponent<Animator>().SetBool("posIni", true);
					}
				}
				if (levelIsCampeonatos)
				{
					if (i == pos)
					{
						cups[i].GetComponent<Animator>().SetBool("moveCup", true);
					}
					else
					{
						cups[i].GetComponent<Animator>().SetBool("moveCup", false);
					}
				}
				scenarios[i].SetActive(true);
			}
			else
			{
				scenarios[i].SetActive(false);
			}
		}
	}

	private void PlaceCamera()
	{
		LoadParameters.parametersAreLoaded = false;
		// Index of the last stage with stars; it stays 0 when no stage has any.
		int lastWithStars = 0;
		if (levelIsTorneos && Configuracion.startGame)
		{
			Debug.Log("Situo la camara");
			for (int i = 0; i < LoadParameters.numStages; i++)
			{
				if (LoadParameters.numStars[i] > 0)
				{
					lastWithStars = i;
				}
			}
			Debug.Log("LastWithStars: " + lastWithStars);
			// With no stars the camera starts at slot 0. With stars on the last stage it goes to
			// the first starless stage, or to slot 0 if there is none. Otherwise it goes one past
			// the last starred stage, e.g. index 2 with spacing 4.5 gives x 13.5.
			if (lastWithStars == 0 && LoadParameters.numStars[0] == 0)
			{
				transform.position = new Vector3(0f, 0f, 0f);
			}
			else if (lastWithStars == LoadParameters.numStages - 1)
			{
				for (int j = 0; j < LoadParameters.numStages; j++)
				{
					if (LoadParameters.numStars[j] == 0)
					{
						transform.position = new Vector3(j * distanceBetweenStages, 0f, 0f);
						break;
					}
					transform.position = new Vector3(0f, 0f, 0f);
				}
			}
			else
			{
				transform.position = new Vector3((lastWithStars + 1) * distanceBetweenStages, 0f, 0f);
			}
		}
		else
		{
			transform.position = new Vector3(GameManager.posCamaraActualTorneo * distanceBetweenStages, 0f, 0f);
		}
	}

	private void MoveCamera()
	{
		// Pointer motion is negated, so dragging right scrolls toward lower slots; the canvas
		// hides during the drag.
		velocityX += xSpeed * -Input.GetAxis("Mouse X");
		if (levelIsTorneos)
		{
			canvasObject.GetComponent<Animator>().SetBool("showCanvas", false);
		}
	}

	private void StopCamera()
	{
		// E.g. x 5.0 with spacing 4.5 rounds 1.11 to slot 1 at x 4.5, which is reached in two 0.25
		// steps.
		float nearestSlotX = Mathf.RoundToInt(transform.position.x / distanceBetweenStages) * distanceBetweenStages;
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(nearestSlotX, 0f, 0f), 0.25f);
		// Nothing is committed until x equals the slot exactly; after that, the code below repeats
		// on every frame the camera rests there.
		if (transform.position != new Vector3(nearestSlotX, 0f, 0f))
		{
			return;
		}
		if (levelIsTorneos)
		{
			// The slot index becomes the selected stage and is written out, then the canvas and
			// that stage's button (named with numStage plus one) animate in.
			LoadParameters.numStage = (int)(nearestSlotX / distanceBetweenStages);
			LoadParameters.LoadParametersScript.WriteParameters(LoadParameters.numStage);
			canvasObject.GetComponent<Animator>().SetBool("showCanvas", true);
			canvasObject.GetComponent<Animator>().speed = speedAnimation;
			buttonPath = "Stage_" + (LoadParameters.numStage + 1) + "/Parrilla/Terrain/Frontal/Button";
			button = GameObject.Find(buttonPath);
			button.GetComponent<Animator>().SetBool("buttonOut", true);
			button.GetComponent<Animator>().SetBool("posIni", false);
			ShowStages(LoadParameters.numStage, stages);
		}
		if (levelIsCampeonatos)
		{
			LoadCampeonatos.numChampionship = (int)(nearestSlotX / distanceBetweenStages);
		}
	}

	private void MoveNext()
	{
		if (levelIsTorneos)
		{
			// At the last slot there is no next one, so the camera snaps back to the slot of the
			// committed numStage and the click ends.
			if (transform.position == new Vector3(distanceBetweenStages * (LoadParameters.numStages - 1), 0f, 0f))
			{
				transform.position = new Vector3(distanceBetweenStages * LoadParameters.numStage, 0f, 0f);
				clickLeft = false;
			}
			else
			{
				canvasObject.GetComponent<Animator>().SetBool("showCanvas", false);
				// numStage only changes when StopCamera rests on a slot, so this target stays
				// fixed during the move.
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(distanceBetweenStages * (LoadParameters.numStage + 1), 0f, 0f), TIME_CHANGE_LEFT_RIGHT);
				if (transform.position == new Vector3(distanceBetweenStages * (LoadParameters.numStage + 1), 0f, 0f))
				{
					clickLeft = false;
				}
			}
		}
		if (levelIsCampeonatos)
		{
			if (transform.position == new Vector3(distanceBetweenStages * (LoadCampeonatos.numChampionships - 1), 0f, 0f))
			{
				transform.position = new Vector3(distanceBetweenStages * LoadCampeonatos.numChampionship, 0f, 0f);
				clickLeft = false;
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(distanceBetweenStages * (LoadCampeonatos.numChampionship + 1), 0f, 0f), TIME_CHANGE_LEFT_RIGHT);
				if (transform.position == new Vector3(distanceBetweenStages * (LoadCampeonatos.numChampionship + 1), 0f, 0f))
				{
					clickLeft = false;
				}
			}
		}
	}

	private void MovePrevious()
	{
		// At slot 0 there is no previous slot, so the click is simply cleared.
		if (transform.position == new Vector3(0f, 0f, 0f))
		{
			transform.position = new Vector3(0f, 0f, 0f);
			clickRight = false;
		}
		else
		{
			if (levelIsTorneos)
			{
				canvasObject.GetComponent<Animator>().SetBool("showCanvas", false);
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(distanceBetweenStages * (LoadParameters.numStage - 1), 0f, 0f), TIME_CHANGE_LEFT_RIGHT);
				if (transform.position == new Vector3(distanceBetweenStages * (LoadParameters.numStage - 1), 0f, 0f))
				{
					clickRight = false;
				}
			}
			if (levelIsCampeonatos)
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(distanceBetweenStages * (LoadCampeonatos.numChampionship - 1), 0f, 0f), TIME_CHANGE_LEFT_RIGHT);
				if (transform.position == new Vector3(distanceBetweenStages * (LoadCampeonatos.numChampionship - 1), 0f, 0f))
				{
					clickRight = false;
				}
			}
		}
	}

	/// <summary>
	/// Sets clickRight, which MovePrevious handles on later frames until the previous slot is
	/// reached.
	/// </summary>
	public void CameraMoveLeft()
	{
		AudioManager.AudioM.PlayAudio("Click", 1f, 1f);
		clickRight = true;
	}

	public void CameraMoveRight()
	{
		AudioManager.AudioM.PlayAudio("Click", 1f, 1f);
		clickLeft = true;
	}
}
