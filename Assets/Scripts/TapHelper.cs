/*
 * Shows a hint graphic that pops in after waitDelay seconds and hides once the PeaShooter on
 * _LevelShooter reports a new shot. Start finds that shooter, then hides and shrinks the graphic.
 * Update calls forceShow once waitDelay has passed since the last hide or show, and forceHidden
 * when the shot count changes while the graphic is shown. The animating flag blocks a new tween
 * until completeShow or completeHide clears it and restarts the timer.
 */
using System.Collections;
using System;
using UnityEngine;

	[Serializable]
    public class TapHelper : MonoBehaviour
    {
        public float waitDelay = 2;

        bool isHidden = false;
        bool animating = false;

        float lastHide;
        public PeaShooter peaShooter;
        /// <summary>
        /// Last shot count seen; it updates only while the graphic is shown, so shots fired while
        /// it was hidden make it hide on the first Update after it is shown again.
        /// </summary>
        public int lastTotal;

        public virtual void Start () {

            // Needs an object named _LevelShooter that carries a PeaShooter, because Update reads
            // its shot count every frame.
            GameObject pc = GameObject.Find("_LevelShooter");
            peaShooter = pc.GetComponent(typeof(PeaShooter)) as PeaShooter;
            lastHide = Time.time;
            isHidden = true;
            // Starting invisible at a tenth of full scale makes the first show grow from small.
            this.renderer.enabled = false;
            Hashtable ht = new Hashtable();
            ht.Add("time",0.1F);
            ht.Add("scale",new Vector3(0.1f,0.1f,0.1f));
            iTween.ScaleTo(this.gameObject,ht);
        }
        
        public virtual void Update () {



            // While the graphic is shown, a change in shot count hides it; in both states, a timer
            // older than waitDelay calls forceShow, which replays the pop and punch if the graphic
            // is already shown.
            if(!isHidden){ 
                if(lastTotal != peaShooter.getTotalShots()){
                    forceHidden();
                    lastTotal = peaShooter.getTotalShots();
                }
                
                if(Time.time - lastHide > waitDelay)
                    forceShow();
            }else{
                if(Time.time - lastHide > waitDelay)
                    forceShow();
            }
        }

        /// <summary>
        /// Enables the renderer, then scales to full size over 0.4 s with a -50 degree z punch over
        /// 1.4 s; completeShow fires when the scale tween ends.
        /// </summary>
        public virtual void forceShow () {
            if(!animating){
                this.renderer.enabled = true;
                Hashtable ht = new Hashtable();
                ht.Add("time",0.4F);
                ht.Add("scale",new Vector3(1f,1f,1f));
                ht.Add("oncomplete","completeShow");
                iTween.ScaleTo(this.gameObject,ht);
                
                ht = new Hashtable();
                ht.Add("time",1.4F);
                ht.Add("z",-50);
                iTween.PunchRotation(this.gameObject, ht);
                animating = true;
            }
        }
        /// <summary>
        /// The renderer stays on until completeHide, so the shrink is visible.
        /// </summary>
        public virtual void forceHidden () {
            if(!animating){
                
                Hashtable ht = new Hashtable();
                ht.Add("time",.4F);
                ht.Add("scale",new Vector3(0.1f,0.1f,0.1f));
                ht.Add("oncomplete","completeHide");
                iTween.ScaleTo(this.gameObject,ht);
                
                ht = new Hashtable();
                ht.Add("time",.4F);
                ht.Add("z",180);
                iTween.PunchRotation(this.gameObject, ht);
                animating = true;
            }
        }
        /// <summary>
        /// Both completion callbacks restart the waitDelay timer from the current time.
        /// </summary>
        public virtual void completeShow () {
            animating = false;
                isHidden = false;
                lastHide = Time.time;
        }
        public virtual void completeHide () {
            animating = false;
            this.renderer.enabled = false;
            isHidden = true;
            lastHide = Time.time;
        }
	}
