/*
 * Tests the game scripts one at a time on objects made in the test rather than in a level. Each
 * test adds a script and runs Scene.Frame so that Awake and Start have run, then calls the script
 * or runs more frames and checks the objects. Frame lengths are chosen so that each step gives
 * round numbers. LayeredSoundManager exists only to call AudioVarInit after Start and to read a
 * layer's volume back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LayeredSoundManager : SoundManager {
	/// <summary>
	/// Called after base.Start, within the same first frame, so the layers are ready before a test
	/// calls the layer methods.
	/// </summary>
	protected override void Start () {
		base.Start();
		AudioVarInit();
	}

	public float LayerVolume (int layer) {
		// The index is the layer number, as passed to the fade calls.
		return audioVarsToManipulate[layer].volume;
	}
}

public class ScriptTests : SceneTest {
	private static AudioClip Clip (string name) {
		// Ten seconds long, so no clip ends on its own within these tests' frames.
		return new AudioClip { name = name, length = 10 };
	}

	[Fact]
	public void WalkingIntoTheTriggerPutsThePlayerBackOnActionOne () {
		Load("Sea");
		Player player = Find<Player>("Player");
		player.uses = 5;
		// A tenth of a second does not reach the trigger, but another 0.3 seconds does; entering
		// it is expected to set the default action to 1 and uses to 0.
		Program.Play("Left 0.1");
		Assert.Equal(0, player.defaultAction);
		Program.Play("Left 0.3");
		Assert.Equal(1, player.defaultAction);
		Assert.Equal(0, player.uses);
	}

	[Fact]
	public void SoundEffectsPlayFromTheirCollectionWhileASourceIsFree () {
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		AudioClip[] clips = { Clip("story"), Clip("calm"), Clip("getout") };
		sound.story = new[] { clips[0] };
		sound.calm = new[] { clips[1] };
		sound.getout = new[] { clips[2] };
		// The first frame runs Awake and Start; the AudioSource read below is expected to exist
		// after it.
		Scene.Frame(0.05f);
		AudioSource source = sound.GetComponent<AudioSource>();
		// There are three collections, numbered 0 to 2, so 3 is expected to play nothing.
		sound.PlaySoundEffect(3);
		Assert.False(source.isPlaying);
		for (int i = 0; i < 3; i++) {
			sound.PlaySoundEffect(i);
			Assert.Same(clips[i], source.clip);
			Assert.Equal(2, source.volume);
			Assert.True(source.isPlaying);
			// Stopping frees the source for the next index.
			source.Stop();
		}
		sound.PlaySoundEffect(0);
		// While story still plays on the only source, a second clip is refused and the first one
		// stays.
		Assert.False(sound.PlaySoundEffect(clips[1]));
		Assert.Same(clips[0], source.clip);
	}

	[Fact]
	public void LayersLoopFadeAndStopAfterAudioVarInit () {
		LayeredSoundManager sound = new GameObject("SoundManager").AddComponent<LayeredSoundManager>();
		sound.nrAudioSources = 2;
		AudioClip sea = Clip("sea"), gull = Clip("gull");
		AudioCollection[] gulls = { new AudioCollection { audioClip = gull } };
		// This frame leaves Time.deltaTime at 0.5 for every call below, since no other frame runs.
		Scene.Frame(0.5f);
		AudioSource[] sources = sound.gameObject.GetComponents<AudioSource>();
		Assert.True(sound.LoopSoundEffect(sea));
		Assert.False(sound.LoopSoundEffect(sea));
		Assert.Same(sea, sources[0].clip);

		// Fade-in is expected to start the layer at 0, then step by 0.25 up to the 0.6 given,
		// which the fourth call reaches.
		Assert.True(sound.LoopSoundEffectFadeIn(1, gull, 0.6f));
		Assert.Equal(0, sound.LayerVolume(1));
		sound.LoopSoundEffectFadeIn(1, gull, 0.6f);
		Assert.Equal(0.25f, sound.LayerVolume(1));
		sound.LoopSoundEffectFadeIn(1, gull, 0.6f);
		sound.LoopSoundEffectFadeIn(1, gull, 0.6f);
		Assert.Equal(0.6f, sound.LayerVolume(1));
		Assert.True(sound.IsSoundPlaying(gulls));

		// Fading at 1 a second over the 0.5-second delta takes 0.6 down to 0.1. The next call is
		// expected to leave the source playing and the third to stop it and clear the clip; after
		// that there is nothing left to fade.
		Assert.True(sound.FadeOutSoundEffects(gulls, 1));
		Assert.Equal(0.1f, sound.LayerVolume(1), 4);
		sound.FadeOutSoundEffects(gulls, 1);
		Assert.True(sources[1].isPlaying);
		sound.FadeOutSoundEffects(gulls, 1);
		Assert.False(sources[1].isPlaying);
		Assert.Null(sources[1].clip);
		Assert.False(sound.FadeOutSoundEffects(gulls, 1));

		Assert.True(sound.StopSoundEffect(sea));
		Assert.False(sound.IsSoundPlaying(sea));
		Assert.False(sound.StopSoundEffect(sea));

		// After a stop, fading in again is expected to reuse layer 1's source at the full 0.6, and
		// so is the call without a layer.
		sound.LoopSoundEffectFadeIn(1, gull, 0.6f);
		sound.StopSoundEffect(gull);
		sound.LoopSoundEffectFadeIn(1, gull, 0.6f);
		Assert.True(sources[1].isPlaying);
		Assert.False(sources[0].isPlaying);
		Assert.Equal(0.6f, sound.LayerVolume(1));
		sound.StopSoundEffect(gull);
		sound.LoopSoundEffectFadeIn(gull, 0.6f);
		Assert.True(sources[1].isPlaying);
		Assert.False(sources[0].isPlaying);
	}

	[Fact]
	public void TextManagerCopiesTheDialogsOnAwakeAndWrapsTheBubbleHeight () {
		TextManager text = new GameObject("TextManager").AddComponent<TextManager>();
		Dialog dialog = new Dialog();
		text.allDialogs = new List<Dialog> { dialog };
		text.moshDialogs = new List<Dialog> { dialog, dialog };
		// Whatever value this starts with is expected to be 0 after Awake.
		text.currentRange = 4000.5f;
		Scene.Frame(0.05f);
		// The lists are equal but separate copies, so using dialogs up does not empty allDialogs.
		Assert.Equal(text.allDialogs, text.curDialogs);
		Assert.NotSame(text.allDialogs, text.curDialogs);
		Assert.Equal(text.moshDialogs, text.curMoshDialogs);
		Assert.Equal(0, text.currentRange);
	}

	[Fact]
	public void FollowWaypointsCarriesTheLeftoverPastCornersKeepsZAndLoops () {
		FollowWaypoints boat = new GameObject("Boat").AddComponent<FollowWaypoints>();
		// The boat starts at z 5, and its route is expected to keep that z while the waypoints sit
		// at z 0.
		boat.transform.position = new Vector3(0, 0, 5);
		boat.WayPoints = new[] { new GameObject("A"), new GameObject("B") };
		boat.WayPoints[0].transform.position = new Vector3(10, 0, 0);
		boat.WayPoints[1].transform.position = new Vector3(10, 10, 0);
		// 1.5 seconds covers 15 units: 10 to A at (10, 0), then 5 toward B. The next second covers
		// 10 more: 5 to B, then 5 back toward A, so the loop ends on the same point.
		Scene.Frame(1.5f);
		Assert.Equal(new Vector3(10, 5, 5), boat.transform.position);
		Scene.Frame(1);
		Assert.Equal(new Vector3(10, 5, 5), boat.transform.position);

		FollowWaypoints buoy = new GameObject("Buoy").AddComponent<FollowWaypoints>();
		// The single waypoint is about 14.1 units away, so two one-second frames at 10 units a
		// second are expected to land the buoy on it.
		buoy.WayPoints = new[] { boat.WayPoints[1] };
		Scene.Frame(1);
		Scene.Frame(1);
		Assert.Equal(new Vector3(10, 10, 0), buoy.transform.position);
	}

	[Fact]
	public void RotatorSpinsAfterItsDelayAndSwingsBackPastHalfItsMaximum () {
		Rotator spinner = new GameObject("Spinner").AddComponent<Rotator>();
		Rotator swinger = new GameObject("Swinger").AddComponent<Rotator>();
		foreach (Rotator rotator in new[] { spinner, swinger }) {
			rotator.RotationSpeed = new Vector3(0, 0, 10);
			rotator.rotDelay = 1.5f;
		}
		swinger.useMaxRotation = true;
		// Nothing turns inside the 1.5-second delay.
		Scene.Frame(1);
		Assert.Equal(0, spinner.transform.rotation.z);
		float highest = 0, lowest = 0;
		for (int i = 0; i < 20; i++) {
			Scene.Frame(1);
			// A quaternion's z is the sine of half the turn, so z times Rad2Deg is close to half
			// the angle in degrees.
			float r = swinger.transform.rotation.z * Mathf.Rad2Deg;
			highest = System.Math.Max(highest, r);
			lowest = System.Math.Min(lowest, r);
		}
		Assert.Equal(Quaternion.Euler(0, 0, 200).z, spinner.transform.rotation.z, 4);
		Assert.InRange(highest, 16.5f, 21.5f);
		Assert.InRange(lowest, -21.5f, -16.5f);
	}

	[Fact]
	public void ScenicShowsANewFrameEachPeriodNeverTheSameTwice () {
		// Six seeds, so the no-repeat rule is checked on several random sequences.
		for (int seed = 0; seed < 6; seed++) {
			UnityEngine.Random.seed = seed;
			GameObject scenery = new GameObject("Scenery");
			Material material = scenery.AddComponent<MeshRenderer>().material;
			Scenic scenic = scenery.AddComponent<Scenic>();
			scenic.textures = new Texture[] { new Texture(), new Texture(), new Texture() };
			// Two frames a second, so each 0.5-second frame is one period.
			scenic.fPS = 2;
			Scene.Frame(0.01f);
			for (int i = 0; i < 10; i++) {
				Texture shown = material.mainTexture;
				Scene.Frame(0.5f);
				Assert.NotSame(shown, material.mainTexture);
			}
			// Clearing between seeds stops the previous Scenery from updating.
			Scene.Clear();
		}
	}

	[Fact]
	public void PaperBackgroundTakesANewOffsetEachPeriod () {
		GameObject paper = new GameObject("Paper");
		Material material = paper.AddComponent<MeshRenderer>().material;
		paper.AddComponent<PaperBackground>();
		Scene.Frame(0.05f);
		// The offset is expected to still be (0, 0) after the first frame; it changes only on the
		// frames after.
		Assert.Equal(0, material.mainTextureOffset.x);
		for (int i = 0; i < 10; i++) {
			Vector2 before = material.mainTextureOffset;
			Scene.Frame(0.1f);
			Assert.NotEqual(before, material.mainTextureOffset);
			// Each new offset keeps both parts between 0.05 and 0.95.
			Assert.InRange(material.mainTextureOffset.x, 0.05f, 0.95f);
			Assert.InRange(material.mainTextureOffset.y, 0.05f, 0.95f);
		}
	}

	[Fact]
	public void MathsHelperEasesExactlyAtTheEndsAndDropsZ () {
		Assert.Equal(0, MathsHelper.ExponentialIn(0));
		Assert.Equal(1, MathsHelper.ExponentialIn(1));
		Assert.Equal(0, MathsHelper.ExponentialOut(0));
		Assert.Equal(1, MathsHelper.ExponentialOut(1));
		Assert.Equal(0, MathsHelper.ExponentialInOut(0));
		Assert.Equal(0.5f, MathsHelper.ExponentialInOut(0.5f));
		Assert.Equal(1, MathsHelper.ExponentialInOut(1));
		Assert.True(MathsHelper.ExponentialInOut(0.25f) < 0.5f);
		// Only x and y of the difference count: (4-1, 6-2) = (3, 4), and the z difference of 6 is
		// dropped.
		Vector2 step = MathsHelper.MoveToXY(new Vector3(1, 2, 3), new Vector3(4, 6, 9));
		Assert.Equal(new Vector2(3, 4), step);
	}
}
