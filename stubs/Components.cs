// Stand-in for the Unity engine: the components the game scripts use. Physics is not simulated:
// bodies and wheels keep what the scripts set, and the host sets what the engine would report.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;
		public Vector3 velocity { get; set; }
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>A force acting for one physics step changes the velocity by F·dt/m.</summary>
		public void AddForce(Vector3 force) {
			velocity += force * (Time.fixedDeltaTime / mass);
		}
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		/// <summary>Set by the host, as the engine's physics would.</summary>
		public float rpm;
	}

	public class Collision {
		internal Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
	}

	public class AudioClip : Object {
		public float length { get; internal set; }
	}

	/// <summary>Keeps its settings and the clips it was asked to play.</summary>
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public List<AudioClip> played = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
			if (clip) {
				played.Add(clip);
			}
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (!clip) {
				Debug.Log("PlayOneShot was called with a null AudioClip.");
				return;
			}
			played.Add(clip);
		}

		internal override void Copied() { played = new List<AudioClip>(); }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	/// <summary>A screen element: its rect is the viewport position of its transform, in pixels,
	/// moved by pixelInset.</summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) {
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class Animation : Behaviour {
		/// <summary>Set by the host.</summary>
		public bool isPlaying { get; set; }
	}

	public class Halo : Behaviour {
	}

	public class HideInInspector : Attribute {
	}

	public abstract class PropertyAttribute : Attribute {
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
		public Color color = Color.white;
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>Empty: the scripts only name its namespace.</summary>
	public static class SceneManager {
	}
}
