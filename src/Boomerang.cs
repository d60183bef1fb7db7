using UnityEngine;

/// <summary>
/// Boomerang lanzado por carComponent: vuela hacia Target a vel_pos unidades por segundo (recto,
/// en la direccion de salida, si no hay Target) y gira vel_rot vueltas por segundo. El golpe lo
/// da RotaBoomerang.
/// </summary>
public class Boomerang : MonoBehaviour
{
	public GameObject Target;
	public float vel_pos;
	public float vel_rot;
	Vector3 direccion;

	void Start ()
	{
		direccion = transform.TransformDirection(Vector3.forward);
	}

	void Update ()
	{
		if (Target != null)
		{
			Vector3 hastaTarget = Target.transform.position - transform.position;
			if (hastaTarget.magnitude > 0f)
			{
				direccion = hastaTarget * (1f / hastaTarget.magnitude);
			}
		}
		transform.position += direccion * vel_pos * Time.deltaTime;
		transform.Rotate(0, vel_rot * 360f * Time.deltaTime, 0);
	}
}
