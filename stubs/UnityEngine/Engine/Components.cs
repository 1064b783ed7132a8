// Stand-in for UnityEngine (Unity engine): the built-in components the scripts touch (Camera, renderers, 2D colliders, AudioSource, Animator,
// ParticleSystem) as plain state holders, plus LayerMask, Gizmos, Social and AndroidJavaClass, which do nothing here; VideoPlayer never plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public float orthographicSize = 5f;
		public RenderTexture targetTexture;


		// Orthographic mapping: screen centre = camera position, orthographicSize = half the screen height in world units.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		/// <summary>
		/// Draws nothing here, unlike Unity's Render, which draws the camera's view into its
		/// target.
		/// </summary>
		public void Render() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }

		public bool Create() => true;
		public void Release() { }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public int sortingOrder { get; set; }
		public Material material { get => m_Material ??= new Material(); set => m_Material = value; }
		public Material[] materials { get => new Material[] { material }; set => m_Material = value != null && value.Length > 0 ? value[0] : null; }
		/// <summary>
		/// A zero-size box at the object's position for every renderer here, while Unity's bounds
		/// enclose the drawn mesh or sprite.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 m_Offset;

		public Vector2 offset { get => m_Offset; set => m_Offset = value; }
		public virtual Bounds bounds => new Bounds((Vector3)((Vector2)transform.position + m_Offset), Vector3.zero);

	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;

		public Vector2 size { get => m_Size; set => m_Size = value; }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The size is scaled but not rotated here, while Unity's bounds enclose the
				// rotated box and so grow with rotation.
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(m_Size.x * s.x), Math.Abs(m_Size.y * s.y), 0f));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		[SerializeField] Vector2[] m_Points = Array.Empty<Vector2>();

		public Vector2[] points { get => (Vector2[])m_Points.Clone(); set => m_Points = value ?? Array.Empty<Vector2>(); }

		public override Bounds bounds
		{
			get
			{
				if (m_Points.Length == 0)
					return base.bounds;
				var b = new Bounds(transform.TransformPoint(m_Points[0] + offset), Vector3.zero);
				foreach (Vector2 p in m_Points)
					b.Encapsulate(transform.TransformPoint(p + offset));
				return b;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float time;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays no sound, and isPlaying stays true until Stop or Pause, while in Unity it turns
		/// false once a non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}

	// Keeps the parameters and triggers it is given; there are no states to play.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();


		public void SetTrigger(string name) => m_Params[name] = true;
		public void SetBool(string name, bool value) => m_Params[name] = value;
		public void SetInteger(string name, int value) => m_Params[name] = value;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
	}

	public struct LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		/// <summary>
		/// Knows only layers 0 to 5, so a layer added in the project's settings gives -1 here,
		/// while Unity returns its index.
		/// </summary>
		public static int NameToLayer(string layerName) => Array.IndexOf(s_Names, layerName);
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	// Stand-in for Unity's Social API (Google Play Games / Game Center): no one is signed in; every report fails.
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
		public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
		public static void ShowLeaderboardUI() { }
		public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();
	}

	// No Java here: calls do nothing.
	public class AndroidJavaClass : IDisposable
	{
		public AndroidJavaClass(string className) { }
		public void CallStatic(string methodName, params object[] args) { }
		public void Dispose() { }
	}
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public delegate void ErrorEventHandler(VideoPlayer source, string message);

		public event ErrorEventHandler errorReceived;

		public string url;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		// There is no video: it never starts playing.
		public void Play() => isPlaying = false;

		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}
}

namespace UnityEngine.SocialPlatforms
{
	// No Google Play / Game Center account here: sign-in fails.
	public class LocalUser : ILocalUser
	{
		public string id => string.Empty;
		public bool authenticated => false;
		public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
	}
}
