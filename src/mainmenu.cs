/*
 * Runs the title menu. Start loads or makes up the player name and gets the text styles and sounds
 * from other scene objects. Update reads keys to move between screens, and OnGUI draws the screen
 * that the flags nameEntry, showInfo, showWeb and selectDif select. menuPage indexes menuOptions
 * on the main screen and difficulty while selectDif is set. A coroutine downloads a message of the
 * day into a ticker that Update moves left and OnGUI wraps back to the right.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {
	public Texture2D bottomBar;
	public Texture2D meatgrinderRoller;
	public Texture2D slideBG;
	public Texture2D topBar;
	public Texture2D[] menuOptions;
	public Texture2D[] difficulty;
	public Texture2D info;
	public Texture2D getToDaWebsite;
	public Texture2D JohnnyNicePainter;

	public string endlessLevel;
	public string normalLevel;
	
	private string motd = "Fetching MOTD...";
	private string playerName;

	private System.Collections.Generic.List<string> salChar;
	private string[] sallitut = {"a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z","å","ä","ö","1","2","3","4","5","6","7","8","9","0"};

	private GUIStyle textStyle;
	private GUIStyle nameStyle;
	private GUIStyle scrollerStyle;
	/// <summary>
	/// Shared by both screens, so it must be reset to 0 whenever the screen changes: 0 to 4 on the
	/// main menu, 0 to 2 on the difficulty screen.
	/// </summary>
	private int menuPage = 0;
	private bool showInfo = false;
	private bool showWeb = false;
	private bool nameEntry = false;
	private bool selectDif = false;
	private Vector2 scrollerWidth;
	/// <summary>
	/// Starts just off the right edge and moves left in Update.
	/// </summary>
	private float scrollerX = Screen.width+5;
	/// <summary>
	/// X value the ticker must pass before it wraps. It is 0 until the download finishes, so the
	/// placeholder text restarts as soon as its left edge crosses the screen edge.
	/// </summary>
	private float resetPosition = 0.0f;
	private SoundHandler aanelo;
	private WWW soraWebGet;

	/// <summary>
	/// The yield resumes only when the request has finished. Either branch measures the new text
	/// and restarts the ticker just off the right edge.
	/// </summary>
	IEnumerator FetchMOTD() {
		soraWebGet = new WWW("http://typing.motd.example/api/motd.php?ver=5");
		yield return soraWebGet;
		
		if(soraWebGet.error != null) {
			motd = "Your Internets are busted, son";
			scrollerWidth = scrollerStyle.CalcSize(new GUIContent(motd));
			// The ticker wraps once its right edge is 10 pixels past the left edge. For text 200
			// wide it wraps when scrollerX falls below -210.
			resetPosition = (scrollerWidth.x+10f)*-1f; 
			scrollerX = Screen.width+5;
		}
		else if(soraWebGet.error == string.Empty || soraWebGet.error == null) {
			motd = soraWebGet.text;
			scrollerWidth = scrollerStyle.CalcSize(new GUIContent(motd));
			resetPosition = (scrollerWidth.x+10f)*-1f; 
			scrollerX = Screen.width+5;
		}
	}
	
	/// <summary>
	/// Runs several times a frame. It only draws; all screen changes happen in Update, apart from
	/// wrapping the ticker.
	/// </summary>
	void OnGUI() {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), slideBG, ScaleMode.StretchToFill);
		
		if(nameEntry) {
			GUI.color = new Color(1f,1f,1f,0.7f);
			GUI.Label(new Rect(Screen.width/2-170, Screen.height/3-25, 200, 25),"Enter name", textStyle);
			GUI.SetNextControlName("nimiboksi");
			// Limits the name to 16 characters. The refocus below keeps keystrokes going into this
			// box without any mouse click.
			playerName = GUI.TextField(new Rect(Screen.width/2-175, Screen.height/3, 350, 50), playerName, 16, textStyle);
			if(GUI.GetNameOfFocusedControl() != "nimiboksi")
				GUI.FocusControl("nimiboksi");
		}
		else if(!nameEntry) {
			// The main menu draws only when no other screen is active. It centres the texture for
			// the highlighted option.
			if(!showInfo && !showWeb && !selectDif) {
				GUI.DrawTexture(new Rect(0,0,topBar.width,topBar.height), topBar);
				GUI.Label(new Rect(Screen.width-320, 20, 320, 50),"Welcome, "+playerName+"!", nameStyle);
				GUI.Label(new Rect(Screen.width-320, 44, 320, 50),"Not you? Hit backspace!", nameStyle);
				GUI.DrawTexture(new Rect(0,Screen.height-bottomBar.height,bottomBar.width,bottomBar.height), bottomBar);
				
				GUI.DrawTexture(new Rect(Screen.width - meatgrinderRoller.width, Screen.height - meatgrinderRoller.height, meatgrinderRoller.width, meatgrinderRoller.height), meatgrinderRoller);
				
				GUI.DrawTexture(new Rect(Screen.width/2-menuOptions[menuPage].width/2,Screen.height/2-menuOptions[menuPage].height/2, menuOptions[menuPage].width, menuOptions[menuPage].height), menuOptions[menuPage]);
			}
			if(showInfo) {
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), info, ScaleMode.StretchToFill);
			}
			if(showWeb) {
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), getToDaWebsite, ScaleMode.StretchToFill);
			}
			if(selectDif) {
				GUI.DrawTexture(new Rect(0,0,topBar.width,topBar.height), topBar);
				GUI.DrawTexture(new Rect(0,Screen.height-bottomBar.height,bottomBar.width,bottomBar.height), bottomBar);
				
				GUI.DrawTexture(new Rect(Screen.width - meatgrinderRoller.width, Screen.height - meatgrinderRoller.height, meatgrinderRoller.width, meatgrinderRoller.height), meatgrinderRoller);
				
				// menuPage here is 0 to 2, so the difficulty array needs at least three textures.
				GUI.DrawTexture(new Rect(Screen.width/2-difficulty[menuPage].width/2,Screen.height/2-difficulty[menuPage].height/2, difficulty[menuPage].width, difficulty[menuPage].height), difficulty[menuPage]);
			}
		}
		
		// An empty label in textStyle spans the ticker's row just above the bottom bar, wider than
		// the screen on both sides.
		GUI.Label(new Rect(-5, Screen.height - bottomBar.height - 25, Screen.width+20, 25),"", textStyle);
		GUI.Label(new Rect(scrollerX, Screen.height  - bottomBar.height - 25, scrollerWidth.x, 25),motd, scrollerStyle);
		if(scrollerX < resetPosition)
			scrollerX = Screen.width+5;
	}
	
	void OnLevelWasLoaded() {
		// Each level load resets this stored preference to 0.
		PlayerPrefs.SetInt("skipToBoss",0);
	}

	void Start () {
		// GetString gives an empty string when no name is stored. A first run then gets a
		// generated name from 0 to 9999 and opens on the name entry screen.
		playerName = PlayerPrefs.GetString("PlayerName");
		if(playerName == string.Empty || playerName.Length == 0) {
			playerName = "MeatPlayer" + Random.Range(0,10000);
			nameEntry = true;
		}
		// These objects are found by name, so the scene must contain objects called SoundHandler
		// and GameHelper with matching components.
		aanelo = GameObject.Find("SoundHandler").GetComponent("SoundHandler") as SoundHandler;
		textStyle = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveTargetStyle();
		nameStyle = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveNameStyle();
		scrollerStyle = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveScroller();
		// Measures the placeholder text so the ticker has a width before the download finishes.
		scrollerWidth = scrollerStyle.CalcSize(new GUIContent(motd));
		StartCoroutine("FetchMOTD");
	}
	
	void Awake() {
		Screen.showCursor = false;
	}

	void Update () {
		// Moves the ticker 45 pixels per second, whatever the frame rate.
		scrollerX -= 45f*Time.deltaTime;
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape quits from the main menu. From info, web or difficulty it returns to the main
			// menu at option 0. During name entry it is handled further down instead.
			if(!showInfo && !showWeb && !selectDif && !nameEntry) {
				Application.Quit();
			}
			else if(showInfo || showWeb || selectDif) {
				aanelo.playRightWord();
				menuPage = 0;
				showInfo = false;
				nameEntry = false;
				showWeb = false;
				selectDif = false;
			}
		}

		if(!nameEntry && !showInfo && !showWeb) {
			if(!selectDif) {
				// Clears the name and reopens name entry, so the text field starts empty.
				if(Input.GetKeyDown (KeyCode.Backspace)) {
					aanelo.playRightWord();
					playerName = string.Empty;
					nameEntry = true;
				}
				
				if(Input.GetKeyDown (KeyCode.UpArrow)) {
					aanelo.playRightKey();
					// Up and down wrap around the five options: up from 0 goes to 4, and down from
					// 4 goes to 0.
					switch (menuPage) {
						case 0: menuPage = 4; break;
						case 1: menuPage = 0; break;
						case 2: menuPage = 1; break;
						case 3: menuPage = 2; break;
						case 4: menuPage = 3; break;
					}
				}
				else if(Input.GetKeyDown (KeyCode.DownArrow)) {
					aanelo.playRightKey();
					switch (menuPage) {
						case 4: menuPage = 0; break;
						case 3: menuPage = 4; break;
						case 2: menuPage = 3; break;
						case 1: menuPage = 2; break;
						case 0: menuPage = 1; break;
					}
				}
				if(Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
					aanelo.playRightWord();
					switch (menuPage) {
						case 0: menuPage = 0; selectDif = true; break;
						// The name is given to ScoreKeeper before loading, because this menu
						// object does not carry it into the next level.
						case 1: ((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).SetPlayerName(playerName); 
							Application.LoadLevel(endlessLevel); break;
						case 2: showWeb = true; menuPage = 0; break;
						case 3: showInfo = true; menuPage = 0; break; //Credits
						case 4: Application.Quit(); break;
					}
				}
			}
			else if(selectDif) {
				if(Input.GetKeyDown (KeyCode.Escape)) {
					aanelo.playRightWord();
					menuPage=0;
					selectDif = false;
				}
				if(Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
					aanelo.playRightWord();
					// The difficulty index picks one of three campaign scenes, named in the code.
					switch (menuPage) {
						case 0: ((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).SetPlayerName(playerName); Application.LoadLevel("easyCampaign"); break;
						case 1: ((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).SetPlayerName(playerName); Application.LoadLevel("normalCampaign"); break;
						case 2: ((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).SetPlayerName(playerName); Application.LoadLevel("hardCampaign"); break;
					}
				}
				
				if(Input.GetKeyDown (KeyCode.UpArrow)) {
					aanelo.playRightKey();
					switch (menuPage) {
						case 0: menuPage=2; break;
						case 1: menuPage=0; break;
						case 2: menuPage=1; break;
					}
				}
				else if(Input.GetKeyDown (KeyCode.DownArrow)) {
					aanelo.playRightKey();
					switch (menuPage) {
						case 2: menuPage=0; break;
						case 1: menuPage=2; break;
						case 0: menuPage=1; break;
					}
				}
			}
		}
		else if(nameEntry) {
			// Enter or Escape confirms the name. Newlines, spaces and some punctuation are
			// stripped, so "a.b c" is saved as "abc". If nothing is left, a generated name is used
			// again before it is stored.
			if(Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Escape)) {
				playerName = playerName.Replace("\n",string.Empty);
				playerName = playerName.Replace(" ",string.Empty);
				playerName = playerName.Replace(".",string.Empty);
				playerName = playerName.Replace(",",string.Empty);
				playerName = playerName.Replace("-",string.Empty);
				playerName = playerName.Replace("_",string.Empty);
				playerName = playerName.Replace(";",string.Empty);
				playerName = playerName.Replace("(",string.Empty);
				playerName = playerName.Replace(")",string.Empty);
				
				if(playerName == string.Empty) {
					playerName = "MeatPlayer" + Random.Range(0,10000);
				}
				PlayerPrefs.SetString("PlayerName", playerName);
				nameEntry = false;
				aanelo.playRightWord();
			}
		}
	}
}
