using UnityEngine;

/// <summary>
/// Dents the meshes in DeformMeshes, either on a direct DeformMesh(point, force) call or on a
/// collision strong enough.
/// </summary>
public class DeformDamage : MonoBehaviour {
	[HideInInspector]
	public float minForce = 1.0f;		// minimum force for collider to take effect
	[HideInInspector]
	public float multiplier = .1f;		// multiplier for force

	public Vector3  edDir		= Vector3.right;
	public Vector3	edPoint;
	public float	edForce		= 8;
	[HideInInspector]
	public int		edLOD;

	public float deformRadius	= 10;		// the radius under which cloth vertices will be affected by collision
	public float deformNoise	= .1f;		// the noise applied to the cloth to simulate folding/wrinkles
	public float maxDeform		= 10;		// this determines how far the cloth can be deformed from original shape, 0 means no deform
	
	public MeshFilter[] DeformMeshes	= new MeshFilter[0];		// meshes to deform
	VertexData[] m_meshData;		// holds data for permanent deformations

	#region Unity calls
	void Start () {
		// m_meshData[i] belongs to DeformMeshes[i]. Reading .mesh gives each filter its own mesh,
		// whose original vertices are kept as the clamp reference for collisions.
		m_meshData = new VertexData[DeformMeshes.Length];

		//store original vertex positions
		for (int i=0; i<DeformMeshes.Length; i++) {
			m_meshData[i] = new VertexData();
			m_meshData[i].permaVerts = DeformMeshes[i].mesh.vertices;
		}
	}

	// gameObject takes a force projectile
	public void DeformMesh(Vector3 contactPoint, Vector3 contactForce) {
		
		for (int im=0; im<DeformMeshes.Length; im++) {
			// disable copy-on-write
			Mesh mesh	= DeformMeshes[im].sharedMesh;
			// Each call rebuilds a fresh mesh from the current shared one and assigns it, so the
			// shared asset is never edited. " Instance" is appended only once.
			Mesh bakMesh		= new Mesh();
			bakMesh.name		= mesh.name + (mesh.name.Contains("Instance") ? string.Empty : " Instance");
			bakMesh.vertices	= mesh.vertices;
			bakMesh.uv			= mesh.uv;
			bakMesh.subMeshCount= mesh.subMeshCount;
			for (int i=0; i<bakMesh.subMeshCount; i++)
				bakMesh.SetTriangles(mesh.GetTriangles(i), i);
			bakMesh.tangents	= mesh.tangents;
			// added colors because we have baked shadows in them and we don't want to 
			// suffer the consequences
			bakMesh.colors = mesh.colors;
			bakMesh.RecalculateBounds();
			bakMesh.RecalculateNormals();
			DeformMeshes[im].sharedMesh = bakMesh;
			// The copy it replaces belonged to this filter alone; a shared asset stays.
			if (mesh.name.Contains("Instance"))
				Destroy(mesh);
			// Taken after the copy, so maxDeform here limits movement within this call, measured
			// from the shape before the hit.
			Vector3[] originalMesh = bakMesh.vertices;
			
			Transform myT = DeformMeshes[im].transform;
			Vector3[] verts = bakMesh.vertices;

			for (int i=0; i<verts.Length; i++) {
				Vector3 wv = myT.localToWorldMatrix.MultiplyPoint(verts[i]);
				float dist = (contactPoint-wv).magnitude;
				if (dist < deformRadius) {
					// Linear falloff in world space, e.g. with deformRadius 10 a vertex 4 away
					// moves by 0.6 of contactForce, plus noise.
					wv += contactForce*(deformRadius-dist)/deformRadius + Random.onUnitSphere*deformNoise;
					Vector3 vorig = myT.localToWorldMatrix.MultiplyPoint(originalMesh[i]);
					Vector3 del = wv - vorig;
					if (del.magnitude > maxDeform)
						wv = vorig + del.normalized * maxDeform;
					verts[i] = myT.worldToLocalMatrix.MultiplyPoint(wv);
				}
			}
			bakMesh.vertices = verts;

			bakMesh.RecalculateNormals();
			bakMesh.RecalculateBounds();
		}
	}
	#endregion

	#region Mesh Deformation
	public class VertexData {
		public Vector3[] permaVerts;
	}

	/// <summary>
	/// Works in the mesh's local space and clamps against permaVerts, so the total dent over many
	/// hits stays within maxDeform of the shape captured in Start.
	/// </summary>
	void DeformMesh(Mesh mesh, Vector3[] originalMesh, Transform localTransform, ContactPoint[] contactPoints, Vector3 contactForce) {
		Vector3[] deformingMesh = mesh.vertices;
		
		foreach (ContactPoint cp in contactPoints) {
			//center the force direction around the mesh's origins
			Vector3 point = localTransform.InverseTransformPoint(cp.point);

			for (int i=0; i<deformingMesh.Length; i++) {
				//the distance from the point to each vertex
				float preMag = (point-deformingMesh[i]).magnitude;
				
				//check against the radius
				if (preMag < deformRadius) {
					//apply the force + noise
					deformingMesh[i] += contactForce * (deformRadius - preMag) / deformRadius + (Random.onUnitSphere*deformNoise);
				
					//check against the max allowed deformation
					Vector3 delta = deformingMesh[i] - originalMesh[i];
					if (delta.magnitude > maxDeform) {
						deformingMesh[i] = originalMesh[i] + delta.normalized * maxDeform;
					}
				}
			}
		}
		mesh.vertices = deformingMesh;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}

	void OnCollisionEnter(Collision collision) {
		// Collisions slower than minForce leave the mesh untouched.
		if (collision.relativeVelocity.magnitude >= minForce) {
			// Turned into a local direction for the local-space overload. For example, relative
			// speed 20 with multiplier .1 gives 20*.1*.1 = 0.2 units.
			Vector3 localFdir = transform.InverseTransformDirection(collision.relativeVelocity) * multiplier * .1f;

			for (int i=0; i<DeformMeshes.Length; i++) {
				DeformMesh(DeformMeshes[i].mesh, m_meshData[i].permaVerts, DeformMeshes[i].transform, collision.contacts, localFdir);
			}
		}
	}
	#endregion
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		// edPoint is drawn in world space.
		Gizmos.DrawWireSphere(edPoint, deformRadius);
	}
}
