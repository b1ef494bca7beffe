/*
 * Launches a ball with a push along a direction and, on collision, sends hitByBall with each
 * contact point to the object hit. It can also destroy itself after a set time or shortly after a
 * collision. Any ConstantForce on the ball is zeroed at the first collision, so a gravity cancel
 * set at launch stops on impact. Triggers it enters receive onTriggerBall with the projectile.
 */
using System;
using UnityEngine;

	[Serializable]
    public class Projectile : MonoBehaviour
    {
        public float strength = 2000F;
        bool dieOnContact;
        float dieTime = 4;
        bool useTime = true;
        bool isDead;
        ConstantForce cf;
        bool useGrav = false;
        public virtual void LaunchMe (Vector3 startLocation, Vector3 flightPath) {
            LaunchMe(startLocation,flightPath,true,4F,false);
        }
        public virtual void LaunchMe (Vector3 startLocation, Vector3 flightPath, bool _useTime, float _dieTime,  bool _dieOnContact) {
            dieOnContact = _dieOnContact;
            useTime = _useTime;
            dieTime = _dieTime;
            checkParamaters();
            gameObject.transform.position = startLocation;
            Rigidbody body = gameObject.rigidbody;
            // AddForce in its default mode acts over one physics step, and scaling by mass cancels
            // mass out; with strength 2000, a unit direction and a 0.02 s step, the ball gains a
            // speed of 40.
            body.AddForce(flightPath*
                (body.mass*strength));
            if(useTime){
                Destroy(gameObject,dieTime);

            }
            cf = gameObject.GetComponent(typeof(ConstantForce)) as ConstantForce;
            if(cf != null)
                useGrav = true;
        }
        /// <summary>
        /// isDead keeps Destroy from being scheduled a second time.
        /// </summary>
        public virtual void forceDestroy(){
            if(!isDead){
                Destroy(gameObject, 0.1F);
                isDead = true;
            }
        }
        public virtual void checkParamaters () {

        }
        public virtual void OnCollisionEnter (Collision collision) {
            
            if(useGrav){
                cf.force = new Vector3(0,0,0);
                useGrav = false;
            }
            // Every contact is messaged before the delayed destroy takes effect, so each object
            // hit still receives hitByBall.
            foreach(ContactPoint contact in collision.contacts){
                GameObject go = contact.otherCollider.gameObject;
                
                go.SendMessage("hitByBall",contact, SendMessageOptions.DontRequireReceiver);

                if(dieOnContact){
                    Destroy(gameObject,0.1F);
                }
            }
            
        }
        public virtual void OnTriggerEnter (Collider other) {
            other.SendMessage("onTriggerBall",this,SendMessageOptions.DontRequireReceiver);
        }
	}
