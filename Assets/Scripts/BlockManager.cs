/*
 * Tracks every block in a level and decides when the level is won or lost. Blocks register through
 * collectBlock and are sorted into monster and homework lists. Each monster death counts towards
 * the target. Once all monsters are gone and at least one star is left, a win check is armed, and
 * updateBlocks finishes that check once the physics settles. Each homework death shows a lost
 * star, and losing all homework ends the level as a loss. Stars and best shot counts are saved in
 * PlayerPrefs, and game achievements are reported on a win.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BlockManager : MonoBehaviour
{
	public TextDisplay starText;
	public GameScoreBoard scoreBoard;
	public ScoreData scoreData;
	/// <summary>
	/// Holds every registered block, including plain ones. updateBlocks removes dead or null
	/// entries as it goes.
	/// </summary>
	private HashArray blocks;
	private HashArray monsters;
	/// <summary>
	/// Homework blocks, kept apart so isolateHomeWork can show them as a group.
	/// </summary>
	private HashArray homeWork;
	private int killedMonsters;
	private int killedHomeWork;
	private int targetMonsters;
	public Vector3 gunLocation;
	public int totalHomework;
	public bool levelSelected;
	public bool levelComplete;
	private int starTotal;
	public GameObject hitSounds;
	public GameObject voiceSounds;
	public GameObject chirpSounds;
	/// <summary>
	/// Set by monsterDied and read by updateBlocks, which waits until 0.8 s after checkForWinTime
	/// before it may call winLevel.
	/// </summary>
	private bool checkForWin;
	private float checkForWinTime;
	private int currentZone;
	private int startTotalStars;
	private Camera viewCamera;
	private int levelSetStars;
	public GameObject homeWorkStar;
	public GameObject loseTextDisplay;

	public BlockManager()
	{
		blocks = new HashArray();
		monsters = new HashArray();
		homeWork = new HashArray();
		gunLocation = new Vector3(0f, 0f, 0f);
		// Stars a level is worth before any homework is lost. Each homework loss takes one away in
		// monsterDied.
		starTotal = 3;
		currentZone = 1;
	}

	/// <summary>
	/// Uses the assigned star display if there is one. If not, it finds the scene object by name,
	/// or builds it from the resource of the same name, so starText is set before any show call. It
	/// then subscribes to OnStartGameReady, which MonsterBlocks posts once loading is done.
	/// </summary>
	public virtual void Awake()
	{
		if (starText == null)
		{
			var starTextDisplay = GameObject.Find("_topStarDisplay");
			if (starTextDisplay == null)
			{
				GameObject displayObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("_topStarDisplay"));
				displayObject.name = "_topStarDisplay";
				starTextDisplay = displayObject;
			}
			starText = (TextDisplay)starTextDisplay.GetComponent(typeof(TextDisplay));
		}
		NotificationCenter.DefaultCenter().AddObserver(base.gameObject, "OnStartGameReady");
	}

	/// <summary>
	/// Runs after the level scene is ready. It caches the camera that homeWorkDied uses to project
	/// positions, finds the score board if it was not assigned, and reads the world number from
	/// _Settings. All three world branches set starTotal to 3.
	/// </summary>
	public virtual void OnStartGameReady()
	{
		loseTextDisplay = GameObject.Find("LoseTextDisplay");
		if (loseTextDisplay == null)
		{
			loseTextDisplay = new GameObject("LoseTextDisplay");
		}
		// GetComponent runs on the result with no null check, so the scene must contain
		// _MainCamera.
		GameObject cameraObject = GameObject.Find("_MainCamera");
		viewCamera = (Camera)cameraObject.GetComponent(typeof(Camera));
		GameObject scoreBoardObj;
		if (scoreBoard == null)
		{
			scoreBoardObj = GameObject.Find("level_book_PRE");
			if (scoreBoardObj != null)
			{
				scoreBoard = (GameScoreBoard)scoreBoardObj.GetComponent("GameScoreBoard");
			}
			else
			{
				Debug.Log("WARNING : GameScoreBoard not found");
			}
		}
		GameObject settingsObject = GameObject.Find("_Settings");
		LevelSettings levelSettings = settingsObject.GetComponent(typeof(LevelSettings)) as LevelSettings;
		string worldName = "World" + levelSettings.levelWorld + "_level";
		this.currentZone = levelSettings.levelWorld;
		if (worldName == "World1_level")
		{
			this.starTotal = 3;
		}
		else
		{
			if (worldName == "World2_level")
			{
				this.starTotal = 3;
			}
			else
			{
				this.starTotal = 3;
			}
		}
		// Total stars saved at level start. It is only stored here.
		this.startTotalStars = this.scoreData.getTotalStars();
	}

	/// <summary>
	/// Draws the homework marker string, skipping the navigation scene and an empty string, which
	/// is what a level with no homework gives.
	/// </summary>
	public virtual void showFullStars()
	{
		if (this.starText != null && Application.loadedLevelName != "navigation_MAC")
		{
			string homeWorkString = this.getHomeWorkString();
			if (homeWorkString != string.Empty)
			{
				this.starText.DrawText(homeWorkString);
			}
		}
	}

	/// <summary>
	/// On a level select scene it shows collected/possible stars. Other scene types clear the
	/// display.
	/// </summary>
	public virtual void showStars()
	{
		int collectedStars = 0;
		if (this.starText != null)
		{
			GameObject settingsObject = GameObject.Find("_Settings");
			LevelSettings levelSettings = settingsObject.GetComponent(typeof(LevelSettings)) as LevelSettings;
			String theWorldName = "World" + levelSettings.levelWorld + "_level";
			SceneType sceneType = levelSettings.sceneType;
			if (sceneType == SceneType.COMPLETION)
			{
				this.starText.DrawText(string.Empty);
			}
			else
			{
				if (sceneType == SceneType.SELECT)
				{
					// Stars possible in a world: 60 by default, or 48 for IOS_LITE.
					this.levelSetStars = 60;
					GamePlayType gamePlayType = AchievementHandler.gamePlayType;
					if (gamePlayType == GamePlayType.IOS)
					{
						this.levelSetStars = 60;
					}
					else
					{
						if (gamePlayType == GamePlayType.IOS_LITE)
						{
							this.levelSetStars = 48;
						}
					}
					// Adds up the saved stars of levels 1 to 20 of this world, with keys such as
					// World2_level7_stars. Levels never played count as 0.
					for (int i = 1; i <= 20; i = checked(i + 1))
					{
						int levelStars = PlayerPrefs.GetInt(theWorldName + i + "_stars", 0);
						collectedStars = checked(collectedStars + levelStars);
					}
					this.starText.DrawText(collectedStars + "/" + this.levelSetStars + " >");
				}
				else
				{
					this.starText.DrawText(string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Each block calls this to register. Every block goes into blocks. Monsters also raise the win
	/// target, and homework also raises totalHomework, which sets the length of the marker string.
	/// </summary>
	public virtual void collectBlock(BlockBase block)
	{
		this.blocks.Add(block);
		BLOCK blockType = block.blockType;
		if (blockType == BLOCK.MONSTER)
		{
			this.targetMonsters = checked(this.targetMonsters + 1);
			this.monsters.Add(block);
		}
		else
		{
			if (blockType == BLOCK.HOMEWORK)
			{
				this.totalHomework = checked(this.totalHomework + 1);
				this.homeWork.Add(block);
			}
			else
			{
				if (blockType == BLOCK.BLOCK)
				{
					return;
				}
			}
		}
	}

	/// <summary>
	/// When the kill count reaches the target, it works out earned stars as starTotal minus
	/// homework lost, clamped at 0. For example, 3 stars with 1 homework lost gives 2. A stored
	/// score is only replaced when the new one is higher.
	/// </summary>
	public virtual void monsterDied()
	{
		this.killedMonsters = checked(this.killedMonsters + 1);
		int currentStars = 0;
		if (this.killedMonsters >= this.targetMonsters)
		{
			string gamePlayDefinition = PlayerPrefs.GetString("gamePlayDefinition", "levelDefinition");
			currentStars = PlayerPrefs.GetInt(gamePlayDefinition + "_stars", 0);
			int earnedStars = (this.starTotal - this.killedHomeWork >= 0) ? checked(this.starTotal - this.killedHomeWork) : 0;
			if (earnedStars > currentStars)
			{
				PlayerPrefs.SetInt(gamePlayDefinition + "_stars", earnedStars);
			}
			// A win is only armed while stars remain. With zero stars the level goes on, and
			// hwDisplay ends it as a loss once all homework is gone.
			if (earnedStars > 0 && !this.levelComplete && !this.checkForWin)
			{
				this.checkForWin = true;
				this.checkForWinTime = Time.time;
			}
		}
		print("monsters killed " + this.killedMonsters + " targ " + this.targetMonsters + " currentStars " + currentStars);
	}

	/// <summary>
	/// Counts the loss. It sends a star from the homework's screen position to its slot at the top,
	/// animates the lose banner, and updates the marker string and the loss check 2 s later through
	/// hwDisplay.
	/// </summary>
	public virtual void homeWorkDied(Vector3 pos)
	{
		this.killedHomeWork = checked(this.killedHomeWork + 1);
		GameObject starObject = (GameObject)UnityEngine.Object.Instantiate(this.homeWorkStar, new Vector3(0f, 0f, 0f), Quaternion.AngleAxis(90f, new Vector3(1f, 0f, 0f)));
		BadStarDisplay badStarDisplay = starObject.GetComponent(typeof(BadStarDisplay)) as BadStarDisplay;
		Vector3 viewPoint = this.viewCamera.WorldToViewportPoint(pos);
		print("view space " + viewPoint);
		if (badStarDisplay != null)
		{
                // The first three losses each have their own slot position. Any later loss keeps
                // the prefab's default targetLoc.
                switch(this.killedHomeWork){
             case 3:
                badStarDisplay.targetLoc = new Vector3(-4.8f, 45f, 134f); break;
                case 2:
                badStarDisplay.targetLoc = new Vector3(-0.26f, 45f, 134f); break;
                case 1:
                badStarDisplay.targetLoc = new Vector3(4.17f, 45f, 134f); break;
                }
			// Maps viewport coordinates from 0–1 to −35…35 around the centre. For example,
			// viewport x 0.75 gives (0.75 − 0.5) × 70 = 17.5.
			badStarDisplay.initialize(new Vector3((viewPoint.x - 0.5f) * 70f, (viewPoint.y - 0.5f) * 70f, 134f));
		}
		if (this.loseTextDisplay != null)
		{
			Component[] displays = this.loseTextDisplay.GetComponentsInChildren(typeof(TextDisplay), true);
			int i = 0;
            int count;
			for (count = displays.Length; i < count;i = checked(i + 1))
			{
				TextDisplay textDisplay = displays[i] as TextDisplay;
				if (textDisplay.gameObject.name == "starloss")
				{
					textDisplay.DrawText("=" + this.killedHomeWork + "<");
				}
			}
			// Cancels the pending slide-out from an earlier loss, so that quick losses in a row
			// don't hide the banner while it is still showing.
			CancelInvoke("wipeLoseTextDisplay");
			// Places the banner at y 14 and then bounces it down to y 8. wipeLoseTextDisplay later
			// moves it back up to 14.
			int startY = 14;
            Vector3 position = this.loseTextDisplay.transform.position;
            position.y = startY;
            this.loseTextDisplay.transform.position = position;
                Hashtable hashtable = new System.Collections.Hashtable();
            hashtable.Add("time", 0.8f);
            hashtable.Add("y", 8);
            hashtable.Add("easeType", "bounce");
            iTween.MoveTo(this.loseTextDisplay, hashtable);
			this.Invoke("wipeLoseTextDisplay", 2f);
		}
		this.Invoke("hwDisplay", 2f);
		print("home work killed " + this.killedHomeWork);
	}

	public virtual void wipeLoseTextDisplay()
	{
            Hashtable hashtable = new System.Collections.Hashtable();
            hashtable.Add("time", 0.8f);
            hashtable.Add("y", 14);
            hashtable.Add("easeType", "easeInBack");
            iTween.MoveTo(this.loseTextDisplay, hashtable);
    }

	/// <summary>
	/// Called through Invoke after a homework loss. It redraws the markers and ends the level as a
	/// loss when every homework block is gone and no win has happened yet.
	/// </summary>
	public virtual void hwDisplay()
	{
		string homeWorkString = this.getHomeWorkString();
		this.starText.DrawText(homeWorkString);
		if (this.killedHomeWork >= this.totalHomework && !this.levelComplete)
		{
			this.endGameLose();
		}
	}

	/// <summary>
	/// Shows the success score board and reports achievements, but only when a score board exists.
	/// levelComplete is set either way, which stops further shooting and win checks.
	/// </summary>
	public virtual void winLevel()
	{
		if (this.scoreBoard != null)
		{
			string homeWorkString = this.getHomeWorkString();
			this.submitShots();
			this.scoreBoard.setScoreString(homeWorkString);
			this.scoreBoard.endLevelSuccess();
			int totalStars = this.scoreData.getTotalStars();
			// Stores a flag once the saved total reaches 12 stars.
			if (totalStars >= 12)
			{
				PlayerPrefs.SetString("hasOver12", "yes");
			}
			this.scoreBoard.setTotalDisplay("total > " + totalStars);
			if (totalStars >= 6)
			{
				AchievementHandler.ReportAchievement(GCACHIEVEMENTS.TRAINING);
			}
			GamePlayType gamePlayType = AchievementHandler.gamePlayType;
			if (gamePlayType == GamePlayType.IOS)
			{
				int lockLimit = this.scoreData.getLockLimit(2);
				if (totalStars >= lockLimit)
				{
					AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2, 100f);
				}
				else
				{
					// Reports progress as a percentage of the unlock limit. For example, 10 stars
					// against a limit of 20 gives 100 × 10 / 20 = 50.
					AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2, 100f * (totalStars * 1f) / (lockLimit * 1f));
				}
				int lockLimit2 = this.scoreData.getLockLimit(3);
				if (totalStars >= lockLimit2)
				{
                    AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3);
				}
				else
				{
					AchievementHandler.ReportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3, 100f * (totalStars * 1f) / (lockLimit2 * 1f));
				}
			}
			// Zone 10 reports against zone 1's achievements. Any other zone not listed reports
			// nothing.
			float zoneCompletionStatus = this.scoreData.getZoneCompletionStatus(this.currentZone);
			if (this.currentZone == 1)
			{
				AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1, zoneCompletionStatus);
			}
			else
			{
				if (this.currentZone == 2)
				{
					AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2, zoneCompletionStatus);
				}
				else
				{
					if (this.currentZone == 3)
					{
						AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_3, zoneCompletionStatus);
					}
					else
					{
						if (this.currentZone == 4)
						{
							AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4, zoneCompletionStatus);
						}
						else if (this.currentZone == 10)
						{
							AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1, zoneCompletionStatus);
						}
					}
				}
			}
			zoneCompletionStatus = this.scoreData.getZoneCompletionStatusStars(this.currentZone);
			if (this.currentZone == 1)
			{
				AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL, zoneCompletionStatus);
			}
			else
			{
				if (this.currentZone == 2)
				{
					AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL, zoneCompletionStatus);
				}
				else
				{
					if (this.currentZone == 3)
					{
						AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL, zoneCompletionStatus);
					}
					else
					{
						if (this.currentZone == 4)
						{
							AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL, zoneCompletionStatus);
						}
						else if (this.currentZone == 10)
						{
							AchievementHandler.ReportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL, zoneCompletionStatus);
						}
					}
				}
			}
		}
		this.levelComplete = true;
	}

	/// <summary>
	/// Finds the shooter, or creates one, and reads its shot count. The best count is only saved
	/// for a run with no homework lost, where it replaces a stored 0 (none yet) or a higher count.
	/// </summary>
	public virtual void submitShots()
	{
		PeaShooter peaShooter = null;
		GameObject shooterObject = GameObject.Find("_LevelShooter");
		if (shooterObject == null)
		{
			shooterObject = new GameObject("_LevelShooter");
			peaShooter = (PeaShooter)shooterObject.AddComponent("PeaShooter");
		}
		else
		{
			peaShooter = (PeaShooter)shooterObject.GetComponent(typeof(PeaShooter));
		}
		int totalShots = peaShooter.getTotalShots();
		string currentLevelDefinition = this.scoreData.getCurrentLevelDefinition();
		int bestShots = PlayerPrefs.GetInt(currentLevelDefinition + "_shots", 0);
		bool noHomeWorkLost = false;
		if (this.killedHomeWork == 0)
		{
			noHomeWorkLost = true;
			if (bestShots <= 0 || bestShots > totalShots)
			{
				PlayerPrefs.SetInt(currentLevelDefinition + "_shots", totalShots);
				bestShots = totalShots;
			}
		}
		this.scoreBoard.setShotsTaken(totalShots, bestShots, noHomeWorkLost);
	}

	public virtual void endGameLose()
	{
		string homeWorkString = this.getHomeWorkString();
		if (this.scoreBoard != null)
		{
			this.submitShots();
			this.scoreBoard.setScoreString(homeWorkString);
			this.scoreBoard.endLevelFailure();
			int totalStars = this.scoreData.getTotalStars();
			this.scoreBoard.setTotalDisplay("total > " + totalStars);
		}
		this.levelComplete = true;
	}

	/// <summary>
	/// Builds one marker per homework block, with '&gt;' for one still alive and '&lt;' for one
	/// lost. Each marker is put in front, so the lost ones end up on the right. For example, 3
	/// total with 1 lost gives "&lt;", then "&gt;&lt;", then "&gt;&gt;&lt;".
	/// </summary>
	public virtual string getHomeWorkString()
	{
		string homeWorkString = string.Empty;
		for (int i = 1; i <= this.totalHomework; i = checked(i + 1))
		{
			if (i > this.killedHomeWork)
			{
				homeWorkString = ">" + homeWorkString;
			}
			else
			{
				homeWorkString = "<" + homeWorkString;
			}
		}
		return homeWorkString;
	}

	/// <summary>
	/// Passes the blast to every live block, and each block decides its own response.
	/// </summary>
	public virtual void createExplosion(float radius, Vector3 position)
	{
		print("blocks explosion");
		int length = this.blocks.length;
		for (int j = 0; j < length; j = checked(j + 1))
		{
			BlockBase blockBase = this.blocks.Get(j) as BlockBase;
			print("block");
			if (!blockBase.isDead())
			{
				print("make explsosion");
				blockBase.newExplosion(radius, position);
			}
		}
	}

	/// <summary>
	/// Called each frame by MonsterBlocks. It updates live blocks and drops dead or null ones. j
	/// only moves forward for kept blocks, because RemoveAt shifts the next entry into slot j.
	/// </summary>
	public virtual void updateBlocks()
	{
		bool allSleeping = true;
		int length = this.blocks.length;
		int j = 0;
		for (int i = 0; i < length; i = checked(i + 1))
		{
			BlockBase blockBase = this.blocks.Get(j) as BlockBase;
			if (blockBase != null)
			{
				bool isDead = blockBase.isDead();
				if (!blockBase.isSleeping())
				{
					allSleeping = false;
				}
				if (isDead)
				{
					this.blocks.RemoveAt(j);
					blockBase.renderDead();
				}
				else
				{
					if (blockBase.useUpdateRoutine)
					{
						blockBase.updateBlock();
					}
					j = checked(j + 1);
				}
			}
			else
			{
				this.blocks.RemoveAt(j);
			}
		}
		// The win fires once 0.8 s have passed since arming and every block is asleep. After 4 s
		// it fires even if some blocks are still moving.
		if (this.checkForWin && Time.time - this.checkForWinTime > 0.8f)
		{
			if (!allSleeping && Time.time - this.checkForWinTime > 4f)
			{
				allSleeping = true;
			}
			if (this.checkForWin && allSleeping && !this.levelComplete)
			{
				this.winLevel();
			}
		}
	}

	/// <summary>
	/// Collects monster objects for IsolationCamera. Null entries are removed and i does not
	/// advance, so the array's unfilled tail stays null.
	/// </summary>
	public virtual void isolateMonsters()
	{
		int length = this.monsters.length;
		GameObject[] monsterObjects = new GameObject[length];
		int i = 0;
		for (int j = 0; j < length; j = checked(j + 1))
		{
			if (RuntimeServices.EqualityOperator(this.monsters.Get(i), null))
			{
				this.monsters.RemoveAt(i);
			}
			else
			{
				BlockBase blockBase = this.monsters.Get(i) as BlockBase;
				print("found block " + this.monsters.Get(i));
				if (!RuntimeServices.EqualityOperator(this.monsters.Get(i), null))
				{
					monsterObjects[i] = blockBase.gameObject;
				}
				else
				{
					print("it was null");
				}
				i = checked(i + 1);
			}
		}
		IsolationCamera.IsolateGroup(monsterObjects);
	}

	/// <summary>
	/// Sends homework objects to IsolationCamera. A slot stays null when its entry is not a
	/// BlockBase.
	/// </summary>
	public virtual void isolateHomeWork()
	{
		GameObject[] homeWorkObjects = new GameObject[this.homeWork.length];
		for (int i = 0; i < this.homeWork.length; i = checked(i + 1))
		{
			BlockBase blockBase = this.homeWork.Get(i) as BlockBase;
			print("found hm block " + blockBase);
			if (blockBase != null)
			{
				homeWorkObjects[i] = blockBase.gameObject;
			}
			else
			{
				print("it was null");
			}
		}
		IsolationCamera.IsolateGroup(homeWorkObjects);
	}
    public virtual void Main()
    {
    }
}
