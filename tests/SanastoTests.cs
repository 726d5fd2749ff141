/*
 * Tests the word source Sanasto directly, with no scene. One test draws easy words until the
 * source runs dry and then resets it. Another picks boss words by bossIdentify, and the last reads
 * attack words from a given file.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SanastoTests {
	[Fact]
	public void DifficultyWordsComeOnceUntilReset() {
		Sanasto sanasto = new Sanasto();
		HashSet<string> seen = new HashSet<string>();
		int count = 0;
		try {
			// The only way out of this loop is getWord throwing DivideByZeroException, which is
			// taken to mean the easy words are used up.
			while (true) {
				seen.Add(sanasto.getWord(Difficulty.Easy));
				count++;
			}
		} catch (System.DivideByZeroException) {
		}
		// "evoke" is listed twice in the source, so it is the one word handed out twice.
		Assert.Equal(count - 1, seen.Count);
		sanasto.reset();
		// After reset the words are handed out again, so the next one is among those already seen.
		Assert.Contains(sanasto.getWord(Difficulty.Easy), seen);
	}

	[Fact]
	public void BossWordsFollowTheBossId() {
		Sanasto sanasto = new Sanasto();
		sanasto.bossIdentify(2);
		Assert.Equal("nyarlathotep", sanasto.getBossVuln());
		Assert.Equal(2, sanasto.getAttackWord().Length);
		// An id of 7 gives the same weak word as 2.
		sanasto.bossIdentify(7);
		Assert.Equal("nyarlathotep", sanasto.getBossVuln());
	}

	[Fact]
	public void AttackWordsAreReadFromAFile() {
		string file = Path.GetTempFileName();
		// Both lines are "alpha", so the attack word is "alpha" whichever line is picked. Once the
		// file is deleted, the constructor throws.
		File.WriteAllLines(file, new[] { "alpha", "alpha" });
		Assert.Equal("alpha", new Sanasto(file).getAttackWord());
		File.Delete(file);
		Assert.Throws<FileNotFoundException>(() => new Sanasto(file));
	}
}
