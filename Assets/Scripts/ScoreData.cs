/*
 * Reads and resets per-level star counts kept in PlayerPrefs under keys such as
 * World2_level4_stars, treating each LevelNames child as one world. Zone queries only count the
 * child whose object name is the zone number, up to bonusLevelLimit levels, while getTotalStars
 * and wipeAllStars number worlds by child order and walk 20 levels each. getCurrentLevelDefinition
 * maps the loaded scene to its level key.
 */
using UnityEngine;

[System.Serializable]
public class ScoreData : MonoBehaviour
{
	private int bonusLevelLimit = 20;

	public virtual void  Awake ()
	{
		// IOS_LITE counts 16 levels per zone in the zone queries; the other play types keep 20.
		GamePlayType gamePlayType = AchievementHandler.gamePlayType;
		if (gamePlayType == GamePlayType.IOS)
		{
			bonusLevelLimit = 20;
		}
		else
		{
			if (gamePlayType == GamePlayType.IOS_LITE)
			{
				bonusLevelLimit = 16;
			}
			else
			{
				if (gamePlayType == GamePlayType.APP)
				{
					bonusLevelLimit = 20;
				}
			}
		}
	}

	/// <summary>
	/// Unlock threshold per zone: 0, 50, 105 and 120 for zones 1 to 4; any other zone gets 0.
	/// </summary>
	public virtual int getLockLimit (int zone)
	{
		int limit = 0;
		if (zone == 1)
		{
			limit = 0;
		}
		else
		{
			if (zone == 2)
			{
				limit = 50;
			}
			else
			{
				if (zone == 3)
				{
					limit = 105;
				}
				else
				{
					if (zone == 4)
					{
						limit = 120;
					}
				}
			}
		}
		return limit;
	}

	public virtual int getTotalStars ()
	{
		int totalStars = 0;
		int i = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		for (int index = 0; index < componentsInChildren.Length; index++)
		{
			// Worlds are numbered by child order and capped at 5, so with 3 children worlds 1 to 3
			// are summed over 60 keys; children past the fifth add nothing.
			if (i < 6)
			{
				for (int level = 1; level <= 20; level++)
				{
					string key = "World" + i + "_level" + level;
					int stars = PlayerPrefs.GetInt (key + "_stars", 0);
					totalStars += stars;
				}
				i++;
			}
		}
		Debug.Log ("total stars :" + totalStars);
		return totalStars;
	}

	public virtual int getZoneCompletionStatus (int zone)
	{
		float countedLevels = 0;
		float levelCount = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		for (int index = 0; index < componentsInChildren.Length; index++)
		{
			LevelNames levelNames = componentsInChildren[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt (key + "_stars", 0);
					if (stars > 0)
					{
						countedLevels++;
					}
					levelCount += 1;
				}
			}
		}
		// Percentage of levels with at least one star, truncated: 7 of 16 gives 100 * 0.4375 = 43.
		return checked((int)(100 * (countedLevels / levelCount)));
	}

	public virtual int getZoneCompletionStatusStars (int zone)
	{
		float countedLevels = 0;
		float levelCount = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		for (int index = 0; index < componentsInChildren.Length; index++)
		{
			LevelNames levelNames = componentsInChildren[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt (key + "_stars", 0);
					// Same percentage as above, but only levels with three or more stars count.
					if (stars >= 3)
					{
						countedLevels++;
					}
					levelCount += 1;
				}
			}
		}
		return checked((int)(100 * (countedLevels / levelCount)));
	}

	public virtual int getZoneStars (int zone)
	{
		int zoneStars = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		for (int index = 0; index < componentsInChildren.Length; index++)
		{
			LevelNames levelNames = componentsInChildren[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				for (int level = 1; level <= bonusLevelLimit; level++)
				{
					string key = "World" + zone + "_level" + level;
					int stars = PlayerPrefs.GetInt (key + "_stars", 0);
					zoneStars += stars;
				}
			}
		}
		return zoneStars;
	}

	public virtual int wipeAllStars ()
	{
		int num = 0;
		int i = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		for (int index = 0; index < componentsInChildren.Length; index++)
		{
			for (int level = 1; level <= 20; level++)
			{
				string key = "World" + i + "_level" + level;
				PlayerPrefs.SetInt (key + "_stars", 0);
				// Level 1 keeps whatever _locked value it had; levels 2 to 20 are set locked.
				if (level != 1)
				{
					PlayerPrefs.SetInt (key + "_locked", 1);
				}
			}
			i++;
		}
		return num;
	}

	public virtual string getCurrentLevelDefinition ()
	{
		GameObject levelNamesRoot = GameObject.Find ("_LevelNames");
		string sceneName = Application.loadedLevelName;
		string levelName = null;
		string levelPrefix = "World1_level";
		int level = 1;
		string definition = "navigation_MAC";
		if (levelNamesRoot != null)
		{
			Component[] componentsInChildren = levelNamesRoot.GetComponentsInChildren (typeof(LevelNames));
			for (int index = 0; index < componentsInChildren.Length; index++)
			{
				LevelNames levelNames = componentsInChildren[index] as LevelNames;
				string[] sceneNames = levelNames.levelNames;
				// Levels are 1-based positions in each group's scene list, so a scene at index 3
				// of group "2" yields World2_level4, and a later match overwrites an earlier one.
				// With no match or no _LevelNames object, navigation_MAC is returned.
				level = 1;
				levelPrefix = "World" + levelNames.gameObject.name + "_level";
				int i = 0;
				for (int count = sceneNames.Length; i < count; i++)
				{
					levelName = sceneNames[i];
					if (levelName == sceneName)
					{
						definition = levelPrefix + level;
					}
					level++;
				}
			}
		}
		return definition;
	}

	public virtual void  Main ()
	{
	}
}
