using UnityEngine;

/// <summary>
/// Camara de la intro: mira al coche del jugador (target, puesto por RaceManager) hasta que se
/// toca para empezar. campos guarda la posicion de la camara exterior que SmoothFollow publica y
/// carComponent.changeCam lee.
/// </summary>
public class CamaraWOw : MonoBehaviour
{
	public static Vector3 campos;
	public GameObject target;

	void LateUpdate ()
	{
		if (target != null)
		{
			transform.LookAt(target.transform);
		}
	}
}
