/*
 * Nudges the object's local x once at start according to screen aspect ratio: +0.41 for ratios
 * 1.2–1.35, +0.28 for 1.4–1.45, and nothing for 1.6–1.75 or any other ratio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Circuits : MonoBehaviour
{
	private float ratio;

	private void Start()
	{
		ratio = (float)Screen.width / Screen.height;
		if (ratio >= 1.2f && ratio <= 1.35f)
		{
			transform.localPosition += new Vector3(0.41f, 0f, 0f);
		}
		else if (ratio >= 1.4f && ratio <= 1.45f)
		{
			transform.localPosition += new Vector3(0.28f, 0f, 0f);
		}
		else if (ratio >= 1.6f && ratio <= 1.75f)
		{
			transform.localPosition += new Vector3(0f, 0f, 0f);
		}
	}
}
