/*
 * Builds scrolling scenery: each layer lays random prefab tiles along x at its own depth, keeping
 * the strip the camera sees covered as it moves right and destroying tiles left behind. Dense
 * layers place tiles edge to edge, sparse ones space them by about sparseDx. When stop is set no
 * tiles are added, and once every layer is empty the object destroys itself. getMaxX and startX
 * let a following tiler continue where this one ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tiler : MonoBehaviour {
	[System.Serializable]
	public class Layer {
		public bool sparse = false; // sparse or dense tiling
		public float z = 100f;
		public float sparseDx = 100f;

		[HideInInspector]
		public Transform par;
		[HideInInspector]
		public Range range;
		[HideInInspector]
		public List<Tile> tile = new List<Tile>();

		[HideInInspector]
		public float sparseNextX; // only for sparse!
	}

	/// <summary>
	/// Returns the right edge of the last tile over all layers, or negative infinity if no layer
	/// has tiles.
	/// </summary>
	public float getMaxX() {
		float x = Mathf.NegativeInfinity;
		for (int i = 0; i < layer.Count; ++i) {
			Layer l = layer[i];
			if (l.tile.Count > 0) {
				x = Mathf.Max(x, l.tile[l.tile.Count-1].x1);
			}
		}
		return x;
	}

	public class Tile {
		public GameObject g;
		public float x0, x1; // range where this tile occupies
		public float dz; // an amount to check to ensure that a tile is out of the camera view before deleting it
	}

	Tile MakeTile(Layer l, float x) {
		int iPref = Random.Range(0, pref.Length);
		Bounds b = prefBounds[iPref];
		GameObject g = Instantiate(pref[iPref]) as GameObject;
		// Offset from the bounds' bottom centre to the pivot, so the tile's left edge lands on x
		// and its bottom on y 0.
		Vector3 posCorrection = g.transform.position - b.center.SetY(b.min.y);
		g.transform.position = new Vector3(x + b.size.x/2, 0, l.z) + posCorrection;
		g.transform.parent = l.par;
		g.layer = gameObject.layer;

		Tile t = new Tile() {
			g = g,
			x0 = x,
			x1 = x+b.size.x,
			dz = b.size.z
		};
		return t;
	}

	public Camera cam;
	public GameObject[] pref;
	Bounds[] prefBounds;
	public List<Layer> layer = new List<Layer>();
	public float startX = -1f;
	public bool stop = false;

	void Start() {
		float x0 = cam.transform.position.x;

		// init each layer and compute the range
		for (int i = 0; i < layer.Count; ++i) {
			Layer l = layer[i];
			l.par = new GameObject("Layer"+i).transform;
			l.par.parent = transform;

			// Casts rays through the screen's left and right edges at mid-height onto the layer's
			// plane, storing the visible x span relative to the camera.
			Plane p = new Plane(-Vector3.forward, new Vector3(0,0,l.z));
			float dist;
			Ray r = cam.ScreenPointToRay(new Vector3(0, Screen.height/2, 0));
			p.Raycast(r, out dist);
			float left = r.GetPoint(dist).x;

			r = cam.ScreenPointToRay(new Vector3(Screen.width, Screen.height/2, 0));
			p.Raycast(r, out dist);
			float right = r.GetPoint(dist).x;

			l.range = new Range(left-x0, right-x0);
		}

		prefBounds = new Bounds[pref.Length];
		for (int i = 0; i < pref.Length; ++i) {
			prefBounds[i] = Util.getWorldBoundsPrefab(pref[i], false, true);
		}

		// init tiles
		for (int i = 0; i < layer.Count; ++i) {
			Layer l = layer[i];

			if (l.sparse) {
				// A startX other than -1 continues from a previous tiler; dense layers then begin
				// with one tile there and Update adds the rest.
				if (startX != -1) {
					l.sparseNextX = startX + Random.Range(0, l.sparseDx);
				} else {
					l.sparseNextX = x0 + Random.Range(0, l.sparseDx);
				}
			} else {
				if (startX != -1) {
					Tile t = MakeTile(l, startX);
					l.tile.Add(t);
				} else {
					float x = l.range.v0 + x0;
					while (x <= l.range.v1 + x0) {
						Tile t = MakeTile(l, x);
						x = t.x1;
						l.tile.Add(t);
					}
				}
			}
		}
	}

	void Update() {
		float x0 = cam.transform.position.x;

		bool bDel = true;
		for (int i = 0; i < layer.Count; ++i) {
			Layer l = layer[i];
				if (l.tile.Count > 0 || !stop) // keep deleting if we're stopped
					bDel = false;

				// while no a handful of tiles are within the display range...
				// generate new ones.
				// While some tiles are out of the display range.. delete them.

				if (l.sparse) {
					if (l.tile.Count > 0) {
						Tile t = l.tile[0];
						// A tile goes only once its right edge plus its depth is left of the view,
						// and at most one per layer each frame.
						if (t.x1 + t.dz < l.range.v0 + x0) {
							Destroy(t.g);
							l.tile.RemoveAt(0);
						}
					}
					// Sparse tiles spawn ahead, up to 1.5 times range.d past the left edge, with
					// gaps of 90 to 110 percent of sparseDx.
					if (!stop && l.sparseNextX < x0 + l.range.v0 + l.range.d * 1.5f) {
						Tile t = MakeTile(l, l.sparseNextX);
						l.tile.Add(t);
						l.sparseNextX = t.x1 + Random.Range(0.9f, 1.1f) * l.sparseDx;
					}
				} else {
					if (l.tile.Count > 0) {
						Tile t = l.tile[0];
						if (t.x1 + t.dz < l.range.v0 + x0) {
							Destroy(t.g);
							l.tile.RemoveAt(0);
						}
					}
					if (l.tile.Count > 0) {
						Tile t = l.tile[l.tile.Count-1];
						if (!stop && t.x0 < l.range.v1 + x0) {
							l.tile.Add( MakeTile(l, t.x1) );
						}
					}
				}
		}
		if (bDel)
			Destroy(gameObject);
	}
}
