using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with nothing held, the levels registered and a fixed seed.</summary>
public abstract class SceneTest {
	protected SceneTest () {
		Levels.Register();
		Input.Hold();
		Scene.Frame(0);
		Scene.Frame(0);
		Scene.Clear();
		UnityEngine.Random.seed = 3;
	}

	protected static void Load (string level) {
		Application.LoadLevel(level);
		Scene.Frame(0);
		Scene.Frame(0);
	}

	protected static void Run (float seconds) {
		for (int i = 0; i < Math.Round(seconds / Program.FrameLength); i++) {
			Scene.Frame(Program.FrameLength);
		}
	}

	protected static T Find<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}
