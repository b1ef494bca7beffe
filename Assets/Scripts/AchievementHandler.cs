/*
 * Shows an achievement banner and keeps each achievement's progress in PlayerPrefs under "local_"
 * plus its name. reportAchievement stores a higher percent and hands a completed name to
 * displayAchievement, which shows it at once or queues it; it may also load a completion scene.
 * showAchievement raises the banner to showLoc, removeAchievement lowers it three seconds later,
 * and finishAchievement then shows the next queued name or clears activeAchievement.
 * StartGameCenter must run before any banner or hideAchievement call, because it sets aTrans and
 * showLoc. The static gamePlayType, copied from forceType by DefaultHandler, picks the name and
 * text tables.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class AchievementHandler : MonoBehaviour
	{
		public GameObject particle;

		private Transform aTrans;

		private Vector3 showLoc;

		public TextDisplay textName;

		public TextDisplay textTitle;

		/// <summary>
		/// Names waiting for a banner while one is on screen. finishAchievement takes them from
		/// index 0, so they show in the order they were added.
		/// </summary>
		private HashArray achievementQueue;

		/// <summary>
		/// True from showAchievement until finishAchievement finds the queue empty. While it is
		/// true, displayAchievement queues names instead of showing them.
		/// </summary>
		private bool activeAchievement;

		public GamePlayType forceType;

		/// <summary>
		/// Extra height added to the show position. It stays 0 except in IOS_LITE, where
		/// StartGameCenter sets it to 1.15.
		/// </summary>
		private float achievementXtra;

		private static AchievementHandler defaultHandler;

		public AchievementHandler()
		{
			achievementQueue = new HashArray();
			// forceType defaults to IOS here. A value set on the component in the scene replaces
			// it before DefaultHandler copies it into gamePlayType.
			forceType = GamePlayType.IOS;
		}

		/// <summary>
		/// Shared mode used by every name and text lookup. It holds IOS until DefaultHandler
		/// resolves a handler and copies that handler's forceType.
		/// </summary>
		public static GamePlayType gamePlayType = GamePlayType.IOS;

		/// <summary>
		/// Returns the handler on the object named "AchievmentDisplay", creating that object with a
		/// new handler when none exists. Unity's null check also treats a destroyed cached handler
		/// as missing, so the handler is looked up again.
		/// </summary>
		public static AchievementHandler DefaultHandler()
		{
			if (!defaultHandler)
			{
				if (UnityEngine.GameObject.Find("AchievmentDisplay") == null)
				{
					GameObject baseObject = new GameObject("AchievmentDisplay");
					defaultHandler = (AchievementHandler)baseObject.AddComponent(typeof(AchievementHandler));
				}
				else
				{
					GameObject baseObject = (UnityEngine.GameObject.Find("AchievmentDisplay"));
					defaultHandler = (AchievementHandler)baseObject.GetComponent(typeof(AchievementHandler));
				}
				// Runs only when a handler is newly resolved, so later changes to forceType do not
				// reach gamePlayType.
				gamePlayType = defaultHandler.forceType;
			}
			return defaultHandler;
		}

		public virtual void Start()
		{
			// Passing true also collects renderers on inactive children, so the whole banner
			// starts invisible.
			UnityEngine.Component[] allComps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach (Renderer renderer in allComps)
			{
				renderer.enabled = false;
			}
		}

		public virtual void StartGameCenter()
		{
			Debug.Log("gc started");
			bool authenticated = true;
			Debug.Log("authenticate GC");
			if (!EnvironmentCenter.DefaultCenter().hasGCAccess())
				authenticated = false;
			if (authenticated)
			{
			}
			aTrans = gameObject.transform;
			// Example: with the object at y 2 in IOS_LITE, showLoc.y is 3.15 and hideAchievement
			// parks the banner at -6.85. In IOS, showLoc.y stays 2.
			if (gamePlayType == GamePlayType.IOS_LITE)
			{
				achievementXtra = 1.15f;
			}
			showLoc = aTrans.position;
			showLoc.y += achievementXtra;
			hideAchievement();
		}

		public virtual void unHideAchievement()
		{
			UnityEngine.Component[] allComps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach (Renderer renderer in allComps)
			{
				renderer.enabled = true;
			}
		}

		public virtual void hideAchievement()
		{
			UnityEngine.Component[] allComps = gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach (Renderer renderer in allComps)
			{
				renderer.enabled = false;
			}
			Vector3 hidePos = aTrans.position;
			// Keeps x and z and sets y ten units below the show height. This needs aTrans and
			// showLoc from StartGameCenter.
			hidePos.y = (showLoc.y - 10);
			aTrans.position = hidePos;
		}

		public virtual void EventsStarted()
		{
		}

		public static void ReportAchievement(GCACHIEVEMENTS achievement, float percent)
		{
			// Unlike DefaultHandler, this does not create the display object, so a report made
			// before that object exists is only logged.
			GameObject disObj = UnityEngine.GameObject.Find("AchievmentDisplay");
			if (disObj == null)
			{
				Debug.Log("achievement system not loaded");
			}
			else
			{
				AchievementHandler achievementHandler = disObj.GetComponent(typeof(AchievementHandler)) as AchievementHandler;
				if (achievementHandler != null)
				{
					achievementHandler.reportAchievement(achievement, percent);
				}

			}
		}

		public static void ReportAchievement(GCACHIEVEMENTS achievement)
		{
			// 100 marks full completion and is the level that triggers the banner.
			ReportAchievement(achievement, 100f);
		}

		public virtual void reportAchievement(GCACHIEVEMENTS achievement)
		{
			reportAchievement(achievement, 100f);
		}

		public virtual void showAchievement(string id)
		{
			// Sound is optional: without an AudioSource the banner shows silently.
			AudioSource src = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
			if (src != null)
			{
				src.Play();
			}
			activeAchievement = true;
			unHideAchievement();
			textTitle.DrawText("> New Achievement >");
			// id is a stored name such as "shoot_300", not the enum, and is turned into display
			// text for the current mode.
			textName.DrawText(GetAchievementDescription(id));
			Hash showHash = new Hash();
			showHash.Add("y", showLoc.y);
			showHash.Add("time", 0.6f);
			showHash.Add("easetype", "easeOutCubic");
			// Tweens only y toward showLoc.y over 0.6 seconds; removeAchievement tweens it back
			// down later.
			iTween.MoveTo(gameObject, showHash);
			// The particle spawns at a fixed world position and takes this object's layer, so
			// cameras that draw the banner's layer also draw it.
			GameObject newObject = (GameObject)Instantiate(particle, new Vector3(-2, -8, 2), Quaternion.identity);
			newObject.layer = gameObject.layer;
			// Three seconds from the start of the rise, so the banner stays fully up for about 2.4
			// seconds after the 0.6-second tween.
			Invoke("removeAchievement", 3f);
		}

		public virtual void removeAchievement()
		{
			float newY = (showLoc.y - 10);
			Hash removeHash = new Hash();
			removeHash.Add("y", newY);
			removeHash.Add("time", 0.6f);
			removeHash.Add("easetype", "easeInCubic");
			iTween.MoveTo(gameObject, removeHash);
			// The delay equals the 0.6-second tween, so the next queued banner starts only after
			// this one has been lowered. Renderers stay enabled here.
			Invoke("finishAchievement", 0.6f);
		}

		public virtual void finishAchievement()
		{
			if (achievementQueue.length >= 1)
			{
				// The oldest queued name comes first. activeAchievement stays true, so reports
				// that arrive meanwhile keep queueing.
				string val = (achievementQueue.Get(0) as string);
				achievementQueue.RemoveAt(0);
				showAchievement(val);
			}
			else
			{
				activeAchievement = false;
			}
		}

		public virtual void reportAchievement(GCACHIEVEMENTS achievement, float percent)
		{
			string ach = GetAchievementName(achievement);
			Debug.Log("report achievement " + achievement + " " + ach);
			// Progress that was never reported reads as 0.
			float localachper = PlayerPrefs.GetFloat("local_" + ach, 0f);
			Debug.Log(localachper + " " + percent);
			// Only a strictly higher percent changes anything. With 40 stored: reporting 100
			// stores 100 and shows the banner; reporting 100 again or 30 does nothing; reporting
			// 50 stores 50 with no banner.
			if (localachper <= percent)
			{
				if (localachper >= percent)
				{
				}
				else
				{
					// The banner appears only at 100 or more, but partial progress is still saved
					// below.
					if (!(percent < 100f))
						displayAchievement(ach);
					PlayerPrefs.SetFloat("local_" + ach, percent);
					Debug.Log("gp type " + gamePlayType);
					// The completion checks run after any stored increase. For a partial percent,
					// the reported key stays below 100, so no scene loads.
					switch (gamePlayType)
					{
						case GamePlayType.IOS:

							switch (achievement)
							{
								case GCACHIEVEMENTS.COMPLETE_ZONE_1:
								case GCACHIEVEMENTS.COMPLETE_ZONE_2:
								case GCACHIEVEMENTS.COMPLETE_ZONE_3:
								case GCACHIEVEMENTS.COMPLETE_ZONE_4:
									// Any of the four zone completions loads "completed" once all
									// four keys reach 100. These literal keys match the names
									// GetAchievementName returns in IOS mode.
									if (!(PlayerPrefs.GetFloat("local_complete_zone_1", 0f) < 100f) && !(PlayerPrefs.GetFloat("local_complete_zone_2", 0f) < 100f)
										&& !(PlayerPrefs.GetFloat("local_complete_zone_3", 0f) < 100f) && !(PlayerPrefs.GetFloat("local_complete_zone_4", 0f) < 100f))
									{
										Application.LoadLevel("completed");
									}
									break;
								case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
								case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
								case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
								case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
									if (!(PlayerPrefs.GetFloat("local_complete_zone_1_full", 0f) < 100f) && !(PlayerPrefs.GetFloat("local_complete_zone_2_full", 0f) < 100f)
										&& !(PlayerPrefs.GetFloat("local_complete_zone_3_full", 0f) < 100f) && !(PlayerPrefs.GetFloat("local_complete_zone_4_full", 0f) < 100f))
									{
										Application.LoadLevel("completed100p");
									}
									break;
							}
							break;
						case GamePlayType.IOS_LITE:
							switch (achievement)
							{

								case GCACHIEVEMENTS.COMPLETE_ZONE_1:
									Debug.Log("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1) + " " + PlayerPrefs.GetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1), 0f));
									// In IOS_LITE, zone 1 alone ends the game. Its key is built
									// through GetAchievementName, so it carries that mode's name.
									if (!(PlayerPrefs.GetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1), 0f) < 100f))
									{
										Application.LoadLevel("completed_LITE");
									}
									break;
								case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
									if (!(PlayerPrefs.GetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL), 0f) < 100f))
									{
										Application.LoadLevel("completed100p_LITE");
									}
									break;
							}
							break;
					}
				}
				if (!EnvironmentCenter.DefaultCenter().hasGCAccess() || !GameCenterBinding.isPlayerAuthenticated())
				{
				}
			}
		}

		public virtual void displayAchievement(string id)
		{
			// Takes a stored name, not the enum. Queued names are shown by finishAchievement in
			// arrival order.
			if (activeAchievement)
			{
				achievementQueue.Add(id);
			}
			else
			{
				showAchievement(id);
			}
		}

		public virtual bool isAchieved(GCACHIEVEMENTS ach)
		{
			Debug.Log("display achievement " + PlayerPrefs.GetFloat("local_" + GetAchievementName(ach), 0f));
			// Achieved means the stored progress is at least 100. A name never reported reads 0
			// and counts as not achieved.
			return !(PlayerPrefs.GetFloat("local_" + GetAchievementName(ach), 0f) < 100f);
		}

		/// <summary>
		/// Maps the enum to the storage name for the current gamePlayType. IOS_LITE adds "_xmas" to
		/// five of them, so those five use different PlayerPrefs keys from IOS while the rest share
		/// keys.
		/// </summary>
		public virtual string GetAchievementName(GCACHIEVEMENTS ach)
		{
			switch (gamePlayType)
			{
				case GamePlayType.IOS:
					switch (ach)
					{
						case GCACHIEVEMENTS.SHOOT_300:
							return "shoot_300";
						case GCACHIEVEMENTS.HIDDEN_SWITCH:
							return "hidden_switch";
						case GCACHIEVEMENTS.UNLOCK_ZONE_2:
							return "unlock_zone_2";
						case GCACHIEVEMENTS.UNLOCK_ZONE_3:
							return "unlock_zone_3";
						case GCACHIEVEMENTS.UNLOCK_ZONE_4:
							return "unlock_zone_4";
						case GCACHIEVEMENTS.COMPLETE_ZONE_1:
							return "complete_zone_1";
						case GCACHIEVEMENTS.COMPLETE_ZONE_2:
							return "complete_zone_2";
						case GCACHIEVEMENTS.COMPLETE_ZONE_3:
							return "complete_zone_3";
						case GCACHIEVEMENTS.COMPLETE_ZONE_4:
							return "complete_zone_4";
						case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
							return "complete_zone_1_full";
						case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
							return "complete_zone_2_full";
						case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
							return "complete_zone_3_full";
						case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
							return "complete_zone_4_full";
						case GCACHIEVEMENTS.COMPLETE_IN_THREE:
							return "complete_level_three_stars";
						case GCACHIEVEMENTS.TRAINING:
							return "complete_train_levels";
					}
					break;
				case GamePlayType.IOS_LITE:
					switch (ach)
					{
						case GCACHIEVEMENTS.SHOOT_300:
							return "shoot_300_xmas";
						case GCACHIEVEMENTS.HIDDEN_SWITCH:
							return "hidden_switch";
						case GCACHIEVEMENTS.UNLOCK_ZONE_2:
							return "unlock_zone_2";
						case GCACHIEVEMENTS.UNLOCK_ZONE_3:
							return "unlock_zone_3";
						case GCACHIEVEMENTS.UNLOCK_ZONE_4:
							return "unlock_zone_4";
						case GCACHIEVEMENTS.COMPLETE_ZONE_1:
							return "complete_zone_1_xmas";
						case GCACHIEVEMENTS.COMPLETE_ZONE_2:
							return "complete_zone_2";
						case GCACHIEVEMENTS.COMPLETE_ZONE_3:
							return "complete_zone_3";
						case GCACHIEVEMENTS.COMPLETE_ZONE_4:
							return "complete_zone_4";
						case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
							return "complete_zone_1_full_xmas";
						case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
							return "complete_zone_2_full";
						case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
							return "complete_zone_3_full";
						case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
							return "complete_zone_4_full";
						case GCACHIEVEMENTS.COMPLETE_IN_THREE:
							return "complete_level_three_stars_xmas";
						case GCACHIEVEMENTS.TRAINING:
							return "complete_train_levels_xmas";
					}
					break;
			}
			// Enum values or modes not listed fall through to the literal string "null".
			return "null";
		}

		/// <summary>
		/// Both description lookups go through the storage name, so they follow gamePlayType too.
		/// </summary>
		public virtual string getPassDescription(GCACHIEVEMENTS ach)
		{
			string achievementName = GetAchievementName(ach);
			return GetAchievementDescription(achievementName);
		}

		public virtual string getNotPassDescription(GCACHIEVEMENTS ach)
		{
			string achievementName = GetAchievementName(ach);
			return GetNoAchievementDescription(achievementName);
		}

		/// <summary>
		/// Text shown once earned, keyed by storage name for the current mode. Names missing from
		/// that mode's table, such as "unlock_zone_4" in IOS_LITE, return "null".
		/// </summary>
		public virtual string GetAchievementDescription(string ach)
		{
			switch (gamePlayType)
			{
				case GamePlayType.IOS:
					switch (ach)
					{
						case "shoot_300":
							return "shot 300 balls";
						case "hidden_switch":
							return "Found a hidden switch";
						case "unlock_zone_2":
							return "Grade 2 unlocked";
						case "unlock_zone_3":
							return "Grade 3 unlocked";
						case "unlock_zone_4":
							return "Grade 4 unlocked";
						case "complete_zone_1":
							return "Grade 1 completed";
						case "complete_zone_2":
							return "Grade 2 completed";
						case "complete_zone_3":
							return "Grade 3 completed";
						case "complete_zone_4":
							return "Grade 4 completed";
						case "complete_zone_1_full":
							return "Grade 1 Perfect >>>";
						case "complete_zone_2_full":
							return "Grade 2 Perfect >>>";
						case "complete_zone_3_full":
							return "Grade 3 Perfect >>>";
						case "complete_zone_4_full":
							return "Grade 4 Perfect >>>";
						case "complete_level_three_stars":
							return "Level completed with >>>";
						case "complete_train_levels":
							return "Training complete";
					}
					break;
				case GamePlayType.IOS_LITE:
					switch (ach)
					{
						case "shoot_10000_xmas":
							return "> WTF > 10000";
						case "shoot_2000_xmas":
							return "crazy 2000 balls";
						case "shoot_300_xmas":
							return "shot 300 balls";
						case "hidden_switch":
							return "Found a hidden switch";
						case "unlock_zone_2":
							return "Zone 2 unlocked";
						case "unlock_zone_3":
							return "Zone 3 unlocked";
						case "complete_zone_1_xmas":
							return "Lite complete";
						case "complete_zone_2":
							return "Zone 2 completed";
						case "complete_zone_3":
							return "Zone 3 completed";
						case "complete_zone_1_full_xmas":
							return "Perfect All Levels";
						case "complete_zone_2_full":
							return "zone 2 completed >>>";
						case "complete_zone_3_full":
							return "zone 3 completed >>>";
						case "complete_level_three_stars_xmas":
							return "Level completed with >>>";
						case "complete_train_levels_xmas":
							return "Training complete";
					}
					break;
			}
			return "null";
		}

		/// <summary>
		/// Text shown before earning. In IOS, shoot_300 and hidden_switch share one hidden text,
		/// while the IOS_LITE table repeats its earned texts.
		/// </summary>
		public virtual string GetNoAchievementDescription(string ach)
		{
			switch (gamePlayType)
			{
				case GamePlayType.IOS:
					switch (ach)
					{
						case "shoot_300":
							return "<<< hidden <<<";
						case "hidden_switch":
							return "<<< hidden <<<";
						case "unlock_zone_2":
							return "Unlock Grade 2";
						case "unlock_zone_3":
							return "Unlock Grade 3";
						case "unlock_zone_4":
							return "Unlock Grade 4";
						case "complete_zone_1":
							return "complete Grade 1";
						case "complete_zone_2":
							return "complete Grade 2";
						case "complete_zone_3":
							return "complete Grade 3";
						case "complete_zone_4":
							return "complete Grade 4";
						case "complete_zone_1_full":
							return "Grade 1 perfect >>>";
						case "complete_zone_2_full":
							return "Grade 2 perfect >>>";
						case "complete_zone_3_full":
							return "Grade 3 Perfect >>>";
						case "complete_zone_4_full":
							return "Grade 4 Perfect >>>";
						case "complete_level_three_stars":
							return "Complete any level with >>>";
						case "complete_train_levels":
							return "get 6> to complete training";
					}
					break;
				case GamePlayType.IOS_LITE:
					switch (ach)
					{
						case "shoot_10000_xmas":
							return "> WTF > 10000";
						case "shoot_2000_xmas":
							return "crazy 2000 balls";
						case "shoot_300_xmas":
							return "shot 300 balls";
						case "hidden_switch":
							return "Found a hidden switch";
						case "unlock_zone_2":
							return "Zone 2 unlocked";
						case "unlock_zone_3":
							return "Zone 3 unlocked";
						case "complete_zone_1_xmas":
							return "Lite complete";
						case "complete_zone_2":
							return "Zone 2 completed";
						case "complete_zone_3":
							return "Zone 3 completed";
						case "complete_zone_1_full_xmas":
							return "Perfect All Levels";
						case "complete_zone_2_full":
							return "zone 2 completed >>>";
						case "complete_zone_3_full":
							return "zone 3 completed >>>";
						case "complete_level_three_stars_xmas":
							return "Level completed with >>>";
						case "complete_train_levels_xmas":
							return "Training complete";
					}
					break;
			}
			return "null";
		}

		public virtual void Main()
		{
		}
	}
