/*
 * Switch that also starts, pauses or resumes its listed animations on each state change, and can
 * report a hidden-switch achievement when turned on.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ToggleAnimationSwitch : MonsterSwitch
{
	public Animation[] animations;

	private bool animationsGathered;

	public AnimationState[] animationStates;

	public bool shootAchievement;

	public override void  Start ()
	{
		base.Start ();
	}

	public virtual void  gatherAnimations ()
	{
		if (!animationsGathered)
		{
			animationsGathered = true;
		}
	}

	public override void  switchOn ()
	{
		print ("hello:");
		// Animations are flipped before the base call updates activated and the renderers.
		toggleAnimations ();
		base.switchOn ();
		if (shootAchievement)
		{
			Debug.Log ("hiddenSwitch");
			AchievementHandler.ReportAchievement (GCACHIEVEMENTS.HIDDEN_SWITCH);
		}
	}

	public override void  switchOff ()
	{
		toggleAnimations ();
		base.switchOff ();
	}

	public virtual void  toggleAnimations ()
	{
		gatherAnimations ();
		int count = animations.Length;
		for (int i = 0; i < count; i++)
		{
			Animation animation = animations[i];
			// An animation that is not playing is started; a playing one has each state's speed
			// flipped between 0 and 1, so it pauses or resumes in place.
			if (!animation.isPlaying)
			{
				animation.Play ();
				continue;
			}
			IEnumerator enumerator = animation.GetEnumerator ();
			while (enumerator.MoveNext ())
			{
				AnimationState animationState = (AnimationState)enumerator.Current;
				if (!(animationState.speed > 0))
				{
					animationState.speed = 1f;
				}
				else
				{
					animationState.speed = 0f;
				}
			}
		}
	}

	public override void  Main ()
	{
	}
}
