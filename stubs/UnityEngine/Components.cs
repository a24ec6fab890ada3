// Stand-in for Unity's built-in components (colliders, renderers, audio, particles, canvas, camera)
// and physics in x and y: they keep state for the host to show; nothing is drawn or played.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	// The box: world position + center, size times the world scale.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>
		/// The box never turns: it stays axis-aligned however the object is rotated, whereas
		/// Unity's BoxCollider turns with its transform.
		/// </summary>
		internal void Box(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(s, center);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component { }

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		// The nearest enabled box holding the ray's x,y on an active object, skipping layer 2 ("Ignore Raycast").
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			// ray.direction is never read and d can be negative, so boxes behind the origin are
			// hit too; Unity casts along the direction and reports only hits ahead of the origin.
			hit = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Player.all) {
				if (go.prefab || go.layer == 2 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					var b = c as BoxCollider;
					if (b is null || !b.enabled) continue;
					Vector3 min, max;
					b.Box(out min, out max);
					Vector3 o = ray.origin;
					if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y) continue;
					float d = min.z - o.z;
					if (found && d >= hit.distance) continue;
					found = true;
					hit = new RaycastHit { collider = b, distance = d, point = new Vector3(o.x, o.y, min.z) };
				}
			}
			return found;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake = true;
		bool paused;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Pause or Stop, even with no clip; in Unity, Play with no clip
		/// leaves it false, and it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
		public void Stop() { isPlaying = false; paused = false; }

		internal override void OnAwake() { if (playOnAwake) Play(); }
	}

	// Plays from its Awake; isStopped once duration seconds have passed.
	public class ParticleSystem : Component {
		public Color startColor = Color.white;
		public float duration = 1f;
		public int particleCount;
		float startTime;

		public bool isStopped { get { return awoken && Time.time >= startTime + duration; } }

		public void Emit(int count) { particleCount += count; }

		internal override void OnAwake() { startTime = Time.time; }
	}

	public class Canvas : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class CanvasGroup : Component {
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	// Orthographic, looking down +z; 2 * orthographicSize world units span the screen's height.
	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject go in Player.all) {
					if (go.prefab || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (!(c is null) && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// The orthographic flag and the camera's rotation are never read, so projection is always
		/// orthographic down +z; Unity projects in perspective when orthographic is false and
		/// follows the rotation.
		/// </summary>
		float Unit { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0, 0, 1));
		}
	}
}
