/*
 * Turns a block into a monster with a sprite face of two eyes and a mouth, drawn on a child
 * FaceModel. Awake creates the child and Start fills it in. updateFace then keeps rescheduling
 * itself with Invoke: it shows an idle expression, or, when the block is visible and in direct
 * line from the gun position, a voiced expression with a sound and a punch animation. A ball hit
 * goes through hitByBall to updateHit, which cancels the pending updateFace, shows a hit
 * expression, may play a hit sound and restarts the cycle. updateRotation turns the face toward
 * the side the gun is on.
 */
using System.Collections;
using System;
using UnityEngine;

    [Serializable]
    public class MonsterBlock : BlockBase
    {
        public Material material;
        /// <summary>
        /// Child face component created by makeFace in Awake; Start and updateFace use it, so
        /// makeFace must run before them.
        /// </summary>
        FaceModel faceModel;
        /// <summary>
        /// These three entries are also stored in faceModel.letters; setting an id and calling
        /// updateSpriteID changes the expression on screen.
        /// </summary>
        SpriteDefinition leftEyeSprite;
        SpriteDefinition rightEyeSprite;
        SpriteDefinition mouthSprite;
        /// <summary>
        /// Last yaw applied by updateRotation, one of 0, 90, -90 or 180; because it starts at 0, a
        /// first result of 0 applies nothing and plays no punch.
        /// </summary>
        float lastRot = 0;
        SoundDescription voiceSounds;
        /// <summary>
        /// Multipliers on the base sprite sizes, 0.013 for the eyes and 0.015 for the mouth; Start
        /// replaces them with random values when useRandomScale is set.
        /// </summary>
        public double eyeScale = 1;
        public double mouthScale = 1;
        public Vector3 leftEyePos = new Vector3(0.7f,1.3f,1.52f);
        public Vector3 rightEyePos = new Vector3(-0.7f,1.3f,1.52f);
        public Vector3 mouthPos = new Vector3(0,-0.3f,1.52f);
        public bool useRotation = true;
        public bool useRandomScale = false;

        /// <summary>
        /// A right-eye id is the left-eye id plus this value, and mouth ids start at twice it, so
        /// with 16 the mouth ids used fall between 32 and 39.
        /// </summary>
        int eyeTotal = 16;
        /// <summary>
        /// Time of the last voiced expression; updateFace allows a new one only after more than 4
        /// s, and updateHit plays a hit sound only after more than 3 s.
        /// </summary>
        float lastSoundTime;

        /// <summary>
        /// Pitch multiplier, set to 0.65 divided by the block's x scale outside navigation scenes;
        /// a block at scale 1.3 gets 0.5, so it sounds lower.
        /// </summary>
        float mySoundScale = 1;
        /// <summary>
        /// The reciprocal of mySoundScale times 0.8, which stretches waits after a sound; at scale
        /// 1.3 it is 2 × 0.8 = 1.6, and in navigation scenes it stays 1.
        /// </summary>
        float mySoundScaleLast = 1;
    /// <summary>
    /// When set, views between 60 and 120 degrees off the face's forward axis turn the face to 90
    /// or -90, instead of only 0 or 180.
    /// </summary>
    public bool useFullEyeRotation = true;

		Transform myTransform;
		
        /// <summary>
        /// Sets the mass to 3.8 before base.Awake unless overrideMass is set, turns on the update
        /// routine, and builds the face child that Start relies on.
        /// </summary>
        public override void Awake () {
            if(!overrideMass) GetComponent<Rigidbody>().mass = 3.8F;
            base.Awake();
            // Only a block still typed as the plain BLOCK becomes MONSTER; any other type is kept.
            if(blockType == BLOCK.BLOCK)
                blockType = BLOCK.MONSTER;
            useUpdateRoutine = true;
            makeFace();

			myTransform = transform;
        }
        public override void Start () {

            // Needs an object named _Settings that carries LevelSettings; outside navigation
            // scenes the sound scales follow the block's size.
            GameObject found = GameObject.Find("_Settings");

            LevelSettings ls = found.GetComponent(typeof(LevelSettings)) as LevelSettings;

            if(ls.sceneType != SceneType.NAVIGATION){
                mySoundScale = 1/(transform.localScale.x/.65f); 
                mySoundScaleLast = 1/mySoundScale *.8f;
            }
            // Starting the timer here means no voiced expression can occur in the first 4 seconds.
            lastSoundTime = Time.time;
            faceModel.init();
            faceModel.setMaterial(material);
            // Index 0 holds the left eye, 1 the right eye and 2 the mouth; updateFace and
            // updateHit reach them through the cached fields below.
            faceModel.letters = new SpriteDefinition[3];
            int mouthID;
            int leftEyeID;
            int rightEyeID;
            int[] mouths = null;
            int[] eyes = null;
            // The idle mouth is 2×eyeTotal+5 or 2×eyeTotal+3, which is 37 or 35 with eyeTotal at
            // 16.
            mouths = new int[]{(eyeTotal+eyeTotal+5),(eyeTotal+eyeTotal+3)};
            mouthID = UnityEngine.Random.Range(0,mouths.Length);
            mouthID = mouths[mouthID];

            eyes = new int[]{0,1,2,4,14,15};
            leftEyeID = UnityEngine.Random.Range(0,eyes.Length);
            leftEyeID = eyes[leftEyeID];
            // The right eye takes the id eyeTotal above the left one; for example, left 4 gives
            // right 20.
            rightEyeID = leftEyeID + eyeTotal;
            
            int tempHolder;

            // Integer Random.Range excludes its upper bound, so this roll is 4 with chance 1 in 5,
            // and only then are the two eye ids swapped.
            if(UnityEngine.Random.Range(0,5) == 4){
                tempHolder = rightEyeID;
                rightEyeID = leftEyeID;
                leftEyeID = tempHolder;
            }

            if(useRandomScale){
                eyeScale = UnityEngine.Random.Range(0.5f,1.5f);
                mouthScale = UnityEngine.Random.Range(.4f,1.2f);
            }

            faceModel.letters[0] = faceModel.createShapeSprite(leftEyeID,leftEyePos,(float)(0.013F*eyeScale),100,128);
            faceModel.letters[1] = faceModel.createShapeSprite(rightEyeID,rightEyePos,(float)(0.013F*eyeScale),100,128);
            faceModel.letters[2] = faceModel.createShapeSprite(mouthID,mouthPos,(float)(0.015F*mouthScale),200,128);
            leftEyeSprite = faceModel.letters[0];
            rightEyeSprite = faceModel.letters[1];
            mouthSprite = faceModel.letters[2];

            // populateMesh is called only after all three letters have been created.
            faceModel.populateMesh();
            
            
            base.Start();
            // The first updateFace is scheduled 1 to 4 seconds away, so monsters begin changing
            // expression at different moments.
            Invoke("updateFace",UnityEngine.Random.Range(1F,4F));

            GameObject voicePrefub = null;
            String otName = this.gameObject.name;
            // Objects whose name contains Half or Round get the chirp sound prefab and all others
            // the voice prefab; either prefab must carry a SoundDescription for the lookup below.
            if(otName.IndexOf("Half") > -1 ||otName.IndexOf("Round") > -1 )
                voicePrefub = GameObject.Instantiate(blockManager.chirpSounds,this.gameObject.transform.position,this.gameObject.transform.rotation) as GameObject;
            else
                voicePrefub = GameObject.Instantiate(blockManager.voiceSounds,this.gameObject.transform.position,this.gameObject.transform.rotation) as GameObject;

            // For Round objects, every child collider, inactive ones included, gets a
            // CaptureBallHit that points at this block, so a hit on any of them reaches hitByBall
            // here; a component that already exists is reused instead of added again.
            if(otName.IndexOf("Round") > -1 ){
                Component[] colliders = this.gameObject.GetComponentsInChildren(typeof(Collider),true);

                foreach(Collider c in colliders){
                    GameObject cObj = c.gameObject;
                    if(cObj.GetComponent(typeof(CaptureBallHit)) == null){
                        cObj.AddComponent(typeof(CaptureBallHit));
                    }
                    CaptureBallHit cbh = cObj.GetComponent(typeof(CaptureBallHit)) as CaptureBallHit;
                    cbh.proxyTarget = this;
                }
            }

            // Parenting keeps the voice sources at the block as it moves; their distances are
            // passed mySoundScaleLast as the scale factor.
            voicePrefub.transform.parent = this.gameObject.transform;
            voiceSounds = voicePrefub.GetComponent(typeof(SoundDescription)) as SoundDescription;
            voiceSounds.ScaleDistance(mySoundScaleLast);
        }

        /// <summary>
        /// Picks the next expression and reschedules itself. A voiced expression lasts as long as
        /// its scaled sound clip; an idle one lasts 1 to 3 seconds, or 0.1 to 0.3 seconds when the
        /// idle eye id is 15.
        /// </summary>
        public virtual void updateFace(){
            float soundForce = 1;
            float soundTimer = 1.2F;
            bool hitMode = false;
            int mouthID = 0;
            int leftEyeID = 0;
            int rightEyeID = 0;
            int[] mouths = null;
            int[] eyes = null;

            // A voiced expression needs a roll of 4 in Range(0,5), more than 4 s since the last
            // one, and a visible renderer; the ray from the gun toward this block must then hit
            // this block's own rigidbody first, so a block behind another one stays idle.
            if(UnityEngine.Random.Range(0,5) == 4 && !(Time.time - lastSoundTime <= 4F) && renderer.isVisible){//play crazy voice sound

                RaycastHit hit = new RaycastHit();
                
                Vector3 camDirr = (-blockManager.gunLocation + myTransform.position);
                
                if (Physics.Raycast(blockManager.gunLocation, camDirr.normalized, out hit)){
                    if(hit.rigidbody == this.rigidbody)
                        hitMode = true;
                }
            }

            if(hitMode){
                hitMode = true;
                float timeScale = UnityEngine.Random.Range(0.8F,1.2F);
                int soundType = UnityEngine.Random.Range(1,4);
                // Range(1,4) gives 1, 2 or 3, which select the open, spit or scare sound. Each
                // sets the pitch to the random factor times mySoundScale and waits the clip length
                // times that factor times mySoundScaleLast; a 1 s clip at factor 1 and 1.6 waits
                // 1.6 s.
                switch(soundType){
                case 1:
                    voiceSounds.openSound.pitch = timeScale*mySoundScale;
                    voiceSounds.openSound.Play();
                    soundTimer = voiceSounds.openSound.clip.length*timeScale * mySoundScaleLast;
                    
                    // This list supplies the left-eye id; the mouth id is fixed for this sound at
                    // 2×eyeTotal+6.
                    mouths = new int[]{9,8,15,10};
                    
                    leftEyeID = UnityEngine.Random.Range(0,mouths.Length);
                    leftEyeID = mouths[leftEyeID];
                    
                    rightEyeID = leftEyeID + eyeTotal;
                    
                    mouthID = (eyeTotal+eyeTotal+6);
                break;
                case 2:
                    voiceSounds.spitSound.pitch = timeScale*mySoundScale;
                    voiceSounds.spitSound.Play();
                    soundTimer = voiceSounds.spitSound.clip.length * timeScale * mySoundScaleLast;
                    
                    // Id 9 appears twice in this list, so it is drawn with chance 2 in 4.
                    mouths = new int[]{9,8,14,9};
                    
                    leftEyeID = UnityEngine.Random.Range(0,mouths.Length);
                    leftEyeID = mouths[leftEyeID];
                    
                    rightEyeID = leftEyeID + eyeTotal;
                    
                    mouthID = (eyeTotal+eyeTotal+2);
                break;
                case 3:

                    mouths = new int[]{8,9,12,14};
                    
                    leftEyeID = UnityEngine.Random.Range(0,mouths.Length);
                    leftEyeID = mouths[leftEyeID];
                    
                    rightEyeID = leftEyeID + eyeTotal;
                    
                    mouthID = (eyeTotal+eyeTotal+7);
                    voiceSounds.scareSound.pitch = timeScale * mySoundScale;
                    voiceSounds.scareSound.Play();
                    soundTimer = voiceSounds.scareSound.clip.length * timeScale * mySoundScaleLast;
                break;
                }
            }
                else
            {
                // The idle path repeats Start's choice, with the same mouth and eye lists and the
                // same 1 in 5 eye swap.
                mouths = new int[]{(eyeTotal+eyeTotal+5),(eyeTotal+eyeTotal+3)};
                mouthID = UnityEngine.Random.Range(0,mouths.Length);
                mouthID = mouths[mouthID];

                eyes = new int[]{0,1,2,4,14,15};
                leftEyeID = UnityEngine.Random.Range(0,eyes.Length);
                leftEyeID = eyes[leftEyeID];

                // Eye id 15 cuts the next wait to a tenth, 0.1 to 0.3 s.
                if(leftEyeID == 15)
                    soundForce = 0.1F;
                
                rightEyeID = leftEyeID + eyeTotal;
                
                int tempHolder;
                
                if(UnityEngine.Random.Range(0,5) == 4){
                    tempHolder = rightEyeID;
                    rightEyeID = leftEyeID;
                    leftEyeID = tempHolder;
                }
            }

            // The face rotation is refreshed only when the expression changes, not every frame.
            updateRotation();
            leftEyeSprite.id = leftEyeID;
            rightEyeSprite.id = rightEyeID;
            mouthSprite.id = mouthID;
            faceModel.updateSpriteID(leftEyeSprite);
            faceModel.updateSpriteID(rightEyeSprite);
            faceModel.updateSpriteID(mouthSprite);

            // Only a voiced expression resets lastSoundTime and punches the face 20 degrees about
            // z over 0.6 s.
            if(hitMode){
                lastSoundTime = Time.time;
                
                Hashtable ht = new Hashtable();
                
                ht.Add("z",20);
                ht.Add("time",0.6F);
                iTween.PunchRotation(faceModel.gameObject, ht);
                Invoke("updateFace",soundTimer);
            }else{
                Invoke("updateFace",UnityEngine.Random.Range(1F,3F) * soundForce);
            }
            
            
        }
        /// <summary>
        /// Shows the hit expression before the base block handles the hit.
        /// </summary>
        public override void hitByBall(ContactPoint contact){
            updateHit();
            base.hitByBall(contact);
        }
        
        /// <summary>
        /// Cancelling first removes the pending updateFace, so the hit expression is not replaced
        /// early; updateFace is rescheduled at the end, 0.4 s later or after the hit sound
        /// finishes.
        /// </summary>
        public virtual void updateHit(){

            CancelInvoke("updateFace");
            
            int mouthID;
            int leftEyeID;
            int rightEyeID;
            
            // Hit eyes come from their own list, with the right eye again eyeTotal above the left;
            // the mouth is 32 or 36 with eyeTotal at 16.
            int[] eyes = new int[]{5,6,7,11,12,13};
            leftEyeID = UnityEngine.Random.Range(0,eyes.Length);
            leftEyeID = eyes[leftEyeID];

            rightEyeID = leftEyeID + eyeTotal;

            int[] mouths = new int[]{ (eyeTotal+eyeTotal+0),(eyeTotal+eyeTotal+4)};
            mouthID = UnityEngine.Random.Range(0,mouths.Length);
            mouthID = mouths[mouthID];

            leftEyeSprite.id = leftEyeID;
            rightEyeSprite.id = rightEyeID;
            mouthSprite.id = mouthID;
            
            faceModel.updateSpriteID(leftEyeSprite);
            faceModel.updateSpriteID(rightEyeSprite);
            faceModel.updateSpriteID(mouthSprite);

            float soundTimer = 0.4F;

            // After a hit sound, lastSoundTime is set up to 2 s in the past, so the next hit sound
            // can come 1 to 3 s later and the next voiced expression 2 to 4 s later.
            if(!(Time.time - lastSoundTime <= 3.0F) ){
                float timeScale = UnityEngine.Random.Range(0.8F,1.2F);
                voiceSounds.hitSound.pitch = timeScale * mySoundScale;
                voiceSounds.hitSound.Play();
                soundTimer = voiceSounds.hitSound.clip.length * timeScale * mySoundScaleLast;
                lastSoundTime = Time.time -UnityEngine.Random.Range(0,2F);
            }

            Invoke("updateFace",soundTimer);
            
        }

        /// <summary>
        /// Score is the cosine between the block's forward axis and the direction to the gun, and
        /// sideScore is the same for the right axis.
        /// </summary>
        public virtual void updateRotation(){
            float rotToSet = 0;
            Vector3 camDirr = (-transform.position + blockManager.gunLocation);
            camDirr.Normalize();
            float score = Vector3.Dot(transform.forward, camDirr);  
        // A gun in front (score above 0) gives 0 and one behind gives 180; with
        // useFullEyeRotation, scores between -0.5 and 0.5 switch to ±90 by side. For example, a
        // gun exactly to the right gives score 0 and sideScore 1, so the result is 90.
        if(score >0) {
            rotToSet = 0;
            
            if(useFullEyeRotation && !(score >= 0.5F)){
                float sideScore = Vector3.Dot(transform.right, camDirr);
                if(sideScore > 0)
                    rotToSet = 90;
                else
                    rotToSet = -90;
            }
        } else {
            rotToSet = 180;
        if(useFullEyeRotation && !(score <= -0.5F)){
                float sideScore = Vector3.Dot(transform.right, camDirr);
                if(sideScore > 0)
                    rotToSet = 90;
                else
                    rotToSet = -90;
            }
        }
            // The rotation and a 0.7 upward punch over 0.9 s are applied only when the chosen
            // angle changes; the punch plays even when useRotation is off.
            if(lastRot != rotToSet){
                lastRot = rotToSet;

               
                if(useRotation)
                    faceModel.transform.localRotation = Quaternion.AngleAxis((rotToSet), new Vector3(0, 1, 0));

                Hashtable ht = new Hashtable();    
                ht.Add("y",0.7F);
                ht.Add("time",0.9F);
                iTween.PunchPosition(faceModel.gameObject, ht);
            }
        }
        /// <summary>
        /// Creates the face child with the block's position and rotation, parents it to the block,
        /// and adds the FaceModel; Awake calls this so faceModel exists before Start.
        /// </summary>
        public virtual void makeFace(){
            GameObject newMF = new GameObject("face");
            newMF.transform.position = this.transform.position;
            newMF.transform.rotation = this.transform.rotation;
            newMF.transform.localScale = this.transform.localScale;
            newMF.transform.parent = this.transform;
            faceModel = newMF.AddComponent(typeof(FaceModel)) as FaceModel;
        }

        public override void updateBlock(){
            base.updateBlock();
        }

        /// <summary>
        /// Tells the block manager a monster died before the base death handling runs.
        /// </summary>
        public override void renderDead(){
            blockManager.monsterDied();
            base.renderDead();

        }
        
	}
