/*
 * Plays the campaigns from the main menu. Campaign presses Return on the first menu page, then the
 * given keys on the difficulty page, and returns the level's NormalGameHandler. The tests follow
 * the rounds through the sounds written to output and the strings drawn. They also watch the
 * skipToBoss pref, which turns 1 once the rounds are over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampaignTests : Play {
	/// <summary>
	/// From the menu into the campaign picked with these keys on the difficulty page.
	/// </summary>
	NormalGameHandler Campaign(params KeyCode[] pick) {
		ToMenu();
		Press(KeyCode.Return);
		Press(pick);
		return Find<NormalGameHandler>("GameStarter");
	}

	[Fact]
	public void ThreeRoundsEachWithItsCountdownAndTrackThenTheBossWithTheScore() {
		NormalGameHandler h = Campaign(KeyCode.Return);
		// A huge vMax keeps the meter from ending the game, so the three rounds run their time.
		// The last test keeps the default and loses in round one.
		h.vMax = 1e6f;
		RunUntil(() => NewWord() != null, 9);
		Assert.True(Shows("[timeBox]"));
		Type(NewWord());
		int score = h.pisteet;
		Assert.True(score > 0);

		// 65 s covers all three rounds. By then roundStartSnd has played three times, and the
		// round sounds have played in order.
		RunUntil(() => PlayerPrefs.GetInt("skipToBoss") == 1, 65);
		Assert.Equal(3, Count("sound: roundStartSnd"));
		Assert.Equal(new[] { "sound: firstRound", "sound: secondRound", "sound: thirdRound" },
			output.Where(l => l.EndsWith("Round")));
		// "[bossInc]" must blink: it shows, hides, then shows again, each within 2 s.
		RunUntil(() => Shows("[bossInc]"), 2);
		RunUntil(() => !Shows("[bossInc]"), 2);
		RunUntil(() => Shows("[bossInc]"), 2);

		// Nothing is typed at the boss, so the lost fight must show exactly the score from the
		// rounds.
		RunUntil(() => Shows("Mode: 1"), 60);
		Assert.True(Shows("Score: " + score));
		Assert.Equal(1, Count("sound: bossSpawnSound"));
	}

	[Fact]
	public void TheBossReloadSkipsTheRoundsAndF2PlaysThemAgain() {
		ToMenu();
		PlayerPrefs.SetInt("skipToBoss", 1);
		Application.LoadLevel("easyCampaign");
		// With skipToBoss set, the boss spawns between 3 s and 9 s after loading and no round
		// plays. F2 clears the pref and the first round starts within 3.2 s.
		Run(3);
		Assert.Equal(0, Count("sound: bossSpawnSound"));
		Run(6);
		Assert.Equal(1, Count("sound: bossSpawnSound"));
		Assert.Equal(0, Count("sound: firstRound"));

		Press(KeyCode.F2);
		Assert.Equal("easyCampaign", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("skipToBoss"));
		Run(3.2f);
		Assert.Equal(1, Count("sound: firstRound"));
	}

	[Fact]
	public void TheMeterEndsRoundOneWithTheCampaignsLossMode() {
		Campaign(KeyCode.UpArrow, KeyCode.Return);
		Assert.Equal("hardCampaign", Application.loadedLevelName);
		RunUntil(() => Shows("Mode: 3"), 20);
		Assert.DoesNotContain(GameObject.Find("GameStarter").audio.oneShots, clip => clip.name == "firstRound");
		// Ten more seconds after the loss must bring neither a second round nor the boss.
		Run(10);
		Assert.Equal(0, Count("sound: secondRound"));
		Assert.Equal(0, Count("sound: bossSpawnSound"));
	}
}
