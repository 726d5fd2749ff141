using UnityEngine;

public class ScoreHover : MonoBehaviour {
	Vector2 paikka;
	string teksti = string.Empty;
	float aikaa;
	GUIStyle scoreStyle;

	/// <summary>
	/// Called right after Instantiate, before Start, so everything is set here. Screen y runs up
	/// and GUI y down, so y is flipped.
	/// </summary>
	public void DisplayScore(Vector2 screenPos, string text, float seconds){
		paikka = new Vector2(screenPos.x, Screen.height - screenPos.y);
		teksti = text;
		aikaa = seconds;
		scoreStyle = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveScoreStyle();
	}

	void Update () {
		aikaa -= Time.deltaTime;
		if(aikaa <= 0){
			Destroy(gameObject);
		}
	}

	void OnGUI () {
		GUI.Label(new Rect(paikka.x, paikka.y, 100, 50), teksti, scoreStyle);
	}
}
