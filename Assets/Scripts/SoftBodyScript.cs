/*
 * Turns the mesh into a soft body. Start scales the mesh, merges nearby vertex indices, places a
 * small rigidbody ball at each distinct vertex position and hinges balls together along triangle
 * edges; Update copies ball positions back into the vertices each frame. ballList holds one entry
 * per vertex in vertex order, so coincident vertices share one ball object.
 */
using System;
using UnityEngine;

[Serializable]
public class SoftBodyScript : MonoBehaviour
{
	public float meshScale = 1;

	private MeshFilter filter;

	public GameObject ballObject;

	private UnityScript.Lang.Array ballList;
	/// <summary>
	/// Holds edge keys "a_b" that already have a joint, checked in both directions so each edge is
	/// linked once.
	/// </summary>
	private UnityScript.Lang.Array groups = new UnityScript.Lang.Array();
	private bool found;
	private string edgeKey;
	private HingeJoint aJoint;
	private GameObject go;
	private int links;

	public virtual void Start () {
		links = 0;

		// Template ball, cloned once per distinct vertex position and destroyed after all the
		// clones exist.
		ballObject = new GameObject("ballObject");
		ballObject.AddComponent(typeof(SphereCollider));

		SphereCollider circCollider = ballObject.GetComponent(typeof(SphereCollider)) as SphereCollider;
		circCollider.radius = 0.02f;
		ballObject.AddComponent(typeof(Rigidbody));

		ballList = new UnityScript.Lang.Array();

		// Scaling and merging come first, because the balls are placed at the scaled vertices and
		// the joints follow the merged triangles.
		forceBallSize();

		mergeVertices();

		filter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		int[] tris = mesh.triangles;

		Vector3[] verts = mesh.vertices;

		trace("verts " + verts.Length + " " + tris.Length);
		int j = 0;
		for (int i = 0; i < verts.Length; i++)
		{
			bool exists = false;
			foreach (object existingBall in ballList)
			{
				float distance = Vector3.Distance(transform.TransformPoint(verts[i]), ((GameObject)existingBall).transform.position);
				// A vertex within 0.1 world units of an earlier ball reuses that ball, which keeps
				// ballList aligned with vertex indices.
				if (distance < 0.1f)
				{
					exists = true;
					ballList.Add(existingBall);
					break;
				}
			}
			if (!exists)
			{
				j++;
				GameObject newBall = Instantiate(ballObject, transform.TransformPoint(verts[i]), Quaternion.identity) as GameObject;
				ballList.Add(newBall);
			}
		}
		Destroy(ballObject);

		for (int v = 0; v < tris.Length; v += 3)
		{
			int c = tris[v];
			int d = tris[v + 1];
			int e = tris[v + 2];

			edgeKey = "" + c + "_" + d;

			foreach (object existsGroup in groups)
			{
				// Keys use vertex indices, so an edge is matched whether a triangle lists it as
				// c_d or d_c.
				if (object.Equals(existsGroup, edgeKey) || object.Equals(existsGroup, "" + d + "_" + c))
				{
					found = true;
				}
			}
			if (!found)
			{
				connectBodys(ballList[c] as GameObject, ballList[d] as GameObject);
				groups.Add(edgeKey);
			}
			// Reset before the next edge, since found is one field shared by all three checks.
			found = false;

			edgeKey = "" + d + "_" + e;

			foreach (object existsGroup2 in groups)
			{
				if (object.Equals(existsGroup2, edgeKey) || object.Equals(existsGroup2, "" + e + "_" + d))
				{
					found = true;
				}
			}
			if (!found)
			{
				connectBodys(ballList[d] as GameObject, ballList[e] as GameObject);
				groups.Add(edgeKey);
			}
			found = false;


			edgeKey = "" + e + "_" + c;

			foreach (object existsGroup3 in groups)
			{
				if (object.Equals(existsGroup3, edgeKey) || object.Equals(existsGroup3, "" + c + "_" + e))
				{
					found = true;
				}
			}
			if (!found)
			{
				connectBodys(ballList[e] as GameObject, ballList[c] as GameObject);
				groups.Add(edgeKey);
			}
			found = false;
		}



		print("softbody.Start : vert length " + verts.Length + " tris :" + mesh.triangles.Length + " balllist :" + j + " links maade:" + links);

	}

	public virtual void connectBodys(GameObject bodyA, GameObject bodyB)
	{
		Joint hinge = bodyA.AddComponent(typeof(HingeJoint)) as Joint;
		links++;
		// links counts every attempt, including those where no joint could be added.
		if (hinge)
		{
			Rigidbody rig = bodyB.rigidbody;
			if (rig)
			{
				hinge.connectedBody = rig;
			}
		}
		else
		{
			trace("failed joint");
		}
	}


	// Update is called once per frame
	public virtual void Update () {


		Mesh mesh = filter.mesh;

		Vector3[] verts = mesh.vertices;

		// Ball 1 serves as the mesh origin: the object moves to it and vertices are stored
		// relative to it.
		GameObject middleBall = ballList[1] as GameObject;

		Vector3 toOrigin = middleBall.rigidbody.position;
		transform.position = toOrigin;

		for (int k = 0; k < verts.Length; k++)
		{
			if (ballList.length > k)
			{
				middleBall = ballList[k] as GameObject;
				verts[k] = -toOrigin + middleBall.rigidbody.position;
			}
		}

		mesh.vertices = verts;

		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}


	public virtual void forceBallSize()
	{
		// meshScale multiplies each local vertex; for example, 2 turns (0.5,0,0) into (1,0,0).
		filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		Vector3[] verts = mesh.vertices;
		for (int i = 0; i < verts.Length; i++)
		{
			verts[i] = verts[i] * meshScale;
		}
		mesh.vertices = verts;
	}

	public virtual void mergeVertices()
	{
		filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		Vector3[] verts = mesh.vertices;


		UnityScript.Lang.Array closeVerts = new UnityScript.Lang.Array();
		UnityScript.Lang.Array theCloseOnes = new UnityScript.Lang.Array();

		for (int i = 0; i < verts.Length; i++)
		{
			for (int j = 0; j < verts.Length; j++)
			{
				if (i != j)
				{
					float distance = Vector3.Distance(verts[i], verts[j]);
					// Every ordered pair closer than 0.1 in local space is recorded as a mapping
					// from j to i.
					if (distance < 0.1f)
					{
						if (j != i)
						{
							closeVerts.Add(j);
							theCloseOnes.Add(i);
						}
					}
				}
			}

		}

		int[] tris = mesh.triangles;

		for (int k = 0; k < tris.Length; k++)
		{
			for (int m = 0; m < closeVerts.length; m++)
			{

				// Mappings apply in order and can chain. If vertices 0 and 1 coincide, the pairs
				// give 1→0 then 0→1, so index 1 goes to 0 and back to 1, and index 0 becomes 1;
				// both land on 1.
				if (tris[k] == (int)closeVerts[m])
				{
					tris[k] = (int)theCloseOnes[m];
				}
			}
		}

		mesh.triangles = tris;
	}


	public virtual void trace(object s)
	{
		print(s);
	}
}
