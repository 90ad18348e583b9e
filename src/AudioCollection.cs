using UnityEngine;

/// <summary>
/// A clip that SoundManager's stop, fade-out and is-playing calls look for among its sources.
/// </summary>
[System.Serializable]
public class AudioCollection {
	public AudioClip audioClip;
}
