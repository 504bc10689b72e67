/*
 * Keeps one source for the game music and one for effects. Each Play_Effect call plays a clip only
 * while GameData.isSound is set, and MusicChange and SoundChange mute a source to match the
 * settings.
 */
using UnityEngine;

/// <summary>
/// Plays the game music on one source and every sound effect on another.
/// </summary>
public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so callers may use it only after this component has woken.
	/// </summary>
	public static AudioManager _instance;

	public AudioSource effect_AudioSource;
	// Its clip is the game music.
	public AudioSource music_AudioSource;

	public AudioClip effect_SmallPlatfrom;
	public AudioClip effect_MediumPlatfrom;
	public AudioClip effect_LargePlatfrom;
	public AudioClip effect_CoinEffect;
	public AudioClip effect_Bonus;
	public AudioClip effect_Drop;
	public AudioClip effect_Collision;
	public AudioClip effect_NewRecord;
	public AudioClip effect_NewCharEffect;
	public AudioClip effect_ReceivePing;
	public AudioClip effect_VideoSuccess;

	void Awake(){
		_instance = this;
	}

	private void PlayEffect(AudioClip clip){
		// PlayOneShot lets effects overlap on the one source instead of cutting each other off.
		if(GameData.isSound)
			effect_AudioSource.PlayOneShot(clip);
	}

	public void Play_Effect_SmallPlatfrom(){
		PlayEffect(effect_SmallPlatfrom);
	}

	public void Play_Effect_MediumPlatfrom(){
		PlayEffect(effect_MediumPlatfrom);
	}

	public void Play_Effect_LargePlatfrom(){
		PlayEffect(effect_LargePlatfrom);
	}

	public void Play_Effect_CoinEffect(){
		PlayEffect(effect_CoinEffect);
	}

	public void Play_Effect_Bonus(){
		PlayEffect(effect_Bonus);
	}

	public void Play_Effect_Drop(){
		PlayEffect(effect_Drop);
	}

	public void Play_Effect_Collision(){
		PlayEffect(effect_Collision);
	}

	public void Play_Effect_NewRecord(){
		PlayEffect(effect_NewRecord);
	}

	public void Play_Effect_NewCharEffect(){
		PlayEffect(effect_NewCharEffect);
	}

	public void Play_Effect_ReceivePing(){
		PlayEffect(effect_ReceivePing);
	}

	public void Play_Effect_VideoSuccess(){
		PlayEffect(effect_VideoSuccess);
	}

	public void PauseGameClip(){
		// Pause keeps the playback position, so a later ResumeGameClip continues from the same
		// point.
		music_AudioSource.Pause();
	}

	public void ResumeGameClip(){
		// A source that is already playing is left alone, so the music doesn't restart.
		if(GameData.isMusic && !music_AudioSource.isPlaying)
			music_AudioSource.Play();
	}

	public void MusicChange(){
		// Muting leaves the music playing in silence, so turning it back on resumes at the current
		// point.
		music_AudioSource.mute = !GameData.isMusic;
	}

	public void SoundChange(){
		effect_AudioSource.mute = !GameData.isSound;
	}
}
