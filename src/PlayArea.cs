using UnityEngine;

/// <summary>
/// The visible rectangle in world units, derived from the main camera's screen corners. It assumes
/// the camera axes line up with world x and y.
/// </summary>
public class PlayArea : MonoBehaviour {
	public enum EdgeDir { Up, Left, Down, Right }
	static PlayArea _instance;
	[HideInInspector]
	public Vector3 center;
	[HideInInspector]
	public Vector3 size;

	Camera cam;
	float w, h;

	public float	depthSpawnerRangeStart = 50;

	public static PlayArea instance { get {
		if (_instance != null) return _instance;
		_instance = FindObjectOfType(typeof(PlayArea)) as PlayArea;
		// Runs Start directly so center and size are ready even before Unity calls it. This throws
		// if no PlayArea exists in the scene.
		_instance.Start();
		return _instance;
	} }

	public Vector3 min { get { return center - size/2; } }
	public Vector3 max { get { return center + size/2; } }

	void Start() {
		_instance = this;
		cam = Camera.main;
		UpdateSize();
	}

	void UpdateSize() {
		// Recomputed only when the screen size changes. size.z is fixed at 1.
		if (Screen.width != w || Screen.height != h) {
			w = Screen.width;
			h = Screen.height;
			Vector3 p0 = cam.ScreenToWorldPoint(new Vector3(0, 0, 0));
			Vector3 p1 = cam.ScreenToWorldPoint(new Vector3(Screen.width,	0, 0));
			Vector3 p2 = cam.ScreenToWorldPoint(new Vector3(0, Screen.height,0));
			size = new Vector3((p0-p1).magnitude, (p2-p0).magnitude, 1);
			center = p0 + size/2;
		}
	}

	/// <summary>
	/// a point on the edge in given direction and r-distance to corner,
	/// dist i. units from there, r &lt; -1 => left, r &gt; 1 => right
	/// </summary>
	public Vector3 getPointOnEdge(EdgeDir dir, float r, float dn) {
		// r beyond ±1 continues onto the neighbouring edge and recurses until it is in range. For
		// example, Up with r -1.5 becomes Right with r 0.5. Enum order matters here.
		if (r < -1) return getPointOnEdge(dir-1<0? dir+3: dir-1, 2+r, dn);
		if (r > 1) return getPointOnEdge(dir+1>EdgeDir.Right? dir-3: dir+1, r-2, dn);
		
		Vector3 n = Vector3.zero, p = Vector3.zero;
		switch (dir) {
		case EdgeDir.Up:
			p = center + size.y/2*Vector3.up - r*size.x/2*Vector3.right;
			n = Vector3.up;
			break;
		case EdgeDir.Down:
			p = center - size.y/2*Vector3.up + r*size.x/2*Vector3.right;
			n = -Vector3.up;
			break;
		case EdgeDir.Left:
			p = center - size.x/2*Vector3.right - r*size.y/2*Vector3.up;
			n = -Vector3.right;
			break;
		case EdgeDir.Right:
			p = center + size.x/2*Vector3.right + r*size.y/2*Vector3.up;
			n = Vector3.right;
			break;
		}
		// dn moves the point along the outward normal. The result's z is always 0.
		return UtilMath.SetZ(p + n*dn, 0);
	}

	/// <summary>
	/// translate into the viewport
	/// </summary>
	public Vector3  RestrictInBounds(Vector3 p, Vector3 ds) {
		p.x = Mathf.Clamp(p.x, min.x+ds.x/2, max.x-ds.x/2);
		// The y range is shifted up by 8 units at both ends.
		p.y = Mathf.Clamp(p.y, min.y+ds.y/2+8, max.y-ds.y/2+8);
		return p;
	}

	/// <summary>
	/// contains in playarea
	/// </summary>
	public bool	Contains(Vector3 p, Vector3 ds) {
		// True if a box of size ds at p overlaps the area at all, not only when it is fully
		// inside.
		bool lx = p.x + ds.x/2 >= min.x, hx = p.x - ds.x/2 <= max.x;
		bool ly = p.y + ds.y/2 >= min.y, hy = p.y - ds.y/2 <= max.y;
		return lx && hx && ly && hy;
	}

	/// <summary>
	/// position on playarea as play-area units
	/// </summary>
	public Vector3	PlayAreaToWorld(Vector3 p) {  // p expressed in playarea units
		// (0,0) maps to min and (1,1) to max. z is unchanged because size.z is 1.
		p.Scale(size);
		return UtilMath.SetZ(min + p, p.z);
	}

	/// <summary>
	/// from isometric world into play-area
	/// </summary>
	public Vector3 WorldToPlayArea(Vector3 p) {
		// The inverse mapping, e.g. the area center gives (0.5, 0.5). z passes through.
		float x = (p.x - min.x) / size.x;
		float y = (p.y - min.y) / size.y;
		return new Vector3(x, y, p.z);
	}
}
