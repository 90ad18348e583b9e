/*
 * Plays the example levels through Program.Play and scene frames, as typed input would, and checks
 * what they show, play and load. Load asks for a level and runs two zero-length frames: the first
 * builds the level, the second gives its scripts Awake and Start. Run turns seconds into
 * 0.05-second frames. With the base class's fixed seed of 3, the random goals and dialogs come out
 * the same on every run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	/// <summary>
	/// The texture on the named object's first Renderer.
	/// </summary>
	private static Texture Shown (string name) {
		return Find<Renderer>(name).material.mainTexture;
	}

	private static AudioSource Sound () {
		return Find<AudioSource>("SoundManager");
	}

	[Fact]
	public void ClickingThroughTheOpeningSlidesLoadsTheSeaAndTheClosingSlidesStay () {
		Load("Opening");
		Assert.Equal("opening1", Shown("Slides").name);
		// One frame held, then one released: a single click.
		Program.Play("mouse0");
		Assert.Equal("opening2", Shown("Slides").name);
		// Two presses of x, each with a press frame and a release frame, are expected to leave the
		// Opening level for the Sea.
		Program.Play("x");
		Program.Play("x");
		Assert.Equal("Sea", Application.loadedLevelName);
		Load("Closing");
		// Four clicks on two closing slides: the level stays loaded and the last slide stays
		// shown.
		for (int i = 0; i < 4; i++) {
			Program.Play("mouse0");
		}
		Assert.Equal("Closing", Application.loadedLevelName);
		Assert.Equal("closing2", Shown("Slides").name);
	}

	[Fact]
	public void PlayerRunsWithTheButtonsAndTheStickNoFasterOnADiagonal () {
		Load("Sea");
		Transform player = Find<Transform>("Player");
		// Each move runs 20 frames. At 7.5 units a second, the first three each cover 7.5 units,
		// so the diagonal is no faster than a single button, and the small stick values in the
		// last move nothing.
		string[] moves = { "Right 1", "Down Right 1", "y1=1 1", "x1=0.1 y1=0.2 1" };
		float[] distances = { 7.5f, 7.5f, 7.5f, 0 };
		for (int i = 0; i < moves.Length; i++) {
			Vector3 before = player.position;
			Program.Play(moves[i]);
			Assert.Equal(distances[i], (player.position - before).magnitude, 3);
		}
		// Only x is checked: 7.5 × 0.7071 ≈ 5.30, so the expected x is about -32.60, to two
		// places.
		Assert.Equal(-27.3f - 7.5f * 0.7071f, player.position.x, 2);
	}

	[Fact]
	public void PressingXPlaysTheActionsSoundAndEightPressesSwitchTheDefaultAction () {
		Load("Sea");
		string[] actions = { "story", "calm", "story" };
		for (int round = 0; round < 2; round++) {
			// "3" parses as a number, so this call holds nothing and only lets 3 seconds (60
			// frames) pass before the press.
			Program.Play("3");
			Program.Play("x");
			Assert.StartsWith(actions[round], Sound().clip.name);
			Assert.Equal(2, Sound().volume);
			// Counting the press above, this makes eight presses in all; the action image is then
			// expected to move on to the next one.
			for (int i = 0; i < 7; i++) {
				Program.Play("x");
			}
			Assert.Equal(actions[round + 1], Shown("Action").name);
		}
	}

	[Fact]
	public void ScaredWallysHideInTheCornerAndThenClosingLoads () {
		Load("Sea");
		Player player = Find<Player>("Player");
		Transform first = Find<Transform>("Wally1");
		foreach (string name in new[] { "Wally1", "Wally2" }) {
			Transform wally = Find<Transform>(name);
			// Puts this Wally 3 units along x from the player before the press.
			wally.position = player.transform.position + new Vector3(3, 0, 0);
			Program.Play("x");
			Assert.Equal("getout", Shown("Action").name);
			Assert.Equal("getout1", Sound().clip.name);
			Assert.Equal(1, player.defaultAction);
			Assert.Equal(7.5f * 1.5f, player.runSpeed);
			// Runs at most 400 frames, 20 seconds, stopping once this Wally is hidden or the level
			// changes.
			for (int i = 0; i < 400 && wally.GetComponent<Renderer>().enabled && Application.loadedLevelName == "Sea"; i++) {
				Scene.Frame(Program.FrameLength);
			}
			// Both passes check the first Wally, which is expected to end at (-62, y, 74) and
			// hidden.
			Assert.Equal(new Vector3(-62, first.position.y, 74), first.position);
			Assert.False(first.GetComponent<Renderer>().enabled);
		}
		Assert.Equal("Closing", Application.loadedLevelName);
	}

	[Fact]
	public void ClosingLoadsAfter240Seconds () {
		Load("Sea");
		// 239.9 seconds is 4798 frames; the next 0.2 seconds crosses 240.
		Run(239.9f);
		Assert.Equal("Sea", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Closing", Application.loadedLevelName);
	}

	[Fact]
	public void BeastsWanderOnTheirTimersAndResetToTheirStart () {
		Load("Sea");
		NavMeshAgent plain = Find<NavMeshAgent>("Beast1"), wally = Find<NavMeshAgent>("Wally1");
		Assert.Equal(1, plain.speed);
		Assert.Equal(5, wally.speed);
		Vector3 plainGoal = plain.destination, wallyGoal = wally.destination;
		// The Wally's goal holds through 3.9 seconds and changes by 4.1. The plain beast's goal
		// holds through 13.9 seconds and changes by 14.1.
		Run(3.9f);
		Assert.Equal(wallyGoal, wally.destination);
		Run(0.2f);
		Assert.NotEqual(wallyGoal, wally.destination);
		Run(9.8f);
		Assert.Equal(plainGoal, plain.destination);
		Run(0.2f);
		Assert.NotEqual(plainGoal, plain.destination);

		Beast beast = plain.GetComponent<Beast>();
		Vector3 start = new Vector3(-20, 2.06f, 25);
		Assert.NotEqual(start, beast.transform.position);
		// GameOver and Reset are called directly, not through frames.
		beast.GameOver();
		Assert.False(beast.active);
		Assert.Equal(start, beast.transform.position);
		Run(1);
		beast.Reset();
		Assert.True(beast.active);
		Assert.Equal(start, beast.transform.position);
	}

	[Fact]
	public void NearbyBeastsSpeakEachDialogOnceUntilTheListRefills () {
		Load("Sea");
		Beast near = Find<Beast>("Beast1"), far = Find<Beast>("Beast3"), mosh = Find<Beast>("Mosh1");
		TextManager text = Find<TextManager>("TextManager");
		HashSet<string> spoken = new HashSet<string>();
		// A beast that is ready to speak but too far from the player is expected to show no
		// bubble.
		far.currentSpeechWait = 0;
		Run(0.1f);
		Assert.Null(far.transform.Find("bubble"));
		foreach (string other in new[] { "Beast2", "Beast3", "Wally1", "Wally2" }) {
			// Silencing these beasts leaves Beast1 as the only one among them able to speak, so
			// the dialogs counted below come from it.
			Find<Beast>(other).canTalk = false;
		}
		for (int i = 0; i < 4; i++) {
			near.currentSpeechWait = 0;
			Run(0.1f);
			Transform bubble = near.transform.Find("bubble");
			string lineA = bubble.Find("1").GetComponent<TextMesh>().text;
			Assert.Equal(lineA.Replace(" A", " C"), bubble.Find("3").GetComponent<TextMesh>().text);
			Assert.True(spoken.Add(lineA));
			// The bubble's x scale times the beast's x scale is positive, so the text is not
			// mirrored, even when the beast faces the other way.
			Assert.True(bubble.localScale.x * near.transform.localScale.x > 0);
			// The bubble is still there 12.9 seconds after it appears and is gone by 13.1.
			Run(12.8f);
			Assert.NotNull(near.transform.Find("bubble"));
			Run(0.2f);
			Assert.Null(near.transform.Find("bubble"));
		}
		Assert.True(near.transform.localScale.x < 0);
		// After all four dialogs have been spoken once, the list is expected to be back at four.
		Assert.Equal(4, text.curDialogs.Count);
		mosh.currentSpeechWait = 0;
		Run(0.1f);
		Assert.StartsWith("mosh", mosh.transform.Find("bubble").Find("1").GetComponent<TextMesh>().text);
	}
}
