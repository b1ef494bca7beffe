/*
 * A block that explodes when the ball hits it while its bomb is enabled. It marks itself dead,
 * spawns the bomb and explosion prefabs, strips its own body and asks the BlockManager for an
 * explosion at its position. disableBomb and allowBomb toggle this behaviour.
 */
using UnityEngine;

[System.Serializable]
public class BombBlock : MonsterBlock
{
	public float explosionRadius;
	public GameObject bomb;
	public GameObject explosion;
	private bool bombEnabled;
	
	public BombBlock (): base () {
		explosionRadius = 6f;
		bombEnabled = true;
	}

	public virtual void disableBomb (){
		bombEnabled = false;
	}

	public virtual void allowBomb (){
		bombEnabled = true;
	}

	public override void hitByBall ( ContactPoint contact  ){
		if ( bombEnabled ) {
			print ( "bomb hit by ball" );
			dead = true;
			// The explosion graphic is spawned only when a bomb prefab is set.
			if ( bomb != null ) {
				print ( "make me" );
				GameObject explode = (GameObject)Instantiate ( bomb , transform.position , transform.rotation );
				GameObject graphic = (GameObject)Instantiate ( explosion , transform.position , transform.rotation );
				// With the default radius of 6, the graphic is scaled to 1.5, 0.15, 1.5.
				graphic.transform.localScale = new Vector3 ( explosionRadius / 4 , explosionRadius / 40 , explosionRadius / 4 );
			}
			deactivateBody ();
			blockManager.createExplosion ( explosionRadius , transform.position );
			base.hitByBall ( contact );
		}
	}

	public override void Main (){
	}
}
