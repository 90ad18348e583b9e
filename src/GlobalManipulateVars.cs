using UnityEngine;

/// <summary>
/// What SoundManager keeps for each audio source: the volume that the layer, fade-in and fade-out
/// calls work on.
/// </summary>
public class GlobalManipulateVars {
	public float volume;
}
