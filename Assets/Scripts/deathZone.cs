/*
 * Referees a block-clearing level from a trigger volume, destroying each collider that enters and
 * scoring it against the current mode. Awake tags the children of colour1 and colour2, counts them
 * and restores the saved mode. Modes run from 1 to 4: mode 1 wins when all coloured blocks are in,
 * modes 2 and 3 when one colour is in, and mode 4 when the panda is in. Any other entry that is
 * tagged ends the game. Winning or losing clears the static activeWeapon flag and removes this
 * collider.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class deathZone : MonoBehaviour
{
	
	public Texture2D nextlevel;
	
	public Texture2D changeMode;
	
	public int levelnumber;
	
	public int gameMode;
	
	public int colour1total = 0;
	
	public int colour2total = 0;
	
	public static bool activeWeapon = true ;
	
	public GameObject modeText;
	
	public GameObject panda;
	
	public UnityScript.Lang.Array colour1Array  = new UnityScript.Lang.Array();
	
	public UnityScript.Lang.Array colour2Array  = new UnityScript.Lang.Array();
	
	public virtual void  Awake ()
	{
		activeWeapon = true ;
		useGUILayout = false ;
		levelnumber = Application.loadedLevel;
		// Stores the index of the scene after this one. The next-level button wraps it to 0 once
		// it passes the last scene.
		this.levelnumber = this.levelnumber + 1;
		panda = GameObject.Find ("panda");
		modeText = GameObject.Find ("gameModeText");
		var colour1 = GameObject.Find ("colour1");
		var colour2 = GameObject.Find ("colour2");
		var colour1Blocks = colour1.transform.GetEnumerator ();
		while (colour1Blocks.MoveNext ())        
		{
			Transform trans = (Transform)colour1Blocks.Current;
			trans.tag = "colour1";
			colour1Array.Add (trans);
		}
		var colour2Blocks = colour2.transform.GetEnumerator ();
		while (colour2Blocks.MoveNext ())        
		{
			Transform trans = (Transform)colour2Blocks.Current;
			trans.tag = "colour2";
			colour2Array.Add (trans);
		}
		colour1total = colour1.transform.childCount;
		colour2total = colour2.transform.childCount;
		gameMode = PlayerPrefs.GetInt ("gameMode");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts in mode 1.
		if (gameMode == 0)           
			gameMode = 1;
		showGameMode ();
	}
	
	public virtual void  showGameMode ()
	{
		// Each mode shows its label and saves itself, so the choice carries over when a level
		// loads.
		if (gameMode == 1)       
		{
			modeText.guiText.text = "all blocks except panda";
			PlayerPrefs.SetInt ("gameMode", 1);
		}
		if (gameMode == 2)       
		{
			modeText.guiText.text = "orange blocks only";
			PlayerPrefs.SetInt ("gameMode", 2);
		}
		if (gameMode == 3)       
		{
			modeText.guiText.text = "purple blocks only";
			PlayerPrefs.SetInt ("gameMode", 3);
		}
		if (gameMode == 4)       
		{
			modeText.guiText.text = "Panda block only";
			PlayerPrefs.SetInt ("gameMode", 4);
		}
	}
	
	public virtual void  OnGUI ()
	{
		{
			if (GUI.Button (new Rect(0,0,128,60), nextlevel, string.Empty))
			{
				if (levelnumber > (Application.levelCount - 1))                   
					levelnumber = 0;
				Application.LoadLevel (levelnumber);
			}
		}
		if (GUI.Button (new Rect(260,0,128,60), changeMode, string.Empty))
		{
			// Cycles the mode 1→2→3→4→1.
			if (gameMode > 3)               
				gameMode = 1;
			else                   
				gameMode = this.gameMode + 1;
			this.showGameMode ();
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other )
	{
		if (gameMode == 1)       
		{
			if (other.CompareTag ("Panda"))               
				gameOver ();
			if (other.CompareTag ("colour1"))           
			{
				colour1total -= 1;
				if (colour1total + colour2total == 0)                   
					win ();
			}
			if (other.CompareTag ("colour2"))           
			{
				colour2total -= 1;
				if (colour1total + colour2total == 0)                   
					win ();
			}
			// Destroys the collider whatever its tag, so an untagged object leaves the scene
			// without being counted.
			UnityEngine.Object.Destroy (other.gameObject);
		}
		if (gameMode == 2)       
		{
			if (other.CompareTag ("Panda"))               
				gameOver ();
			if (other.CompareTag ("colour1"))           
			{
				colour1total -= 1;
				if (colour1total == 0)                   
					win ();
			}
			if (other.CompareTag ("colour2"))               
				gameOver ();
			UnityEngine.Object.Destroy (other.gameObject);
		}
		if (gameMode == 3)       
		{
			if (other.CompareTag ("Panda"))               
				gameOver ();
			if (other.CompareTag ("colour1"))               
				gameOver ();
			if (other.CompareTag ("colour2"))           
			{
				colour2total -= 1;
				if (colour2total == 0)                   
					win ();
			}
			UnityEngine.Object.Destroy (other.gameObject);
		}
		if (gameMode == 4)       
		{
			if (other.CompareTag ("Panda"))               
				win ();
			if (other.CompareTag ("colour1"))               
				gameOver ();
			if (other.CompareTag ("colour2"))               
				gameOver ();
			UnityEngine.Object.Destroy (other.gameObject);
		}
	}
	
	public virtual void  win ()
	{
		print ("win");
		activeWeapon = false ;
		modeText.guiText.text = "win";
		// Without its collider this trigger stops scoring entries, so the shown result stays.
		UnityEngine.Object.Destroy (this.GetComponent (typeof(Collider)));
	}
	
	public virtual void  gameOver ()
	{
		activeWeapon = false ;
		print ("gameOver Sucker");
		modeText.guiText.text = "game over";
		UnityEngine.Object.Destroy (this.GetComponent (typeof(Collider)));
	}

    public virtual void Main() { }
}
