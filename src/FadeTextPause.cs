/*
 * Shows the static txt message in one pulse. Once activo is set, each frame raises the text alpha
 * by 0.01 up to 1, then lowers it back to 0, and at that point activo clears itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeTextPause : MonoBehaviour {

	Text texto;
	public static bool activo;
	bool FadeDir;

	public static string txt = string.Empty;

	// Use this for initialization
	void Start () {
		texto = GetComponent<Text> ();
		texto.color = new Color (1, 1, 1, 0);
	}

	// Update is called once per frame
	void Update () {

		if (activo) {

			texto.text = txt;

			if (FadeDir == false) {
				Debug.Log ("Entro: "+ texto.color.a);
				Color c=texto.color;
				c.a += 0.01f;
				texto.color=c;
				if (c.a >= 1)
				{
					FadeDir=true;
				}
			} else {
				Color c=texto.color;
				c.a -= 0.01f;
				texto.color=c;
				if (c.a <=0)
				{
					FadeDir=false;
					activo = false;
				}
			}
		}
	} 

}
