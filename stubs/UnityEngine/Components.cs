// Stand-in for UnityEngine's built-in components and assets: Camera, colliders, renderers, meshes,
// materials, audio, particles, projectors, collisions, and the GUI and Gizmos calls (nothing is
// drawn or played; they keep their settings so the game and the example can read them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>
		/// The aspect here always follows the screen size and cannot be set, unlike Unity, where
		/// Camera.aspect can be assigned.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The first enabled camera of an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.scene)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.camera != null && g.camera.enabled) return g.camera;
				return null;
			}
		}

		/// <summary>
		/// Half the view's height at distance z along the camera's forward.
		/// </summary>
		float HalfHeight (float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float h = HalfHeight(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}

	public class Collider : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		Vector3 m_Center;
		[SerializeField]
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		/// <summary>
		/// The world box around the local box through the transform.
		/// </summary>
		public override Bounds bounds { get { return Engine.WorldBox(transform, new Bounds(m_Center, m_Size)); } }
	}

	public class Renderer : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		Material m_Material;
		bool own;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; own = false; } }
		/// <summary>
		/// This renderer's own copy, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				// The copy keeps the shared material's name, unlike Unity, where the instance made
				// by renderer.material gets " (Instance)" added to its name.
				if (!own && m_Material != null) m_Material = new Material(m_Material);
				own = true;
				return m_Material;
			}
			set { m_Material = value; own = true; }
		}

		/// <summary>
		/// The world box of the MeshFilter's mesh.
		/// </summary>
		public virtual Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				if (mf == null || mf.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				return Engine.WorldBox(transform, mf.sharedMesh.bounds);
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		[SerializeField]
		Vector3[] m_Positions = new Vector3[2];

		public void SetPosition (int i, Vector3 p) { m_Positions[i] = p; }

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(Point(0), Vector3.zero);
				for (int i = 1; i < m_Positions.Length; i++) b.Encapsulate(Point(i));
				return b;
			}
		}
		Vector3 Point (int i) { return useWorldSpace ? m_Positions[i] : transform.TransformPoint(m_Positions[i]); }
	}

	public class MeshFilter : Component
	{
		[SerializeField]
		Mesh m_Mesh;
		bool own;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; own = false; } }
		/// <summary>
		/// This filter's own copy, made on first use.
		/// </summary>
		public Mesh mesh
		{
			get
			{
				if (!own && m_Mesh != null) m_Mesh = new Mesh(m_Mesh);
				own = true;
				return m_Mesh;
			}
			set { m_Mesh = value; own = true; }
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] u = new Vector2[0];
		Vector4[] tan = new Vector4[0];
		Color[] col = new Color[0];
		List<int[]> tris = new List<int[]> { new int[0] };

		public Mesh () { name = ""; }
		internal Mesh (Mesh m)
		{
			name = m.name + " Instance";
			v = m.vertices; n = m.normals; u = m.uv; tan = m.tangents; col = m.colors;
			tris = m.tris.ConvertAll(t => (int[])t.Clone());
			bounds = m.bounds;
		}

		/// <summary>
		/// Stand-in only: the unit cube the placeholders use.
		/// </summary>
		internal static Mesh Cube ()
		{
			Mesh m = new Mesh { name = "Cube" };
			Vector3[] c = new Vector3[8];
			for (int i = 0; i < 8; i++) c[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
			m.vertices = c;
			m.triangles = new int[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
			m.RecalculateBounds();
			m.RecalculateNormals();
			return m;
		}

		public Vector3[] vertices { get { return (Vector3[])v.Clone(); } set { v = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])n.Clone(); } set { n = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])u.Clone(); } set { u = (Vector2[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])tan.Clone(); } set { tan = (Vector4[])value.Clone(); } }
		public Color[] colors { get { return (Color[])col.Clone(); } set { col = (Color[])value.Clone(); } }
		public int[] triangles { get { return GetTriangles(0); } set { SetTriangles(value, 0); } }
		public Bounds bounds { get; set; }
		public int subMeshCount
		{
			get { return tris.Count; }
			set { while (tris.Count < value) tris.Add(new int[0]); if (tris.Count > value) tris.RemoveRange(value, tris.Count - value); }
		}

		public int[] GetTriangles (int sub) { return (int[])tris[sub].Clone(); }
		/// <summary>
		/// A submesh index past the end grows subMeshCount here, and the indices are never checked
		/// against the vertex count, unlike Unity, which reports an error for either.
		/// </summary>
		public void SetTriangles (int[] t, int sub) { if (sub >= tris.Count) subMeshCount = sub + 1; tris[sub] = (int[])t.Clone(); }

		public void RecalculateBounds ()
		{
			Bounds b = new Bounds(v.Length > 0 ? v[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 p in v) b.Encapsulate(p);
			bounds = b;
		}

		/// <summary>
		/// Each vertex gets the normalised sum of the face normals around it.
		/// </summary>
		public void RecalculateNormals ()
		{
			Vector3[] res = new Vector3[v.Length];
			foreach (int[] t in tris)
				for (int i = 0; i + 2 < t.Length; i += 3) {
					Vector3 f = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
					for (int k = 0; k < 3; k++) res[t[i + k]] += f;
				}
			for (int i = 0; i < res.Length; i++) res[i] = res[i].normalized;
			n = res;
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, where a shader that cannot be found
		/// gives null.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Vector2 mainTextureOffset;
		public int renderQueue = 2000;
		public Shader shader;

		public Material (Shader shader) { this.shader = shader; name = shader.name; }
		public Material (Material m)
		{
			name = m.name;
			shader = m.shader;
			colors = new Dictionary<string, Color>(m.colors);
			mainTextureOffset = m.mainTextureOffset;
			renderQueue = m.renderQueue;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor (string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : new Color(1, 1, 1, 1); }
		public void SetColor (string prop, Color c) { colors[prop] = c; }
	}

	public sealed class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play () {}
		public void Stop () {}
		public void PlayOneShot (AudioClip c, float volume) {}
	}

	public class AudioListener : Behaviour {}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		/// <summary>
		/// Each call adds exactly one particle, and particles never die, unlike Unity's legacy
		/// emitter, where Emit spits out a random number between minEmission and maxEmission and
		/// particles are removed as they age.
		/// </summary>
		public void Emit () { particleCount++; }
	}

	public class Projector : Behaviour
	{
		public Material material;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public sealed class GUISkin : Object {}

	/// <summary>
	/// OnGUI is never called: nothing is drawn.
	/// </summary>
	public static class GUI
	{
		public static Color color;
		public static void Label (Rect r, string text) {}
		public static void Box (Rect r, string text) {}
	}

	/// <summary>
	/// OnDrawGizmos is never called: nothing is drawn.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) {}
		public static void DrawLine (Vector3 from, Vector3 to) {}
	}
}
