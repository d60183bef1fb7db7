/*
 * Flashes a UI Text by setting its alpha to 0 or 1 from a rounded ping-pong of unscaled time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour
{
	public float linkSpeed;

	private void Update()
	{
		GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, Mathf.Round(Mathf.PingPong(Time.unscaledTime * linkSpeed, 1f)));
	}
}
