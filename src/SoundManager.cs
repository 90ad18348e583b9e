/*
 * Adds a pool of AudioSources at Start and plays clips on the first idle one, or on a given layer
 * index. Numbers 0, 1 and 2 select a random clip from story, calm or getout. Layer and fade
 * methods write volume into audioVarsToManipulate, which exists only after AudioVarInit runs, one
 * entry per source. The fade and loop methods are meant to be called every frame, each call moving
 * the volume by one step.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	
	public AudioClip[] story;
	public AudioClip[] calm;
	public AudioClip[] getout;

	/// <summary>
	/// Static, so one value is shared by every SoundManager.
	/// </summary>
	protected static float audioVolumeMultiplier = 1.0f;
	public static float AudioVolumeMultiplier {
		get {
			return audioVolumeMultiplier;
		}
		set {
			audioVolumeMultiplier = value;
		}
	}
	/// <summary>
	/// Each source plays one clip at a time, so at most this many sounds overlap.
	/// </summary>
	public int nrAudioSources = 1;
	protected List<GlobalManipulateVars> audioVarsToManipulate;
	protected AudioCollection audioCollection;
	protected AudioSource[] audioSources;
	public bool debugLog = false;
	
	protected virtual void Start() {
		// Start must run before any play method, as they all index this array.
		audioSources = new AudioSource[nrAudioSources];
		for (int i = 0; i < nrAudioSources; i++) {
			audioSources[i] = gameObject.AddComponent<AudioSource>();
		}
	}
	
	protected void AudioVarInit() {
		audioVarsToManipulate = new List<GlobalManipulateVars>();
		for (int i = 0; i < nrAudioSources; i++) {
			audioVarsToManipulate.Add(new GlobalManipulateVars());
		}
	}
	
	protected virtual void Update() {
		
	}
	
	/// <summary>
	/// Each number is checked separately; any value other than 0 to 2 plays nothing.
	/// </summary>
	public void PlaySoundEffect(int _fxNum, float _volume) {
		if (_fxNum == 0){
			PlayRandomSoundEffect(story,_volume);
		}
		if (_fxNum == 1){
			PlayRandomSoundEffect(calm,_volume);
		}
		if (_fxNum == 2){
			PlayRandomSoundEffect(getout,_volume);
		}
	}

	public void PlaySoundEffect(int _fxNum) {
		// The default volume passed here is 2.
		PlaySoundEffect(_fxNum,2);
	}
	
	/// <summary>
	/// Returns false and drops the clip when every source is busy.
	/// </summary>
	public bool PlaySoundEffect(AudioClip _audioClip, float _volume = 1.0f) {
		for (int i = 0; i < audioSources.Length; i++) {
			if (!audioSources[i].isPlaying) {
				audioSources[i].clip = _audioClip;
				audioSources[i].volume = _volume;
				audioSources[i].Play();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Replaces whatever the layer was playing; the volume goes into audioVarsToManipulate, not
	/// onto the source.
	/// </summary>
	public bool PlaySoundEffect(AudioClip _audioClip, int _audioSourceLayer, float _volume = 1.0f) {
		if (_audioSourceLayer >= audioSources.Length) {
			return false;
		}
		audioSources[_audioSourceLayer].clip = _audioClip;
		audioVarsToManipulate[_audioSourceLayer].volume = _volume;
		audioSources[_audioSourceLayer].Play();
		return true;
	}
	
	/// <summary>
	/// Returns the index of the source used, but also returns 0 for an empty array or when all
	/// sources are busy.
	/// </summary>
	public int PlayRandomSoundEffect(AudioClip[] _audioCollection, float _volume) {
		if(_audioCollection.Length == 0){
			return 0;
		}
		for (int i = 0; i < audioSources.Length; i++) {
			if (!audioSources[i].isPlaying) {
				int randomClip = Random.Range(0, _audioCollection.Length);
				audioSources[i].clip = _audioCollection[randomClip];
				audioSources[i].volume = _volume;
				audioSources[i].Play();
				if (debugLog) {
					Debug.Log("Played sound effect: " + _audioCollection[randomClip].name);
				}
				return i;
			}
		}
		return 0;
	}
	
	/* LOOPING */

	public bool LoopSoundEffect(AudioClip _audioClip, float _volume = 1.0f) {
		// If the clip is already playing on any source nothing starts, so calling this each frame
		// keeps one instance.
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].clip == _audioClip && audioSources[i].isPlaying) {
				return false;
			}
		}
		PlaySoundEffect(_audioClip, _volume);
		return true;
	}
	
	/// <summary>
	/// Only changes the volume when the layer already plays this clip; otherwise it restarts the
	/// layer with the clip.
	/// </summary>
	public bool LoopSoundEffect(AudioClip _audioClip, int _audioSourceLayer, float _volume = 1.0f) {
		if (_audioSourceLayer >= audioSources.Length) {
			return false;
		}
		if (audioSources[_audioSourceLayer].clip == _audioClip && audioSources[_audioSourceLayer].isPlaying) {
			audioSources[_audioSourceLayer].volume = _volume;
			return true;
		}
		PlaySoundEffect(_audioClip, _audioSourceLayer, _volume);
		return true;
	}
	
	/// <summary>
	/// Uses the last source holding the clip. If none holds it, it starts on a free source at
	/// volume 0; if stopped, it restarts at full _volume. Otherwise the stored volume rises by
	/// _fadeInSpeed per second up to _volume, so 0.5 reaches 1 after 2 seconds.
	/// </summary>
	public bool LoopSoundEffectFadeIn(AudioClip _audioClip, float _volume = 1.0f, float _fadeInSpeed = 0.5f) {
		bool found = false;
		int audioSourceIndex = 0;
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].clip == _audioClip) {
				found = true;
				audioSourceIndex = i;
			}
		}
		if (!found) {
			PlaySoundEffect(_audioClip, 0f);
			return true;
		}
		if (!audioSources[audioSourceIndex].isPlaying) {
			audioSources[audioSourceIndex].volume = _volume;
			audioSources[audioSourceIndex].Play();
			return true;
		}
		audioVarsToManipulate[audioSourceIndex].volume += _fadeInSpeed * Time.deltaTime;
		if (audioVarsToManipulate[audioSourceIndex].volume > _volume) {
			audioVarsToManipulate[audioSourceIndex].volume = _volume;
		}
		return true;
	}
	
	public bool LoopSoundEffectFadeIn(int _audioSourceLayer, AudioClip _audioClip, float _volume = 1.0f, float _fadeInSpeed = 0.5f) {
		if (_audioSourceLayer >= audioSources.Length) {
			return false;
		}
		// A different clip on the layer is replaced and started at volume 0, ready to fade in on
		// later calls.
		if (audioSources[_audioSourceLayer].clip != _audioClip) {
			PlaySoundEffect(_audioClip, _audioSourceLayer, 0);
			return true;
		}
		if (!audioSources[_audioSourceLayer].isPlaying) {
			PlaySoundEffect(_audioClip, _audioSourceLayer, _volume);
			return true;
		}
		audioVarsToManipulate[_audioSourceLayer].volume += _fadeInSpeed * Time.deltaTime;
		if (audioVarsToManipulate[_audioSourceLayer].volume > _volume) {
			audioVarsToManipulate[_audioSourceLayer].volume = _volume;
		}
		return true;
	}
	
	/// <summary>
	/// Stops every playing source whose clip matches any entry and reports whether any matched.
	/// </summary>
	public bool StopSoundEffects(AudioCollection[] _audioCollection) {
		bool clipFound = false;
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].isPlaying == false) {
				continue;
			}
			for (int j = 0; j < _audioCollection.Length; j++) {
				if (audioSources[i].clip == _audioCollection[j].audioClip) {
					audioSources[i].Stop();
					clipFound = true;
				}
			}
		}
		return clipFound;
	}
	
	/// <summary>
	/// Stops only the first playing source with this clip.
	/// </summary>
	public bool StopSoundEffect(AudioClip _audioClip) {
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].isPlaying == false) {
				continue;
			}
			if (audioSources[i].clip == _audioClip) {
				audioSources[i].Stop();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Handles only the first match per call: it lowers the stored volume, or once that is 0 it
	/// stops the source and clears its clip.
	/// </summary>
	public bool FadeOutSoundEffects(AudioCollection[] _audioCollection, float _fadeOutSpeed = 0.5f) {
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].isPlaying == false) {
				continue;
			}
			for (int j = 0; j < _audioCollection.Length; j++) {
				if (audioSources[i].clip == _audioCollection[j].audioClip) {
					if(audioVarsToManipulate[i].volume > 0) {
						audioVarsToManipulate[i].volume -= _fadeOutSpeed * Time.deltaTime;
						return true;
					}
					audioSources[i].Stop();
					audioSources[i].clip = null;
					return true;
				}
			}
		}
		return false;
	}
	
	public bool FadeOutSoundEffect(AudioClip _audioClip, float _fadeOutSpeed = 0.5f) {
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].isPlaying == false) {
				continue;
			}
			if (audioSources[i].clip == _audioClip) {
				if(audioVarsToManipulate[i].volume > 0) {
					audioVarsToManipulate[i].volume -= _fadeOutSpeed * Time.deltaTime;
					return true;
				}
				audioSources[i].Stop();
				audioSources[i].clip = null;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any source holding any listed clip is playing.
	/// </summary>
	public bool IsSoundPlaying(AudioCollection[] _audioCollection) {
		for (int i = 0; i < audioSources.Length; i++) {
			for (int j = 0; j < _audioCollection.Length; j++) {
				if (audioSources[i].clip == _audioCollection[j].audioClip) {
					if (audioSources[i].isPlaying) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the first source holding the clip is checked, and its playing state is the answer.
	/// </summary>
	public bool IsSoundPlaying(AudioClip _audioClip) {
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].clip != _audioClip) {
				continue;
			}
			if (audioSources[i].isPlaying) {
				return true;
			}
			return false;
		}
		return false;
	}
}
