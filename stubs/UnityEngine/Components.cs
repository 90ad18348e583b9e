// A stand-in for the Unity engine, not the engine: rendering, text, sound, navigation and collider
// components, with only the members that the game's scripts call. Nothing is drawn or heard.

namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	/// <summary>"_MainTex" is the main texture.</summary>
	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color;

		public void SetTexture (string propertyName, Texture texture) {
			if (propertyName == "_MainTex") {
				mainTexture = texture;
			}
		}

		public void SetTextureOffset (string propertyName, Vector2 offset) {
			if (propertyName == "_MainTex") {
				mainTextureOffset = offset;
			}
		}

		public Color GetColor (string propertyName) {
			return color;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	/// <summary>Only the type is used.</summary>
	public struct Color {
	}

	public class TextMesh : Component {
		public string text;
	}

	/// <summary>Length in seconds, set by who makes the clip.</summary>
	public class AudioClip : Object {
		public float length;
	}

	/// <summary>Plays a clip until its length has passed.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		private float playedTime;

		public void Play () {
			playedTime = 0;
			isPlaying = clip != null;
		}

		public void Stop () {
			isPlaying = false;
		}

		internal void Advance (float deltaTime) {
			playedTime += deltaTime;
			if (isPlaying && playedTime >= clip.length) {
				isPlaying = false;
			}
		}
	}

	/// <summary>Moves its object straight toward the destination at speed units a second.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed;
		public Vector3 velocity { get; private set; }
		private Vector3 target;
		private bool hasTarget;

		public Vector3 destination {
			get { return target; }
			set { target = value; hasTarget = true; }
		}

		internal void Move (float deltaTime) {
			Vector3 step = target - transform.position;
			if (!hasTarget || step.magnitude <= speed * deltaTime) {
				if (hasTarget) {
					transform.position = target;
				}
				velocity = Vector3.zero;
			} else {
				velocity = step.normalized * speed;
				transform.position += velocity * deltaTime;
			}
		}
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
	}

	public class Collision {
	}
}
