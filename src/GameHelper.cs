/*
 * Holds the GUI styles assigned to this object and hands them out through getters. Other scripts
 * find the object named "GameHelper" and fetch what they need; the endless handler reads the
 * typing, time and score styles in its Start.
 */
using UnityEngine;

public class GameHelper : MonoBehaviour {
	
	public GUIStyle timeStyle;
	public GUIStyle scoreStyle;
	public GUIStyle targetStyle;
	public GUIStyle typingStyle;
	public GUIStyle textStyle;
	public GUIStyle twoLineTarget;
	public GUIStyle scrollerStyle;
	public GUIStyle nameDisplayStyle;

	// Use this for initialization
	void Start () {
		// Keeps this object, and its styles, alive when later levels load.
		DontDestroyOnLoad(gameObject);
	}
	public GUIStyle giveNameStyle(){
		return nameDisplayStyle;
	}

	public GUIStyle giveScroller(){
		return scrollerStyle;
	}

	public GUIStyle giveTwoLine(){
		return twoLineTarget;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public GUIStyle giveTextStyle(){
		return textStyle;
	}
	
	public GUIStyle giveTimeStyle(){
		return timeStyle;
	}

	public GUIStyle giveScoreStyle(){
		return scoreStyle;
	}

	public GUIStyle giveTargetStyle(){
		return targetStyle;
	}

	public GUIStyle giveTypingStyle(){
		return typingStyle;
	}
}
