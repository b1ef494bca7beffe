/*
 * Holds a list of audio clips and keeps this component alive across scene loads.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SoundImports : MonoBehaviour
{
	public AudioClip[] sounds;

	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
    public virtual void Main()
    {
    }
}
