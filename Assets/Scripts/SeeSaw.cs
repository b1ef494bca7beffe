/*
 * Holds only an empty Update, so it has no runtime effect.
 */
using System;
using UnityEngine;

[Serializable]
public class SeeSaw : MonoBehaviour
{
	public virtual void Update () {

	}
}
