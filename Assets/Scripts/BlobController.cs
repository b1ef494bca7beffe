/*
 * Turns this object's mesh into a soft body made of physics balls. Start scales the vertices,
 * remaps triangles that point at near-duplicate vertices, rotates the vertices 90 degrees about X,
 * spawns or reuses one ball per vertex, and joins balls along each triangle edge with FixedJoints.
 * FixedUpdate pushes every ball with a tilt-driven ConstantForce and moves sideguard to the balls'
 * average x and y. LateUpdate then moves the object to sideguard and rewrites each vertex from its
 * ball, so ballList must keep one entry per vertex in vertex order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlobController : MonoBehaviour
{
    public float meshScale = 1;
    private MeshFilter filter;
    public GameObject ballObject;
    /// <summary>
    /// One entry per mesh vertex, in vertex order; a vertex within 0.1 world units of an earlier
    /// ball shares that ball's object.
    /// </summary>
    private List<GameObject> ballList;
    /// <summary>
    /// Edge keys "a_b" built from vertex indices, checked in both orders so each index pair is
    /// joined once.
    /// </summary>
    private List<string> groups = new List<string>();
    private bool found;
    private String edgeKey;
    private HingeJoint aJoint;
    private GameObject go;
    private ConstantForce[] constantForces;
    /// <summary>
    /// Start overwrites this with the last ball it spawns; connectBodys joins other balls to it
    /// rather than from it.
    /// </summary>
    public GameObject noJoin;
    public Transform sideguard;
    /// <summary>
    /// Counts only the joints made in the first branch of connectBodys.
    /// </summary>
    private int links;
    private Matrix4x4 calibrationMatrix;
    
    public virtual void Start ()
    {
        links = 0;
        ballList = new List<GameObject>();
        // Scaling and merging run before the mesh is read here, so the balls and joints use the
        // scaled vertices and remapped triangles.
        forceBallSize();
        mergeVertices();
        filter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
        var mesh = filter.mesh;
        var tri = mesh.triangles;
        var verts = mesh.vertices;

        var q = Quaternion.AngleAxis(90,new Vector3(1,0,0));

        int ballListPointer = 0;
        int vertCount = 0;

        for(int v = 0; v < verts.Length; v++){
            
            Vector3 vert = q * verts[v];
            
            // vertCount always equals v, so each rotated vertex is written back in place.
            verts[vertCount] = vert;

            vertCount+=1;

            found = false;
            foreach(GameObject ball in ballList)
            {
                if(Vector3.Distance(transform.TransformPoint(vert),ball.transform.position) < 0.1)
                {
                    found = true;
                    // The break right after Add stops the foreach before it can enumerate the
                    // changed list.
                    ballList.Add(ball);
                    break;
                }
            }
            if(!found)
            {
                // Counts only newly spawned balls, which the log below reports.
                ballListPointer+=1;

                GameObject go = (GameObject)Instantiate(ballObject, transform.TransformPoint(vert), Quaternion.identity);
                ballList.Add(go);
                noJoin = go;
            }
        }
        mesh.vertices = verts;

        found = false;
        for(int i =0;i<tri.Length;i+=3)
        {
            var cornerA = tri[i];
            var cornerB = tri[i+1];
            var cornerC = tri[i+2];

            edgeKey = ""+cornerA+"_"+cornerB;

            foreach(string group in groups)
            {
                if(group == edgeKey || group == ""+cornerB+"_"+cornerA)
                    found = true;
            }
            if(!found)
            {
                connectBodys(ballList[cornerA], ballList[cornerB]);
                groups.Add(edgeKey);
            }
            
            found = false;
            edgeKey = ""+cornerB+"_"+cornerC;

            foreach(string group in groups)
            {
                if(group == edgeKey || group == ""+cornerC+"_"+cornerB)
                    found = true;
            }
            if(!found)
            {
                connectBodys(ballList[cornerB], ballList[cornerC]);
                groups.Add(edgeKey);
            }

            found = false;
            edgeKey = ""+cornerC+"_"+cornerA;

            foreach(string group in groups)
            {
                if(group == edgeKey || group == ""+cornerA+"_"+cornerC)
                    found = true;
            }
            if(!found)
            {
                connectBodys(ballList[cornerC], ballList[cornerA]);
                groups.Add(edgeKey);
            }
            found = false;
        }

        print("softbody.Start : vert length "+verts.Length+" tris :"+filter.mesh.triangles.Length+" balllist :"+ballListPointer+" links maade:"+links);
    }
    
    /// <summary>
    /// Ordinary pairs get a FixedJoint on bodyA linked to bodyB's Rigidbody; a pair that includes
    /// noJoin puts the joint on the other ball, linked to noJoin. Nothing happens if either
    /// argument is null.
    /// </summary>
    public virtual void connectBodys(GameObject bodyA, GameObject bodyB)
    {
        if(bodyA != null && bodyB != null)
        {
            if(bodyA != noJoin && bodyB != noJoin)
            {
                FixedJoint aFixedJoint = bodyA.AddComponent<FixedJoint>();
                links +=1;
                if(aFixedJoint)
                {
                    Rigidbody body = bodyB.rigidbody;
                    if(body)
                        aFixedJoint.connectedBody = body;
                }
                else{
                    Debug.Log("failed joint");
                }
            }
            else
            {
                GameObject fJointer = null;
                if(bodyA == noJoin)
                    fJointer = bodyB;
                else
                    fJointer = bodyA;
                FixedJoint fJoint = fJointer.AddComponent<FixedJoint>();
                fJoint.connectedBody = noJoin.rigidbody;
            }

        }
    }

    public virtual void FixedUpdate()
    {
        var mesh = filter.mesh;
        var verts= mesh.vertices;
        GameObject go = null;
        Vector3 center = new Vector3(0,0,0);
        float counter = 0;

        var accel = Input.acceleration;

        print(accel.x+" "+accel.y+" "+accel.z);
        var x = accel.x;
        var y = accel.y;
        // Only the y tilt feeds the force, clamped to [-0.5, 0.5]; for example y = 0.8 and mass 2
        // give a sideways force of 0.5*100*2 = 100 plus a fixed -30 downward.
        float maxi = .5f;
        x = (x<=maxi)?x:maxi;
        x = (x>=-maxi)?x:-maxi;
        y = (y<=maxi)?y:maxi;
        y = (y>=-maxi)?y:-maxi;
        for(int i=0;i<verts.Length;i++)
        {
            // Each ball needs a Rigidbody and a ConstantForce; sleeping balls are woken so the new
            // force acts.
            if(ballList.Count > i)
            {
                go = ballList[i];
                if(go.rigidbody.IsSleeping())
                    go.rigidbody.WakeUp();
                ConstantForce cf = (ConstantForce)go.GetComponent(typeof(ConstantForce));
                cf.force = new Vector3(y*100*go.rigidbody.mass,-30,0);
                center += go.rigidbody.position;
                counter++;
            }
        }

        // sideguard follows the mean ball position in x and y, while its z is kept.
        float guardBounds = center.x/counter;
        Vector3 guardPosition = sideguard.position;
        guardPosition.x = guardBounds;
        sideguard.position = guardPosition;

        guardBounds = center.y/counter;
        guardPosition = sideguard.position;
        guardPosition.y = guardBounds;
        sideguard.position = guardPosition;
    }

    public virtual void LateUpdate()
    {
        var mesh = filter.mesh;
        var verts = mesh.vertices;
        GameObject go = null;
        var position = sideguard.position;
        // The object sits at sideguard and each vertex is its ball's position minus sideguard's,
        // so the mesh lies over the balls while the object has no rotation or scale.
        transform.position = position;
        for(int i=0;i<verts.Length;i++)
        {
            if(ballList.Count > i)
            {
                go = ballList[i];
                verts[i] = -position+go.rigidbody.position;
                          
            }
        }
        mesh.vertices = verts;
        // Bounds and normals are recomputed because every vertex moved.
        mesh.RecalculateBounds();
              mesh.RecalculateNormals();
    }

    /// <summary>
    /// Multiplies each local vertex by meshScale; with 0.5, (2,0,0) becomes (1,0,0).
    /// </summary>
    public virtual void forceBallSize()
    {
        filter = (MeshFilter)GetComponent(typeof(MeshFilter));
        Mesh mesh = filter.mesh;
        Vector3[] verts = mesh.vertices;
        for(int i =0;i<verts.Length;i++)
        {
                               verts[i] =  verts[i] * meshScale;
        }
        mesh.vertices = verts;

    }

    public virtual void mergeVertices()
    {
        filter = (MeshFilter)GetComponent(typeof(MeshFilter));
        Mesh mesh = filter.mesh;
        Vector3[] verts = mesh.vertices;

        List<int> temp = new List<int>();
        List<int> channelToRemove = new List<int>();

        // Every ordered pair of vertices closer than 0.1 in scaled local space adds a remap from j
        // to i, so a close pair adds both directions.
        for(int i=0;i<verts.Length;i++)
        {
            for(int j=0;j<verts.Length;j++)
                if(i != j)
                    if(Vector3.Distance(verts[i],verts[j]) < 0.1)
                    {
                        if(j != i)
                        {
                            temp.Add(j); //triangle references vertice j
                            channelToRemove.Add(i); //remap triangle to vertice i
                        }
                    }
        }
        var tri = mesh.triangles;

        // Remaps apply in list order, so an index replaced by one entry can be matched again by a
        // later one.
        for(int i =0;i<tri.Length;i++)
        {
            for(int j=0;j<temp.Count;j++)
            {
                if(tri[i] == temp[j])
                    tri[i] = channelToRemove[j];
            }
        }
        mesh.triangles = tri;
    }
}
