/*
 * Scrolls the camera right at an eased speed and switches scenery groups after a random time from
 * each group's dtRange. On a switch the old tilers are stopped and the new group's tilers start at
 * the old ones' furthest tile edge, so the scenery stays continuous.
 */
using UnityEngine;
using System.Collections.Generic;

public class TilerManager : MonoBehaviour {
	[System.Serializable]
	public class TilerGroup {
		// We define yAnchor and dt to avoid abrupt changes when changing the groups....
		public float yAnchor;
		public float dt;
		public List<Tiler> tilerPrefs = new List<Tiler>();
		public float speedMul = 1f;
		public Range dtRange = new Range(20f, 30f);
		public bool enabled = true;

		public List<Tiler> tilers = new List<Tiler>();
	}

	public Camera cam;
	TilerGroup curGroup;
	public List<TilerGroup> groups = new List<TilerGroup>();
	float t0;
	public float normalSpeed = 30;
	public float speedLerp = 10f;
	public float yLerp = 10f;
	float speed;

	void Start() {
		ChangeGroup(false);
	}
	void Update() {
		if (Time.time > t0 + curGroup.dt) {
			ChangeGroup(true);
		}

		Vector3 pos = cam.transform.position;
		// Eases toward the target each frame; with speedLerp 10 at 60 frames per second, about a
		// sixth of the gap closes per frame.
		speed = Mathf.Lerp(speed, normalSpeed * curGroup.speedMul, Time.deltaTime * speedLerp);
		pos += Vector3.right * speed * Time.deltaTime;
		pos.y = Mathf.Lerp(pos.y, curGroup.yAnchor, Time.deltaTime * yLerp);
		cam.transform.position = pos;
	}

	void ChangeGroup(bool fade = false) {
		// stop the previous tilers, get the max x.
		TilerGroup prev = curGroup;
		float maxX = Mathf.NegativeInfinity;
		if (prev != null) {
			foreach (var it in prev.tilers) {
				maxX = Mathf.Max(maxX, it.getMaxX());
				it.stop = true;
			}
		}

		// pick a random group
		int iprev = groups.IndexOf(curGroup);
		// Scans from a random index, wrapping, skipping the current and disabled groups; if none
		// qualifies, the current group is rebuilt.
		int r = Random.Range(0, groups.Count);
		TilerGroup g = null;
		for (int i = 0; i < groups.Count; ++i) {
			int j = (i + r) % groups.Count;
			if (j == iprev)
				continue;
			TilerGroup tmp = groups[j];
			if (!tmp.enabled)
				continue;

			g = tmp;
			break;
		}
		if (g == null)
			g = curGroup; // oh well..
		curGroup = g;

		// instantiate
		g.tilers.Clear();
		for (int i = 0; i < g.tilerPrefs.Count; ++i) {
			Tiler pref = g.tilerPrefs[i];
			GameObject go = Instantiate(pref.gameObject) as GameObject;
			Tiler t = go.GetComponent<Tiler>();
			t.cam = cam;
			// On the first call there are no previous tilers, so startX is left unset and the
			// tilers fill the view themselves.
			if (maxX != Mathf.NegativeInfinity)
				t.startX = maxX;
			g.tilers.Add(t);
			go.transform.parent = transform;
		}

		// recompute random time
		g.dt = Random.Range(g.dtRange.v0, g.dtRange.v1);

		if (!fade) {
			// cam y must must be continuous with the cur group
			cam.transform.position = cam.transform.position.SetY( curGroup.yAnchor );
		}

		t0 = Time.time;
	}
}
