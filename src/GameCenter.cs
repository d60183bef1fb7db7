using UnityEngine;
using GooglePlayGames;

public class GameCenter : MonoBehaviour {

	string LeaderBoardID = "LEADERBOARD_ID_PLACEHOLDER";

	bool Conectado;
	public static GameCenter GameCenterScript;

	void Awake()
	{
		DontDestroyOnLoad (transform.gameObject);
		GameCenterScript = this;
	}

	void Start () 
	{
		#if UNITY_ANDROID
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		#endif
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				Conectado = true;
				Debug.Log ("Conectado correctamente a Google Play Games");

			} else {
				
				Debug.Log ("Fallo al Autentificar a Google Play Games");
			}

		});
	}

	public void Report_LeaderBoard(long score)
	{
		if (Conectado == true) {
			Social.ReportScore (score, LeaderBoardID, (bool success) => {
				if (success) {
					Debug.Log ("Score de: "+score+" enviado correctamente a Google Play Games");
				} else {
					Debug.Log ("Fallo al enviar Score a Google Play Games");
				}
			});
		}
	}
	public void Ver_leaderBoard()
	{
		if (Conectado == true) {
			Social.ShowLeaderboardUI ();
		}
	}

}
