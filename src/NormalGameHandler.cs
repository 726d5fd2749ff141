using UnityEngine;

/// <summary>
/// Campaign: three timed rounds with the endless round's typing rules, each with its own track and
/// countdown, then the boss fight.
/// </summary>
public class NormalGameHandler : EndlessGameHandler {
	public float kierroksenPituus;		//Kierroksen pituus sekunteina
	public GameObject boss;				//BossIntron objekti

	int kierros = 1;
	float kierrosAika = 0;
	Difficulty kampanja;				//Kentän vaikeustaso, perusluokka nostaa vaikeustasoa pelin aikana
	bool pomoVaihe = false;
	bool pomoValmisteltu = false;

	GameStarter starter;

	protected override void Start(){
		kampanja = vaikeustaso;
		// A loss before the boss reports 1-3, like BossIntro.DoGameOver.
		pelimuoto = (int)kampanja + 1;
		base.Start();
		starter = gameStarter.GetComponent("GameStarter") as GameStarter;
		starter.SetBG(1);
	}

	protected override void Update(){
		if(pomoVaihe){
			// On a boss reload SkipToBoss comes already at load, so the fight waits for the countdown.
			if(starter.ReadyToStart() && !pomoValmisteltu){
				pomoValmisteltu = true;
				TyhjennaBoxit();
				gameOn = false;
				guagemolina.volume = 0;
				PlayerPrefs.SetInt("skipToBoss", 1);
				(boss.GetComponent("BossIntro") as BossIntro).PrepareBossFight(kampanja, pisteet, maxCombo, comboMeter);
			}
			return;
		}

		base.Update();

		if(gameOn){
			kierrosAika += Time.deltaTime;
			timeLeft = (int)(kierroksenPituus - kierrosAika);

			if(kierrosAika >= kierroksenPituus){
				TyhjennaBoxit();
				gameOn = false;
				kierrosAika = 0;
				// Each round starts with the meter down and without the rises of the words it cleared.
				vKayra = 0;
				AdjustV(vKayra);
				SetDifficulty(vaikeustaso);
				if(kierros < 3){
					// The base Update starts the next round when the new countdown is done.
					kierros++;
					starter.SetBG(kierros);
					starter.RestartGame();
				}else{
					SkipToBoss();
				}
			}
		}
	}

	public void SkipToBoss(){
		pomoVaihe = true;
	}

	protected override void OnGUI(){
		base.OnGUI();
		if(gameOn){
			GUI.DrawTexture(new Rect(Screen.width/2 - timeBox.width/2, 20, timeBox.width, timeBox.height), timeBox);
			GUI.Label(new Rect(Screen.width/2 - timeBox.width/2, 20, timeBox.width, timeBox.height), "" + timeLeft, timeStyle);
		}
	}
}
