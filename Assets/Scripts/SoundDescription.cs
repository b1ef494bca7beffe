/*
 * Holds four audio sources for a block's voice and sets their rolloff distances. Start applies a
 * minimum of 25 and a maximum of 500, and ScaleDistance divides the minimum and multiplies the
 * maximum by a factor; factor 2 gives 12.5 and 1000. All four sources must be assigned, because
 * each one is set directly.
 */
using System;
using UnityEngine;

	[Serializable]
    public class SoundDescription : MonoBehaviour
    {
        public AudioSource hitSound;
        public AudioSource openSound;
        public AudioSource spitSound;
        public AudioSource scareSound;
        float maxDist = 500;
        float minDist = 25;

        public virtual void Start () {
            hitSound.minDistance = minDist;
            hitSound.maxDistance = maxDist;
            openSound.minDistance = minDist;
            openSound.maxDistance = maxDist;
            spitSound.minDistance = minDist;
            spitSound.maxDistance = maxDist;
            scareSound.minDistance = minDist;
            scareSound.maxDistance = maxDist;
        }
        public virtual void ScaleDistance (float fact) {
            hitSound.minDistance = minDist / fact;
            hitSound.maxDistance = maxDist * fact;
            openSound.minDistance = minDist / fact;
            openSound.maxDistance = maxDist * fact;
            spitSound.minDistance = minDist / fact;
            spitSound.maxDistance = maxDist * fact;
            scareSound.minDistance = minDist / fact;
            scareSound.maxDistance = maxDist * fact;
        }
	}
