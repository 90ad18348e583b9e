// A stand-in for the Unity engine, not the engine: objects, components and the transform hierarchy,
// with only the members that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		private string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the original's GameObject, with its children and their components, into the scene;
		/// returns the copy's object of the original's type.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject) {
				return copy;
			}
			return copy.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>Takes a GameObject and its children out of the scene and out of its parent.</summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			gameObject.Remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>A new GameObject joins the scene, with a Transform as its first component.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public static GameObject Find (string name) {
			return Scene.objects.Find(o => o.name == name);
		}

		public T GetComponent<T> () where T : Component {
			return components.Find(c => c is T) as T;
		}

		public T[] GetComponents<T> () where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			for (int i = 1; i < components.Count; i++) {
				copy.components.Add(components[i].CopyTo(copy));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal void Remove () {
			Scene.objects.Remove(this);
			foreach (Transform child in transform.children) {
				child.gameObject.Remove();
			}
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>The parent's position plus localPosition.</summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>A new parent keeps the object where it is in the world.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = worldPosition;
			}
		}

		public Transform Find (string name) {
			return children.Find(c => c.name == name);
		}

		/// <summary>Turns the rotation by these Euler angles in degrees.</summary>
		public void Rotate (float x, float y, float z) {
			rotation = rotation * Quaternion.Euler(x, y, z);
		}
	}

	public class HideInInspector : System.Attribute {
	}
}
