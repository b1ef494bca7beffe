/*
 * A block that reports its death position to the BlockManager once. Any further renderDead calls
 * do nothing.
 */
using UnityEngine;

[System.Serializable]
public class HomeWorkBlock : BlockBase
{
	private bool hasScored;
	
	public HomeWorkBlock (): base () {}

	public override void Awake (){
		// The mass is set before base.Awake unless overrideMass keeps the inspector value.
		if ( !overrideMass ) {
			rigidbody.mass = 2.6f;
		}
		base.Awake ();
		// Only the default type is replaced, so a type chosen in the inspector is kept.
		if ( blockType == BLOCK.BLOCK ) {
			blockType = BLOCK.HOMEWORK;
		}
	}

	public override void renderDead (){
		if ( !hasScored ) {
			blockManager.homeWorkDied ( transform.position );
			base.renderDead ();
			hasScored = true;
		}
	}

	public override void Main (){
	}
}
