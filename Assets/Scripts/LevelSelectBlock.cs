/*
 * A block in the level-select grid. Awake derives its level number from its position and registers
 * for OnStartGameReady. That method reads the world from LevelSettings, resolves the scene names,
 * works out the lock state from PlayerPrefs and builds a label of the number plus star glyphs.
 * setActivationDisplay swaps skins based on isComplete and activated. A ball hit or touch loads
 * the level through loadMyLevel, guarded by the BlockManager's shared levelSelected flag so only
 * one level is chosen.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectBlock : BlockBase
{
	public Material material;
	public Renderer onSkin;
	public Renderer offSkin;
	public Renderer lockedSkin;
	public Renderer completeSkin;
	private Renderer defaultSkin;
	private TextModel textModel;
	private bool activated;
	/// <summary>
	/// Holds -1 when locked, 0 when unlocked with 0 to 2 stars, and 1 for any other star count.
	/// </summary>
	private int isComplete;
	public int levelNumber;
	public string levelScene;
	public string nextLevelScene;
	public string levelDefinition;
	public string previousLevelDefinition;
	private float startX;
	private float startY;
	private int cols;
	private int starTotal;
	private int worldId;
	private bool isOn;
	
	public LevelSelectBlock (): base () {
		levelNumber = 10;
		levelScene = "scene002";
		nextLevelScene = "scene001";
		levelDefinition = string.Empty;
		previousLevelDefinition = string.Empty;
		startX = 3.04f;
		startY = 8.98f;
		cols = 4;
		starTotal = 3;
		worldId = 1;
	}
	
	/// <summary>
	/// Finds the LevelNames child whose object name equals worldId as text. Level N maps to
	/// levelNames[N-1], and the next scene is entry N, or firstOfNext when N is the last. worldId
	/// must already be set, which OnStartGameReady does first.
	/// </summary>
	public virtual void setLevelScene (){
		GameObject levelNamesObject = GameObject.Find ( "_LevelNames" );
		if ( levelNamesObject != null ) {
			Component[] levelNamesDefinitions = levelNamesObject.GetComponentsInChildren ( typeof( LevelNames ) );
			foreach( LevelNames names  in levelNamesDefinitions){
				if ( names.gameObject.name == (string.Empty+(worldId)) ){
					string[] sceneNames = names.levelNames;
					int pos = levelNumber - 1;
					levelScene = sceneNames [pos];
					int nextPos = pos + 1;
					if ( nextPos < sceneNames.Length ) {
						nextLevelScene = sceneNames [nextPos];
					} else {
						nextLevelScene = names.firstOfNext;
					}
				}
			}
		}
	}

	public override void Awake (){
		GamePlayType gt = AchievementHandler.gamePlayType;
		// The lite build moves the grid origin to y = 11.
		if ( gt == GamePlayType.IOS ) {
			startY = 8.98f;
		} else if ( gt == GamePlayType.IOS_LITE ) {
			startY = 10 + 1f;
		} else {
			startY = 8.98f;
		}
		Vector3 pos = transform.position;
		// Columns are two units apart and start at startX. For example, with startY 8.98, a block
		// at (1.5, 6.98) gives xPos ceil(0.77)+1 = 2 and yPos round(1) = 1, so level 2 + 1*4 = 6.
		int xPos = (int)( Mathf.Ceil ( ( -pos.x + startX ) / 2 ) + 1 );
		int yPos = (int)( Mathf.Round ( ( -pos.y + startY ) / 2 ) );
		levelNumber = xPos + yPos * cols;
		base.Awake ();
		if ( blockType == BLOCK.BLOCK ) {
			blockType = BLOCK.LEVELSELECT;
		}
		// Registers this object under OnStartGameReady, the method below that builds the label.
		NotificationCenter.DefaultCenter().AddObserver ( gameObject , "OnStartGameReady" );
	}

	public override void Start (){
		base.Start ();
	}

	public virtual void OnStartGameReady (){
		textModel = (TextModel)gameObject.AddComponent ( typeof( TextModel ) );
		GameObject settingsObj = GameObject.Find ( "_Settings" );
		LevelSettings settings = settingsObj.GetComponent ( typeof( LevelSettings ) ) as LevelSettings;
		string worldString = "World" + settings.levelWorld + "_level";
		worldId = settings.levelWorld;
		switch ( worldString ){
			case "World1_level":
				starTotal = 3;
				break;
			case "World2_level":
				starTotal = 3;
				break;
			default:
				starTotal = 3;
				break;
		}
		levelDefinition = worldString + levelNumber;
		previousLevelDefinition = worldString + ( levelNumber - 1 );
		print ( "number " + levelNumber );
		setLevelScene ();
		rigidbody.mass = 5;
		textModel.init ();
		textModel.setMaterial ( material );
		string numberString = string.Empty+(levelNumber);
		// A level with no stored key counts as locked. Level 1 is always unlocked and written
		// back. Any other level unlocks, persistently, once the previous level has at least one
		// star.
		int locked = PlayerPrefs.GetInt ( (levelDefinition+"_locked") , 1 );
		if ( levelNumber == 1 && locked == 1 ) {
			locked = 0;
			PlayerPrefs.SetInt ( (levelDefinition+"_locked") , 0 );
		} else {
			int stars = PlayerPrefs.GetInt ( (previousLevelDefinition+"_stars") , 0 );
			if ( stars > 0 ) {
				PlayerPrefs.SetInt ( (levelDefinition+"_locked") , 0 );
				locked = 0;
			}
		}
		int letterCount = 0;
		string firstLetter = null;
		string secondLetter = null;
		float shift = 1;
		float fontSize = 0.03f;
		bool showStarOutline = false;
		// A locked label is the number plus a "?" below it, so the array holds one slot per digit
		// plus one.
		if ( locked != 0 ) {
			isComplete = -1;
			fontSize = 0.02f;
			// Two-digit numbers place their digits at x 0.35 and -0.35, and only the first two
			// characters are drawn.
			if ( numberString.Length > 1 ) {
				textModel.letters = new SpriteDefinition[3];
				firstLetter = string.Empty+numberString[0];
				secondLetter = string.Empty+numberString[1];
				shift = textModel.getLetterShift ( firstLetter ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( firstLetter , new Vector3 ( 0.35f + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
				shift = textModel.getLetterShift ( secondLetter ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( secondLetter , new Vector3 ( -0.35f + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
			} else {
				textModel.letters = new SpriteDefinition[2];
				shift = textModel.getLetterShift ( numberString ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( numberString , new Vector3 ( 0 + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
			}
			fontSize = 0.02f;
			shift = textModel.getLetterShift ( "?" ) * fontSize;
			textModel.letters [letterCount] = textModel.createLetterSprite ( "?" , new Vector3 ( 0 + shift , -0.5f , 1.52f ) , fontSize );
			letterCount ++;
		} else {
			int stars = PlayerPrefs.GetInt ( levelDefinition+"_stars" , 0 );
			string star1 = ">";
			string star2 = ">";
			string star3 = ">";
			isComplete = 1;
			// Three or more stars fall through to the default, leaving isComplete at 1.
			switch ( stars ){
				case 0:
					star1 = ",";
					star2 = ",";
					star3 = ",";
					showStarOutline = true;
					isComplete = 0;
					break;
				case 1:
					star2 = "<";
					star3 = "<";
					isComplete = 0;
					break;
				case 2:
					star3 = "<";
					isComplete = 0;
					break;
			}
			// The array holds one slot per digit plus one per star.
			int totalLetters = starTotal;
			fontSize = 0.02f;
			if ( numberString.Length > 1 ) {
				totalLetters += 2;
				textModel.letters = new SpriteDefinition[totalLetters];
				firstLetter = string.Empty+numberString[0];
				secondLetter = string.Empty+numberString[1];
				shift = textModel.getLetterShift ( firstLetter ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( firstLetter , new Vector3 ( 0.35f + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
				shift = textModel.getLetterShift ( secondLetter ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( secondLetter , new Vector3 ( -0.35f + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
			} else {
				totalLetters += 1;
				textModel.letters = new SpriteDefinition[totalLetters];
				shift = textModel.getLetterShift ( numberString ) * fontSize;
				textModel.letters [letterCount] = textModel.createLetterSprite ( numberString , new Vector3 ( 0 + shift , 0.75f , 1.52f ) , fontSize );
				letterCount ++;
			}
			fontSize = 0.02f;
			shift = textModel.getLetterShift ( star1 ) * fontSize;
			// The stars are spread evenly across x. With starTotal 3, startPt is 0.75, movePt is
			// -0.5, and the stars land at 0.5, 0 and -0.5.
			float startPt = starTotal * 0.25f;
			float movePt = - ( startPt * 2 ) / ( starTotal *  1.0f );
			startPt += movePt * 0.5f;
			for ( int i = 0; i < starTotal ; i ++) {
				string val = "<";
				// Earned stars get ">" and the rest "<", and a level with no stars shows "," for
				// all of them.
				if ( stars > i ) {
					val = ">";
				}
				if ( showStarOutline ) {
					val = ",";
				}
				textModel.letters [letterCount] = textModel.createLetterSprite ( val , new Vector3 ( startPt + shift , -0.75f , 1.52f ) , fontSize );
				startPt += movePt;
				letterCount ++;
			}
		}
		// Must run after isComplete is known, because it picks the default skin from it.
		setActivationDisplay ();
		textModel.populateMesh ();
	}

	public virtual void setActivationDisplay (){
		lockedSkin.enabled = false;
		completeSkin.enabled = false;
		offSkin.enabled = false;
		switch ( isComplete ){
			case -1:
				defaultSkin = lockedSkin;
				// A locked block becomes kinematic one second later, which freezes it in place.
				Invoke ( "Rigidize" , 1 );
				break;
			case 0:
				defaultSkin = offSkin;
				break;
			case 1:
				defaultSkin = completeSkin;
				break;
		}
		// When activated, onSkin replaces the default skin, and otherwise the reverse. defaultSkin
		// must be set by the switch above.
		switch ( activated ){
			case true:
				onSkin.enabled = true;
				( onSkin ).gameObject.active = true;
				defaultSkin.enabled = false;
				( defaultSkin ).gameObject.active = false;
				break;
			case false:
				onSkin.enabled = false;
				( onSkin ).gameObject.active = false;
				( defaultSkin ).gameObject.active = true;
				defaultSkin.enabled = true;
				break;
		}
	}

	public virtual void Rigidize (){
		rigidbody.isKinematic = true;
	}

	public override void renderDead (){
		Destroy ( gameObject , 0.1f );
	}

	public virtual void loadMyLevel (){
		// Stores the following scene and this level's definition key for the loaded scene to read.
		PlayerPrefs.SetString ( "nextLevel" , nextLevelScene );
		PlayerPrefs.SetString ( "gamePlayDefinition" , levelDefinition );
		GameObject sceneHopper = GameObject.Find ( "SceneHopper" );
		// Prefers a SceneHopper object for the transition, and otherwise loads the scene directly.
		if ( sceneHopper != null ) {
			sceneHopper.SendMessage ( "QueueNextScene" , levelScene );
		} else {
			Application.LoadLevel ( levelScene );
		}
	}

	public override void hitByBall ( ContactPoint contact  ){
		// Only an unlocked level can be chosen, and only if no other level has been picked yet.
		// The flag is set at once and the load waits one second so the active skin shows. The hit
		// sound plays in every case.
		if ( isComplete >= 0 && blockManager.levelSelected != true ) {
			activated = true;
			setActivationDisplay ();
			blockManager.levelSelected = true;
			Invoke ( "loadMyLevel" , 1 );
		}
		base.hitByBall ( contact );
	}

	public virtual void setOn (){
		activated = true;
		setActivationDisplay ();
	}

	public virtual void  setOff (){
		activated = false;
		setActivationDisplay ();
	}

	/// <summary>
	/// Hands this object to the caller's performPickUp.
	/// </summary>
	public virtual void grabThisObject ( GameObject rayCastManager  ){
		print ( "hello" );
		rayCastManager.SendMessage ( "performPickUp" , gameObject );
	}

	public virtual void onBeginTouch ( InteractionObject io  ){
		if ( !activated ) {
			print ( "set him on" );
			setOn ();
			// Touching an unlocked level loads it immediately. A locked level only lights up until
			// the touch ends or is lost.
			if ( isComplete >= 0 && !blockManager.levelSelected ) {
				blockManager.levelSelected = true;
				loadMyLevel ();
			}
		}
	}

	public virtual void onMoveTouch ( InteractionObject io  ){
		Debug.Log ( "moved touch" );
	}

	public virtual void onLostTouch ( InteractionObject io  ){
		print ( "lost touch" );
		setOff ();
	}

	public virtual void onStationaryTouch ( InteractionObject io  ){
	}

	public virtual void onEndTouch ( InteractionObject io  ){
		if ( activated ) {
			Debug.Log ( "end touch here" );
			// Releasing an unlocked level loads it if no level was chosen yet, while a locked one
			// switches back off.
			if ( isComplete >= 0 ) {
				if ( !blockManager.levelSelected ) loadMyLevel ();
			} else {
				setOff ();
			}
		}
	}

	public virtual void onCancelTouch ( InteractionObject io  ){
		setOff ();
	}

	public override void Main (){
	}
}
