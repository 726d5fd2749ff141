/*
 * Plays sound effects as one-shots on this object's AudioSource, so they overlap rather than cut
 * each other off; a boss attack picks its clip by boss id.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {
	public AudioClip rightKey;
	public AudioClip wrongKey;
	public AudioClip rightWord;
	public AudioClip[] bossAttack;	//Indeksinä pomon id (0 ankka, 1 saatana, 2 nyar)

	public void playRightKey(){
		audio.PlayOneShot(rightKey);
	}

	public void playWrongKey(){
		audio.PlayOneShot(wrongKey);
	}

	public void playRightWord(){
		audio.PlayOneShot(rightWord);
	}

	public void playBossAttack(int bossId){
		audio.PlayOneShot(bossAttack[bossId]);
	}
}
