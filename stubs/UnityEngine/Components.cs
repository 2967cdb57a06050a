// Stand-in for the Unity engine (UnityEngine): cameras, lights, renderers, sound state, materials and a plain box physics where nothing moves by itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera over the 800 x 480 screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect = (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get {
				return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		/// <summary>
		/// This maps as an orthographic camera facing along z with no rotation, whatever the
		/// camera's settings, unlike Unity, which applies the camera's projection and rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (screen.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				at.y + (screen.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 at = transform.position;
			return new Vector3(((world.x - at.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((world.y - at.y) / (2 * orthographicSize) + 0.5f) * Screen.height, world.z - at.z);
		}

		public Ray ScreenPointToRay(Vector3 screen) { return new Ray(ScreenToWorldPoint(screen), transform.forward); }
	}

	public class Light : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material material;
	}

	/// <summary>No sound is made: the source only keeps its state.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;

		public bool loop, mute;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
		/// does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		public byte[] imageBytes = new byte[0];

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Keeps the bytes; a PNG's size is read from its header.</summary>
		public bool LoadImage(byte[] data)
		{
			imageBytes = data;
			// Only PNG data succeeds here and no pixels are decoded, unlike Unity, which also
			// loads JPEG.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Texture mainTexture;

		/// <summary>
		/// The shader argument is ignored, unlike Unity, whose constructor sets it.
		/// </summary>
		public Material(Shader shader = null) { }

		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity, angularVelocity;

		public bool isKinematic;
	}

	/// <summary>An axis-aligned box: center and size in the object's space.</summary>
	public class Collider : Component
	{
		public Vector3 center;

		public Vector3 size = Vector3.one;

		public bool isTrigger;

		/// <summary>A ray that starts inside the box does not hit it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (this is WheelCollider)
				return false;
			Vector3 middle = transform.TransformPoint(center), half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			float near = 0, far = maxDistance;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				float origin = ray.origin[i], direction = ray.direction[i];
				float low = middle[i] - Math.Abs(half[i]), high = middle[i] + Math.Abs(half[i]);
				inside &= origin >= low && origin <= high;
				if (Math.Abs(direction) < 1e-9f) {
					if (origin < low || origin > high)
						return false;
					continue;
				}
				float enter = (low - origin) / direction, leave = (high - origin) / direction;
				near = Math.Max(near, Math.Min(enter, leave));
				far = Math.Min(far, Math.Max(enter, leave));
				if (near > far)
					return false;
			}
			if (inside)
				return false;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = this };
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, suspensionDistance, radius, rpm;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		/// <summary>The other side's rigidbody object, else its collider's object.</summary>
		public GameObject gameObject;
	}

	public static class Physics
	{
		/// <summary>The nearest box hit by the ray among the active objects' colliders.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Ray ray = new Ray(origin, direction);
			foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy).ToArray())
				foreach (Collider collider in g.components.OfType<Collider>()) {
					RaycastHit hit;
					if (collider.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance)) {
						hitInfo = hit;
						found = true;
					}
				}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));
		}
	}
}
