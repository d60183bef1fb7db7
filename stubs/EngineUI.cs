// A plain stand-in of the Unity engine for running the game's scripts here: UI, media, rendering and
// physics types. They keep state only: nothing is drawn, played, animated or simulated; a raycast
// meets colliders as boxes (collision and trigger messages are sent by the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main { get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop;
		bool playing, paused;
		// The last clip given to PlayOneShot.
		public AudioClip lastOneShot;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; paused = false; }
		public void Stop() { playing = paused = false; }
		// A paused source is not playing; Play resumes it.
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { lastOneShot = clip; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public float speed = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool b) && b; }
	}

	// Legacy animation: remembers the clip asked for ("" for the default clip) until stopped.
	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { playing = ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public int maxParticles = 1000;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		internal static void Reset() { shaders.Clear(); }
		// One object per name, as the engine's shaders are.
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
		}
		internal override Object CloneAsset() { return new Material(this); }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool own;
		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!own && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				own = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool enabled = true;
		public PhysicMaterial sharedMaterial;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		// No simulation: only impulses and velocity changes act, at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		Vector3 Change(Vector3 f, ForceMode mode) { return mode == ForceMode.Impulse ? f / mass : mode == ForceMode.VelocityChange ? f : Vector3.zero; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	// Built by the host for the collision messages it sends.
	public class Collision
	{
		public GameObject gameObject { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Transform transform { get { return gameObject?.transform; } }
		public Rigidbody rigidbody { get { return gameObject?.GetComponent<Rigidbody>(); } }
	}

	public struct RaycastHit
	{
		public float distance { get; set; }
		public Vector3 point { get; set; }
		public Transform transform { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }

		// The nearest enabled collider of an active object, each a box around its object's position with
		// its scale for size (rotation left out); as in Unity, a collider holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
			{
				Vector3 low = c.transform.position - c.transform.lossyScale * 0.5f - origin, high = low + c.transform.lossyScale;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				foreach (var (l, h, k) in new[] { (low.x, high.x, d.x), (low.y, high.y, d.y), (low.z, high.z, d.z) })
				{
					enter = Math.Max(enter, Math.Min(l / k, h / k));
					exit = Math.Min(exit, Math.Max(l / k, h / k));
				}
				if (enter > 0f && enter <= exit && (hitInfo.transform == null || enter < hitInfo.distance))
				{
					hitInfo = new RaycastHit { distance = enter, point = origin + d * enter, transform = c.transform };
				}
			}
			return hitInfo.transform != null;
		}
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
	}

	public struct LayerMask
	{
		// Unity's built-in layers and the game's car layer.
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "Car_Layer": return 31;
				default: return -1;
			}
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}
}
