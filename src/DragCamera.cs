using UnityEngine;

/// <summary>
/// Camera of the car selection scene. A sideways drag moves it along the cars, as in
/// CameraMainMenu, except while a car is being touched or a shop is open; touching a car
/// chooses it for the race.
/// </summary>
public class DragCamera : MonoBehaviour
{
	[Range(0.01f, 1f)]
	public float xSpeed = 0.5f;

	[Range(0.01f, 10f)]
	public float smoothTime = 2f;

	public float limiteIzquierda;
	public float limiteDerecha;

	private float velocityX;

	private bool enBoton;

	void Update()
	{
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved && !enBoton)
		{
			// Inverted as in a swipe: dragging left moves the camera right.
			velocityX += xSpeed * -Input.GetAxis("Mouse X");
		}
		velocityX = Mathf.Lerp(velocityX, 0f, Time.deltaTime * (smoothTime / 2.5f));
		float x = Mathf.Clamp(transform.position.x + velocityX, limiteIzquierda, limiteDerecha);
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Sent by Boton when a car is released: the car named by its root object races, found there
	/// as "name(Clone)".
	/// </summary>
	public void Seleccionado(string nombre)
	{
		IRDSLevelLoadVariables levelLoad = FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		levelLoad.selectedCar = nombre;
		FadeScenes.FadeScenesscript.fadein("GAME_MANAGER");
	}

	/// <summary>
	/// Sent by Boton when a car is pressed, so the touch does not drag the camera.
	/// </summary>
	public void Estoy_EnBoton()
	{
		enBoton = true;
	}

	/// <summary>
	/// A shop window opened over the cars: the camera stops, glide included.
	/// </summary>
	public void CompraActivada()
	{
		enabled = false;
	}

	public void CompraDesactivada()
	{
		enabled = true;
	}
}
