// Stand-in for Unity's value types and assets (Vector2, Vector3, Quaternion, Ray, Camera, Rect,
// Color, Material, TextAsset, AudioSource, AudioClip): plain data with the arithmetic the game uses.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x; this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }
		public static Vector2 left { get { return new Vector2(-1, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y)
		{
			this.x = x; this.y = y; z = 0;
		}

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>
	/// This struct holds no components, so identity and every other rotation are the same empty
	/// value, where Unity's identity is (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Ray
	{
		Vector3 origin;
		Vector3 direction;

		/// <summary>
		/// The direction is kept as given, where Unity's Ray normalizes it, so GetPoint here scales
		/// by the direction's length.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin; this.direction = direction;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// An orthographic camera over screen space: the ray starts at the screen point, z 0, along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public class Material : Object
	{
	}

	public class TextAsset : Object
	{
		public readonly string text;

		/// <summary>
		/// Host call: the engine loads the asset; here the host hands in its text.
		/// </summary>
		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// AudioSource is a plain class made with new here, not a component on a GameObject as in
	/// Unity.
	/// </summary>
	public class AudioSource
	{
		public AudioClip clip;
	}
}
