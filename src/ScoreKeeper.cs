using UnityEngine;

public class ScoreKeeper : MonoBehaviour {
	string playerName = string.Empty;
	int score;
	float time;
	int maxCombo;
	int gamemode;
	bool showResults = false;

	GUIStyle textStyle;

	void Start () {
		// Kept across levels like GameHelper, so the name set in the menu is still here in the level.
		DontDestroyOnLoad(gameObject);
		textStyle = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveTextStyle();
	}

	public void SetPlayerName(string nimi){
		playerName = nimi;
	}

	public void ReceiveScoreInfo(int rscore, float rtime, int rmaxCombo, int rgamemode){
		score = rscore;
		time = rtime;
		maxCombo = rmaxCombo;
		gamemode = rgamemode;
		showResults = true;
	}

	/// <summary>
	/// The results stay on screen until the next level loads.
	/// </summary>
	void OnLevelWasLoaded(){
		showResults = false;
	}

	void OnGUI () {
		if(showResults){
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/3, 300, 30), playerName, textStyle);
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/3 + 30, 300, 30), "Mode: " + gamemode, textStyle);
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/3 + 60, 300, 30), "Score: " + score, textStyle);
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/3 + 90, 300, 30), "Time: " + (int)time, textStyle);
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/3 + 120, 300, 30), "Max combo: " + maxCombo, textStyle);
		}
	}
}
