/*
 * A mesh object whose quads come from the FaceManager on "_faceManager". init creates that object
 * if none exists, so later face models find it by name and share the same manager.
 */
using UnityEngine;

[System.Serializable]
public class FaceModel : MeshObject
{

	public FaceModel (): base () {}

	public override void init (){
		base.init ();
		GameObject faceManager = GameObject.Find ( "_faceManager" );
		if ( faceManager == null ) {
			faceManager = new GameObject( "_faceManager" );
			faceManager.AddComponent ( typeof( FaceManager ) );
		}
		quadManager = ( faceManager.GetComponent ( typeof( FaceManager ) ) as FaceManager );
	}

	public override void populateMesh (){
		base.populateMesh ();
	}

	public override void Main (){
	}
}
