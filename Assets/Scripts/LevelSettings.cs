/*
 * Per-scene settings component, found through the _Settings object, covering gravity, camera aim,
 * the world number, scene type, ball lifetime and spin options.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class LevelSettings : MonoBehaviour
{
	public string levelTitle;
	public Vector3 startGavity;
	public GameObject defaultBall;
	public bool usePointAtTransform;
	public Vector3 pointAtLocation;
	public Transform pointAtTransform;
	public Transform interactiveViewTransform;
	public bool limitRotation;
	public float limitAngle;
	public bool isLevelDisplay;
	public int levelWorld;
	public float ballDeathTime;
	public bool ballUseTime;
	public bool ballDieOnContact;
	public SceneType sceneType;
	public bool forceSpinStyle;
	public SpinStyle spinStyle;
	public bool useMainSceneRayCast;
	public bool forceShowInstructions;

	public LevelSettings()
	{
		levelTitle = string.Empty;
		startGavity = new Vector3(0, -9.81f, 0);
		usePointAtTransform = true;
		pointAtLocation = new Vector3(0, 0, 0);
		limitAngle = 10;
		levelWorld = 1;
		ballDeathTime = 4f;
		ballUseTime = true;
		sceneType = SceneType.LEVEL;
		spinStyle = SpinStyle.ROTATE_X;
	}

	/// <summary>
	/// Returns the transform's position only when a transform is assigned and usePointAtTransform
	/// is set. Otherwise it returns the fixed pointAtLocation.
	/// </summary>
	public virtual Vector3 getViewLocation()
	{
		return (!(this.pointAtTransform == null) && this.usePointAtTransform) ? this.pointAtTransform.position : this.pointAtLocation;
	}

	public virtual Transform getCameraTransform()
	{
		return this.interactiveViewTransform;
	}

    public virtual void Main()
    {
    }
}
