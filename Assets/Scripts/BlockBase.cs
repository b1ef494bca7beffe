/*
 * Base behaviour for physics blocks. On Start a block registers itself with the BlockManager on
 * the "_GameEngine" object and builds its own pool of hit sounds from that manager's prefab.
 * Collisions and ball hits play a random sound from the pool, and explosions push the rigidbody.
 * isDead latches once the block falls below y = -10. Subclasses override Awake, hitByBall and
 * renderDead to add behaviour.
 */
using UnityEngine;

[System.Serializable]
public class BlockBase : MonoBehaviour
{
	public bool useUpdateRoutine;
	public BLOCK blockType;
	protected BlockManager blockManager;
	protected bool dead;
	protected Transform blockTransform;
	protected AudioSource[] hitSoundGroup;
	public bool overrideMass;

	public BlockBase(){
		blockType = BLOCK.BLOCK;
	}

	public virtual void  Awake (){
		blockTransform = gameObject.transform;
	}

	public virtual bool  isSleeping (){
		return rigidbody != null ? rigidbody.IsSleeping () : false;
	}

	public virtual void  Start (){
		GameObject blockGameObject = GameObject.Find ( "_GameEngine" );
		blockManager = (BlockManager)blockGameObject.GetComponent ( typeof( BlockManager ) );
		blockManager.collectBlock ( this );
		Debug.Log ( "hit sounds" );
		// The sound prefab is parented to the block so it follows it. Inactive children are
		// included when the AudioSources are collected.
		GameObject group = (GameObject)Instantiate ( blockManager.hitSounds , gameObject.transform.position , gameObject.transform.rotation );
		group.transform.parent = gameObject.transform;
		Component[] groupComponents = group.GetComponentsInChildren ( typeof( AudioSource ) , true );
		hitSoundGroup = new AudioSource[groupComponents.Length];
		int count = 0;
		foreach( Component ua in groupComponents){
			hitSoundGroup [count] = ( (ua as AudioSource) );
			count ++;
		}
	}

	/// <summary>
	/// Acts only while a rigidbody exists, so a second call does nothing. The block stops
	/// colliding, turns invisible and loses its colliders, but the GameObject stays alive.
	/// </summary>
	public virtual void  deactivateBody (){
		if ( rigidbody != null ) {
			rigidbody.detectCollisions = false;
			Destroy ( rigidbody );
			Component[] renderers = gameObject.GetComponentsInChildren ( typeof( Renderer ) , true );
			foreach( Renderer r  in renderers){
				r.enabled = false;
			}
			Component[] colliders = gameObject.GetComponentsInChildren ( typeof( Collider ) , true );
			foreach( Collider c  in colliders){
				Destroy ( c );
			}
		}
	}

	public virtual void  newExplosion ( float rad , Vector3  pos  ){
		if ( rigidbody != null ) {
			print ( "make explosion " );
			rigidbody.AddExplosionForce ( 5000 , pos , rad );
		}
	}

	public virtual void  OnCollisionEnter ( Collision collision  ){
		// The volume works out to magnitude / 16, clamped at 1. A relative speed of 8 gives 0.5
		// and 20 gives 1, while impacts of 2 or less play nothing.
		if ( collision.relativeVelocity.magnitude > 2 ) {
			int groupId = Random.Range ( 0 , hitSoundGroup.Length );
			AudioSource source = hitSoundGroup [groupId];
			float volume = 1 - ( 16 - collision.relativeVelocity.magnitude ) / 16;
			if ( volume > 1 ) {
				volume = 1;
			}
			source.volume = volume;
			source.pitch = Random.Range ( 0.8f , 1.2f );
			source.Play ();
		}
	}

	public virtual bool  isDead (){
		// Once dead is set it stays true, even if the block rises again.
		if ( blockTransform.position.y < -10 ) {
			dead = true;
		}
		return dead;
	}

	public virtual void  updateBlock (){
	}

	public virtual void  renderDead (){
		print ( "renderDead" );
		Destroy ( gameObject , 1 );
	}

	public virtual void  hitByBall ( ContactPoint contact  ){
		int groupId = Random.Range ( 0 , hitSoundGroup.Length );
		AudioSource source = hitSoundGroup [groupId];
		source.Play ();
	}

	public virtual void  fallToDoom (){
	}

	public virtual void Main (){
	}
}
