using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour
{
	public float linkSpeed;

	private void Update()
	{
		// Alpha is rounded to 0 or 1, so the text blinks on and off instead of fading; unscaled
		// time keeps it blinking while the game is paused.
		base.gameObject.GetComponent<Text>().color = new Color(base.gameObject.GetComponent<Text>().color.r, base.gameObject.GetComponent<Text>().color.g, base.gameObject.GetComponent<Text>().color.b, Mathf.Round(Mathf.PingPong(Time.unscaledTime * linkSpeed, 1f)));
	}
}
