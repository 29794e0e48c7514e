/*
 * Plays the music tracks, which are children of gameMusicObj and are started and stopped by
 * activating them. Update ties the pitch of the in-game tracks to player speed and deactivates any
 * child whose audio has stopped. The level and menu starters first switch every track off and then
 * activate one.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    public GameLogic gameLogicObj;
    public GameObject gameMusicObj;
    public GameObject musicMenu;
    public GameObject musicGame1;
    public GameObject musicGame2;
    public GameObject musicGame3;

    private void Start()
    {
    }

    private void Update()
    {
        var playerSpeed = gameLogicObj.playerSpeed;
        // Pitch rises with speed: a speed of 0 gives 0.9 and a speed of 1 gives 1.1.
        musicGame1.audio.pitch = 0.9f + playerSpeed * 0.2f;
        musicGame2.audio.pitch = 0.9f + playerSpeed * 0.2f;
        musicGame3.audio.pitch = 0.9f + playerSpeed * 0.2f;
        updateMusic();
    }

    public void playStopMusic(GameObject sound, bool isPlay, float delay = 0f)
    {
        // With musicIsOn at any value other than 1, the sound is only deactivated.
        if (gameLogicObj.musicIsOn == 1)
        {
            // A sound that is already playing is switched off first and then activated again
            // below.
            if (isPlay && sound.audio.isPlaying) sound.SetActive(false);
            if (delay == 0f) sound.SetActive(isPlay);
            else
            {
                sound.SetActive(true);
                sound.audio.PlayDelayed(delay);
            }
        }
        else sound.SetActive(false);
    }

    public void muteMusic(bool mute)
    {
        foreach (Transform music in gameMusicObj.transform)
        {
            music.gameObject.audio.mute = mute;
        }
    }

    public void musicOff()
    {
        foreach (Transform music in gameMusicObj.transform)
        {
            music.gameObject.SetActive(false);
        }
    }

    public void updateMusic()
    {
        foreach (Transform music in gameMusicObj.transform)
        {
            if (!music.gameObject.audio.isPlaying) music.gameObject.SetActive(false);
        }
    }

    public void startLevelMusic()
    {
        musicOff();
        // The integer Random.Range excludes its upper bound, so 0, 1 and 2 are equally likely.
        var track = Random.Range(0, 3);
        if (track == 0) playStopMusic(musicGame1, true);
        else if (track == 1) playStopMusic(musicGame2, true);
        else playStopMusic(musicGame3, true);
    }

    public void startMainMenuMusic(bool isPlay)
    {
        // The menu track is only started while its object is inactive, so a repeated call does not
        // restart it.
        if (!musicMenu.activeInHierarchy)
        {
            musicOff();
            playStopMusic(musicMenu, isPlay);
        }
    }
}
