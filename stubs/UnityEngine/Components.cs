// Stand-in for the engine's built-in components and assets that the scripts use: lights, sound,
// animation triggers, physics bodies and contacts, renderers and their materials.
using System.Collections.Generic;

namespace UnityEngine {
	public class Light : Behaviour {
	}

	public class LensFlare : Behaviour {
		public float brightness;
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Play and Stop switch isPlaying; oneShots counts the clips started by PlayOneShot.
	/// </summary>
	public class AudioSource : Behaviour {
		public int oneShots;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			oneShots++;
		}
	}

	/// <summary>
	/// Keeps the last trigger set; the animations themselves are the renderer's.
	/// </summary>
	public class Animator : Behaviour {
		public string trigger;

		public void SetTrigger (string name) {
			trigger = name;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public class Collision {
		public Transform transform;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetTextureOffset (string name, Vector2 value) {
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset (string name) {
			return offsets[name];
		}

		public void SetFloat (string name, float value) {
			floats[name] = value;
		}
	}

	public class Texture2D : Object {
	}

	public class Sprite : Object {
	}
}
