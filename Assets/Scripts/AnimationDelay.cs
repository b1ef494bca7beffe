/*
 * Starts every child Animation, inactive ones included, at near-zero speed so each holds on its
 * opening frames, then after one second returns every state to normal speed.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationDelay : MonoBehaviour
{
	private Component[] animations;


	public virtual void Start()
	{
		this.animations = gameObject.GetComponentsInChildren(typeof(Animation), true);

		foreach (Animation animation in animations)
		{
			animation.Play();
			foreach (AnimationState state in animation)
			{
				state.speed = 0.001f;
			}
		}
		Invoke("playthem", 1);
	}

	public virtual void playthem()
	{
		foreach (Component animation in animations)
		{
			foreach (AnimationState state in (Animation)animation)
			{
				state.speed = 1;
			}
		}
	}
}
