/*
 * Drives each campaign level straight into its boss fight and checks the fight from outside.
 * ToFight sets skipToBoss, loads the level, plants 123 round points and waits for
 * "[punainenSydan]" to be drawn. The tests then read the BossFightHandler's hit points, the boss
 * mesh's Animation clips and the drawn strings, stepping the host a fixed frame at a time. They
 * reach a projectile's private word through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossFightTests : Play {
	BossFightHandler fight;

	/// <summary>
	/// Straight into the level's boss fight, as a reload with skipToBoss does, with 123 points from the rounds.
	/// </summary>
	void ToFight(string level) {
		ToMenu();
		PlayerPrefs.SetInt("skipToBoss", 1);
		Application.LoadLevel(level);
		Host.Step(Dt);
		// Set after one frame so the level's GameStarter exists. The win test then expects "Score:
		// 1123" and the loss test "Score: 123", so only a win adds to the round points.
		Find<NormalGameHandler>("GameStarter").pisteet = 123;
		fight = Find<BossFightHandler>("boss");
		RunUntil(() => Shows("[punainenSydan]"), 25);
	}

	static string Word(GameObject projectile) {
		// The word lives in Ammus's private field "sana". Renaming that field makes GetField
		// return null and the test fail.
		FieldInfo sana = typeof(Ammus).GetField("sana", BindingFlags.NonPublic | BindingFlags.Instance);
		return (string)sana.GetValue(projectile.GetComponent<Ammus>());
	}

	/// <summary>
	/// Each attack plays the clip, which then ends, so the boss's idle shows again between attacks.
	/// </summary>
	void AttacksPlayTheirClip(Animation anim, string clip) {
		// Two attacks in turn. Each must start its clip within 5 s and finish it within 1 s, so a
		// clip that never starts or never stops fails the test.
		for (int attack = 0; attack < 2; attack++) {
			RunUntil(() => anim.IsPlaying(clip), 5);
			RunUntil(() => !anim.IsPlaying(clip), 1);
		}
	}

	[Fact]
	public void TypedWordsStopProjectilesAndKillTheBossForTheBonus() {
		ToFight("normalCampaign");
		RunUntil(() => GameObject.Find("projectile(Clone)") != null, 5);
		string word = Word(GameObject.Find("projectile(Clone)"));
		Host.Step(Dt);
		Assert.True(Shows(word));
		// One right letter and then Return must count a combo of 1 yet leave the typing field
		// empty ("_").
		Type(word.Substring(0, 1));
		Press(KeyCode.Return);
		Host.Step(Dt);
		Assert.True(Shows("COMBO:1"));
		Assert.True(Shows("_"));
		Type(word);
		Host.Step(Dt);
		Assert.False(Shows(word));
		Assert.Equal(5, fight.playerHitPoints);
		AttacksPlayTheirClip(Find<Animation>("satan_mesh"), "throw");

		// The next projectile is left untyped. It costs one hit point, 5 to 4, and brings up
		// "[harmaaSydan]".
		RunUntil(() => fight.playerHitPoints < 5, 10);
		Assert.Equal(4, fight.playerHitPoints);
		Assert.True(Shows("[harmaaSydan]"));

		for (int hits = 0; hits < 3; hits++) {
			RunUntil(() => Shows("[attackNow]"), 7);
			// The word to type is the string drawn just before "[attackNow]", so this relies on
			// that draw order.
			Type(Host.Drawn[Host.Drawn.IndexOf("[attackNow]") - 1]);
		}
		// Three typed attacks take the boss to 0 hit points. It then plays "die", sinks below y =
		// -9 and ends in Mode 5.
		Host.Step(Dt);
		Assert.Equal(0, fight.bossHitPoints);
		Assert.True(Find<Animation>("satan_mesh").IsPlaying("die"));
		RunUntil(() => Shows("Mode: 5"), 10);
		Assert.True(fight.transform.position.y < -9);
		Assert.True(Shows("Score: 1123"));
	}

	[Fact]
	public void FiveArrivalsLoseWithTheScoreFromBeforeTheBoss() {
		ToFight("hardCampaign");
		// Nothing is typed here. Within 40 s the hits take the player's points from 5 to 0 and
		// Mode 3 shows with only the round points.
		RunUntil(() => Shows("nyarlathotep"), 7);
		RunUntil(() => Shows("Mode: 3"), 40);
		Assert.Equal(0, fight.playerHitPoints);
		Assert.True(Shows("Score: 123"));
	}

	[Fact]
	public void F8ReloadsStraightIntoTheBoss() {
		ToFight("easyCampaign");
		// On easy the mesh is "boss" and its attack clip is "duck_attack". F8 reloads the same
		// level with skipToBoss still 1, so bossSpawnSound plays a second time and no round sound
		// plays.
		AttacksPlayTheirClip(Find<Animation>("boss"), "duck_attack");
		Press(KeyCode.F8);
		Host.Step(Dt);
		Assert.Equal("easyCampaign", Application.loadedLevelName);
		Assert.False(Shows("[punainenSydan]"));
		Assert.Equal(1, PlayerPrefs.GetInt("skipToBoss"));
		RunUntil(() => Count("sound: bossSpawnSound") == 2, 4);
		Assert.Equal(0, Count("sound: firstRound"));
	}
}
