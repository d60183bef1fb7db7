using UnityEngine;

/// <summary>
/// Mancha de aceite soltada por carComponent.Oil, que le manda el nivel por SendMessage: crece por
/// el factor de tamanyo y desaparece pasados los segundos indicados.
/// </summary>
public class aceite : MonoBehaviour
{
	public void nivelAceite_Size (float tamanyo)
	{
		transform.localScale = transform.localScale * tamanyo;
	}

	public void nivelAceite_Time (float segundos)
	{
		Destroy(gameObject, segundos);
	}
}
