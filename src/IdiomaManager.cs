/*
 * Fills the static Idioma dictionary at Awake from a Resources text asset: "es" when the system
 * language is Spanish, "en" otherwise. It then sets scriptIdiomaManagerLoaded.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using System;

public class IdiomaManager : MonoBehaviour {

	public static Dictionary<string,string> Idioma =  new Dictionary<string,string>();

	TextAsset textFile;
	StringReader tr;

	public static bool scriptIdiomaManagerLoaded;
	
	void Awake () {
		string aux = Application.systemLanguage.ToString();
		Debug.Log ("Lenguaje: " + aux);
		if (aux == "Spanish") {
			textFile = Resources.Load ("es") as TextAsset;
		} else {
			textFile = Resources.Load ("en") as TextAsset;
		}
		tr = new StringReader (textFile.text);
		CargaIdioma ();
		scriptIdiomaManagerLoaded = true;
	}

	void Update () {
	
	}


	/// <summary>
	/// Parses only lines that begin with a double quote. Example: "Hola" = "Hi"; loses its quotes
	/// and semicolon, splits on '=', has spaces stripped from the key and the leading space dropped
	/// from the value, giving Hola → Hi. Because the dictionary is static, the first occurrence of
	/// a key wins across all loads.
	/// </summary>
	void CargaIdioma(){
		String line;
		while ((line = tr.ReadLine ()) != null) {
			if (line.Length > 0 && line [0] == '"') {
				line = line.Replace ("\"", string.Empty);
				line = line.Replace (";", string.Empty);
				string[] valores = line.Split ("="[0]);
				valores [0] = valores [0].Replace (" ", string.Empty);
				valores [1] = valores [1].Substring (1, valores [1].Length - 1);
				if (!Idioma.ContainsKey (valores [0])) {
					Idioma.Add (valores [0], valores [1]);
				}
			}
		}
		tr.Close ();
	}
}
