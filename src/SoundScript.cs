using UnityEngine;

/// <summary>
/// Plays the game's sound effects through its own AudioSource while the sound switch is on.
/// </summary>
public class SoundScript : MonoBehaviour
{
	public GameLogic gameLogic;
	public AudioClip audioButtonPositive;
	public AudioClip audioLevelSelect;
	public AudioClip audioCrash;
	public AudioClip audioSkid;
	public AudioClip audioPickedUpBonus;

	void Update()
	{
		// Sounds played straight through the sources (skid, coin pickup) are silenced as well.
		audio.mute = gameLogic.soundIsOn == 0;
		gameLogic.gameAudioSource.audio.mute = audio.mute;
	}

	/// <summary>
	/// A delay over 0 starts the clip that many seconds later.
	/// </summary>
	public void playStopSound(AudioClip clip, bool isPlay, float delay = 0.0f)
	{
		if(!isPlay || gameLogic.soundIsOn != 1)return;
		if(delay > 0.0f)
		{
			audio.clip = clip;
			audio.PlayDelayed(delay);
		}
		else audio.PlayOneShot(clip);
	}
}
