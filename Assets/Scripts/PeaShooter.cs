/*
 * Fires projectiles when touches end. Each ended touch becomes a camera ray, and a copy of the
 * level's default ball is launched along it, optionally with two finger-pop effects. Start reads
 * the level settings, and shooting turns on one second later unless the scene is a select scene.
 * In navigation scenes a constant force of minus gravity lets balls fly straight. When balls are
 * not timed, they are tracked, and a cleanUp loop that runs every second removes those that have
 * fallen below y = -10.
 */
using System;
using UnityEngine;

	[Serializable]
    public class PeaShooter : MonoBehaviour
    {
        Camera cam;
        LevelSettings levelSettings;
        /// <summary>
        /// Prefab copied for each shot, taken from LevelSettings.defaultBall; while it is null, no
        /// shot is fired.
        /// </summary>
        protected GameObject bullet = null;
        bool activated = false;
        float ballDeathTime = 4;
        bool ballUseTime = true;
        bool ballDieOnContact;
        /// <summary>
        /// Holds only untimed projectiles, which cleanUp checks.
        /// </summary>
        HashArray balls = new HashArray();
        /// <summary>
        /// Number of shots fired; TapHelper compares it between frames to detect a new shot.
        /// </summary>
        int totalShots;
        /// <summary>
        /// Stops activatePeaShooter from turning firing on; set in select scenes and by
        /// disableShooter.
        /// </summary>
        public bool forceInActive = false;
        GameObject fingerPop;
        bool useFingerPop;
        bool useGrav = true;
        public virtual void Start () {
            GameObject camParent = GameObject.Find("_MainCamera");
            // Everything depends on an object named _MainCamera; without it, settings are not read
            // and firing never turns on.
            if(camParent != null)
            {
                cam = camParent.camera;
                GameObject found = GameObject.Find("_Settings");
                levelSettings = (LevelSettings)found.GetComponent(typeof(LevelSettings));
                ballDeathTime = levelSettings.ballDeathTime;
                ballUseTime =  levelSettings.ballUseTime;
                ballDieOnContact =  levelSettings.ballDieOnContact;

                SceneType type = levelSettings.sceneType;
                if (type == SceneType.NAVIGATION) {
                    this.useGrav = false;
                } else if (type == SceneType.SELECT) {
                    this.forceInActive = true;
                }


                // cleanUp starts only for untimed balls and then reschedules itself every second.
                if(!ballUseTime)
                    Invoke("cleanUp",1F);
                bullet = levelSettings.defaultBall;
                Invoke("activatePeaShooter",1F);
            }
        }
        public virtual void setFingerPop(GameObject fpop){
            this.fingerPop = fpop;
            this.useFingerPop = true;
        }
        public virtual int getTotalShots(){
            return this.totalShots;
        }
        public virtual void activatePeaShooter () {
            if(!this.forceInActive)
                activated = true;
        }
        /// <summary>
        /// Cancels the pending cleanUp, which ends its self-rescheduling loop.
        /// </summary>
        public virtual void OnDisable () {
            CancelInvoke("cleanUp");
        }
        /// <summary>
        /// Runs once per entry and moves the index forward only when an entry is kept, because
        /// RemoveAt shifts later entries down. For example, entries [destroyed, fallen, fine] are
        /// removed twice at index 0, and then the third is kept.
        /// </summary>
        public virtual void cleanUp () {
            if(balls.length >0){
                int tempCount = balls.length; 
                int tempIndex = 0;
                for(int i=0;i<tempCount;i++){
                    Projectile proj = balls.Get(tempIndex) as Projectile;
                    if(proj == null){
                        balls.RemoveAt(tempIndex);
                    }else if(proj.transform.position.y < -10){
                        balls.RemoveAt(tempIndex);
                        proj.forceDestroy();
                    }else{
                        tempIndex++;
                    }
                }

            }
            Invoke("cleanUp",1F);
        }
        public virtual void disableShooter(){
            forceInActive = true;
            activated = false;
        }
        public virtual void enableShooter(){
            forceInActive = false;
            activated = true;
        }
        /// <summary>
        /// Only Ended touches fire, so each finger lift gives one shot; firing also needs
        /// activation, a camera and a bullet prefab.
        /// </summary>
        public virtual void updateShooter (ProxyTouch[] touches) {
            if(activated)
                if(cam != null)
                    if(bullet != null)
                        foreach(ProxyTouch touch in touches){
                            switch (touch.phase) {
                            case ProxyTouchPhase.Ended:
    
                            Ray ray = cam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0));

                            GameObject bul = GameObject.Instantiate(bullet) as GameObject;
                            Projectile proj = bul.AddComponent(typeof(Projectile)) as Projectile;
                            ConstantForce cf = bul.GetComponent(typeof(ConstantForce)) as ConstantForce;
                            // Without gravity, a constant force of -gravity cancels gravity, so
                            // the ball keeps a straight path until Projectile clears the force on
                            // first contact.
                            if(cf != null && !this.useGrav)
                                cf.force = -Physics.gravity;
                            proj.LaunchMe(ray.origin,ray.direction, ballUseTime, ballDeathTime, ballDieOnContact);

                            if(useFingerPop){
                                // Places two effects 3 and 4 units along the ray; the first is
                                // turned 90 degrees about x.
                                GameObject.Instantiate(fingerPop, ray.origin + ray.direction * 3F, Quaternion.AngleAxis(90,new Vector3(1,0,0)));
                                GameObject.Instantiate(fingerPop, ray.origin + ray.direction * 4F, Quaternion.identity);
                                 
                            }
                             totalShots++;

                            // Timed balls destroy themselves, so only untimed ones are added for
                            // cleanUp.
                            if(!ballUseTime)
                                balls.Add(proj);
                            break;
                            }
                        }
        }
	}
