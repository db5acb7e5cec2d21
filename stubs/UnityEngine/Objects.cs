// Stand-in for UnityEngine's object model: Object (destroyed objects equal null), GameObject,
// Component, Transform (a real hierarchy of local poses), Behaviour and MonoBehaviour. The life
// cycle, messages and cloning they hand on to live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute {}
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) {} }
	/// <summary>
	/// The type argument is ignored, so AddComponent here never adds the required components the
	/// way Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent (Type t) {} }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate (Object original) { return Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, true, position, rotation);
		}
		/// <summary>
		/// Happens at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) { if (o) Engine.toDestroy.Add(o); }
		public static void DestroyImmediate (Object o) { Engine.DestroyNow(o); }
		public static Object FindObjectOfType (Type t)
		{
			Object[] all = FindObjectsOfType(t);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// Active objects of the scene only; the array's runtime type is t[].
		/// </summary>
		public static Object[] FindObjectsOfType (Type t)
		{
			List<Object> res = new List<Object>();
			// Only components are gathered, so asking for typeof(GameObject) gives an empty array
			// here. Unity returns the active GameObjects.
			foreach (GameObject g in Engine.scene)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (t.IsInstanceOfType(c)) res.Add(c);
			Array a = Array.CreateInstance(t, res.Count);
			for (int i = 0; i < res.Count; i++) a.SetValue(res[i], i);
			return (Object[])a;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		internal bool prefab;
		Transform t;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.scene.Add(this);
		}
		public GameObject (string name, params Type[] types) : this(name)
		{
			foreach (Type c in types) AddComponent(c);
		}

		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>().sharedMesh = Mesh.Cube();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BoxCollider>();
			return g;
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { return self && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == self) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, value);
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			List<T> res = new List<T>();
			Collect(this, includeInactive, res);
			return res.ToArray();
		}
		static void Collect<T> (GameObject g, bool inactive, List<T> res) where T : Component
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T) res.Add((T)c);
			foreach (Transform ch in g.t.children) Collect(ch.gameObject, inactive, res);
		}
		public T GetComponentInParent<T> () where T : Component
		{
			for (Transform p = t; p != null; p = p.parent) {
				if (!p.gameObject.activeInHierarchy) continue;
				T c = p.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage (string method) { Engine.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object arg) { Engine.Send(this, method, arg, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, SendMessageOptions o) { Engine.Send(this, method, null, false, o); }
		public void SendMessage (string method, object arg, SendMessageOptions o) { Engine.Send(this, method, arg, true, o); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// An undefined tag matches nothing here and gives an empty array. Unity throws a
			// UnityException for a tag that is not defined.
			return Engine.scene.FindAll(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public enum PrimitiveType { Cube }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string tag) { return go.tag == tag; }

		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}
		public T GetComponentInParent<T> () where T : Component { return go.GetComponentInParent<T>(); }

		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }

		public void SendMessage (string method) { go.SendMessage(method); }
		public void SendMessage (string method, object arg) { go.SendMessage(method, arg); }
		public void SendMessage (string method, SendMessageOptions o) { go.SendMessage(method, o); }
		public void SendMessage (string method, object arg, SendMessageOptions o) { go.SendMessage(method, arg, o); }
	}

	public class Transform : Component
	{
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		/// <summary>
		/// Kept normalised; an invalid (zero) rotation becomes the identity.
		/// </summary>
		public Quaternion localRotation { get { return lr; } set { lr = value.Normalized(); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
				return par == null ? m : par.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return par == null ? lp : par.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = par == null ? value : par.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Setting it keeps the world pose.
		/// </summary>
		public Transform parent
		{
			get { return par; }
			set
			{
				if (value == par) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = go.activeInHierarchy;
				if (par != null) par.children.Remove(this);
				par = value;
				if (par != null) par.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				ls = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				if (was != go.activeInHierarchy) Engine.ActiveChanged(go, !was);
			}
		}
		internal void SetParentLocal (Transform p)
		{
			par = p;
			p.children.Add(this);
		}
		internal void Detach ()
		{
			if (par != null) par.children.Remove(this);
			par = null;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children[i]; }
		/// <summary>
		/// This finds only a direct child whose name matches exactly. Unity's Find and FindChild
		/// also take a slash-separated path to deeper descendants.
		/// </summary>
		public Transform FindChild (string name) { return children.Find(c => c.name == name); }

		public Vector3 TransformPoint (Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint (Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse(rotation) * d; }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		internal bool awoken, onEnabled, started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (go != null && go.activeInHierarchy && awoken) Engine.Notify(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines () { Engine.StopCoroutines(this); }
		/// <summary>
		/// This runs as a coroutine, so StopAllCoroutines cancels a pending Invoke in this stub. In
		/// Unity, Invoke is kept apart from coroutines and only CancelInvoke stops it.
		/// </summary>
		public void Invoke (string method, float time) { StartCoroutine(InvokeAfter(method, time)); }
		IEnumerator InvokeAfter (string method, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, method);
		}
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}
}
