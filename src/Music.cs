/*
 * Plays track0 when the scene starts and toggles muting, keeping musicMutedBool in step with the
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour {

	//References 
	public UIManager uiManager;

	// Objects
	public AudioClip track0;
	public AudioSource musicPlayer;

	// Variables 
	public bool musicMutedBool;

	private void Start () {
		musicPlayer.clip = track0;
		musicPlayer.Play (); 
	}

	public void MuteMusic () {
		if (musicMutedBool == false) {
			musicPlayer.mute = true;
			musicMutedBool = true;
		} else {
			musicPlayer.mute = false;
			musicMutedBool = false;
		}
	}

	public void GameStartCheckIfMuted () {
		if (musicMutedBool == true) {
			// Shows the mute toggle as off while the music is muted.
			uiManager.musicMuteToggle.isOn = false;
			musicPlayer.mute = true;
			musicMutedBool = true;
		}
	}
}
