/*
 * Plays interface sound effects through one AudioSource and keeps a mute flag in step with that
 * source.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public UIManager uiManager;
    public AudioSource soundPlayer;

    public AudioClip[] sound;

    public bool soundMutedBool;

    //Sound
    public void MuteSound()
    {
        // Flips the source's mute and the flag together so they stay matched.
        if (!soundMutedBool)
        {
            soundPlayer.mute = true;
            soundMutedBool = true;
        }
        else
        {
            soundPlayer.mute = false;
            soundMutedBool = false;
        }
    }

    /// <summary>
    /// At start, a saved muted flag is applied, and the settings toggle is set off to show it.
    /// </summary>
    public void GameStartCheckIfMuted()
    {
        if(soundMutedBool == true)
        {
            uiManager.soundMuteToggle.isOn = false;
            soundPlayer.mute = true;
            soundMutedBool = true;
        }
    }


    /// <summary>
    /// Each SoundN replaces the single source's clip, cutting off any sound still playing.
    /// </summary>
    public void Sound0()
    {
        soundPlayer.clip = sound[0];
        soundPlayer.Play();
    }

    public void Sound1()
    {
        soundPlayer.clip = sound[1];
        soundPlayer.Play();
    }

    public void Sound2()
    {
        soundPlayer.clip = sound[2];
        soundPlayer.Play();
    }

    public void Sound3()
    {
        soundPlayer.clip = sound[3];
        soundPlayer.Play();
    }

}
