using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen debug log: Write adds a line to the scene's debug text, when the scene has one, and
/// logs it.
/// </summary>
public class CanvasDebug : MonoBehaviour
{
	private static CanvasDebug canvasDebug;

	public Text texto;

	void Awake ()
	{
		canvasDebug = this;
	}

	public static void Write (string linea)
	{
		Debug.Log (linea);
		if (canvasDebug != null)
		{
			canvasDebug.texto.text += linea + "\n";
		}
	}
}
