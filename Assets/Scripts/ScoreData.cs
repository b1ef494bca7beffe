using UnityEngine;

[System.Serializable]
public class ScoreData : MonoBehaviour
{
	private int bonusLevelLimit = 20;

	public virtual void  Awake ()
	{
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

	public virtual int getLockLimit (int zone)
	{
		int num = 0;
		int num2 = zone;
		if (num2 == 1)
		{
			num = 0;
		}
		else
		{
			if (num2 == 2)
			{
				num = 50;
			}
			else
			{
				if (num2 == 3)
				{
					num = 105;
				}
				else
				{
					if (num2 == 4)
					{
						num = 120;
					}
				}
			}
		}
		return num;
	}

	public virtual int getTotalStars ()
	{
		int num = 0;
		int i = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		Component[]	components = componentsInChildren;
		for (int index = 0; index < components.Length; index = unchecked(index + 1))
		{
			LevelNames levelNames = components[index] as LevelNames;
			if (i < 6)
			{
				string[] array = levelNames.levelNames;
				int num2 = 0;
				for (int num3 = 1; num3 <= 20; num3 = unchecked(num3 + 1))
				{
					int num4 = num3;
					string text = "World" + i + "_level" + num4;
					int num5 = PlayerPrefs.GetInt (text + "_stars", 0);
					num = unchecked(num + num5);
				}
				i = unchecked(i + 1);
			}
		}
		Debug.Log ("total stars :" + num);
		return num;
	}

	public virtual int getZoneCompletionStatus (int zone)
	{
		bool flag = true;
		float num = 0;
		float num2 = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		Component[]	components = componentsInChildren;
		for (int index = 0; index < components.Length; index = unchecked(index + 1))
		{
			LevelNames levelNames = components[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				string[] array = levelNames.levelNames;
				for (int num3 = 1; num3 <= bonusLevelLimit; num3 = unchecked(num3 + 1))
				{
					int num4 = num3;
					string text = "World" + zone + "_level" + num4;
					int num5 = PlayerPrefs.GetInt (text + "_stars", 0);
					if (num5 > 0)
					{
						num++;
					}
					num2 += 1;
				}
			}
		}
		return checked((int)(100 * (num / num2)));
	}

	public virtual int getZoneCompletionStatusStars (int zone)
	{
		bool flag = true;
		float num = 0;
		float num2 = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		Component[]	components = componentsInChildren;
		for (int index = 0; index < components.Length; index = unchecked(index + 1))
		{
			LevelNames levelNames = components[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				string[] array = levelNames.levelNames;
				for (int num3 = 1; num3 <= bonusLevelLimit; num3 = unchecked(num3 + 1))
				{
					int num4 = num3;
					string text = "World" + zone + "_level" + num4;
					int num5 = PlayerPrefs.GetInt (text + "_stars", 0);
					if (num5 >= 3)
					{
						num++;
					}
					num2 += 1;
				}
			}
		}
		return checked((int)(100 * (num / num2)));
	}

	public virtual int getZoneStars (int zone)
	{
		int num = 0;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		Component[]	components = componentsInChildren;
		for (int index = 0; index < components.Length; index = unchecked(index + 1))
		{
			LevelNames levelNames = components[index] as LevelNames;
			if (levelNames.gameObject.name == string.Empty + zone)
			{
				string[] array = levelNames.levelNames;
				for (int num2 = 1; num2 <= bonusLevelLimit; num2 = unchecked(num2 + 1))
				{
					int num3 = num2;
					string text = "World" + zone + "_level" + num3;
					int num4 = PlayerPrefs.GetInt (text + "_stars", 0);
					num = unchecked(num + num4);
				}
			}
		}
		return num;
	}

	public virtual int wipeAllStars ()
	{
		int num = 0;
		int i = 1;
		Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
		Component[]	components = componentsInChildren;
		for (int index = 0; index < components.Length; index = unchecked(index + 1))
		{
			LevelNames levelNames = components[index] as LevelNames;
			string[] array = levelNames.levelNames;
			int num2 = 0;
			for (int num3 = 1; num3 <= 20; num3 = unchecked(num3 + 1))
			{
				int num4 = num3;
				string text = "World" + i + "_level" + num4;
				PlayerPrefs.SetInt (text + "_stars", 0);
				if (num4 != 1)
				{
					PlayerPrefs.SetInt (text + "_locked", 1);
				}
			}
			i = unchecked(i + 1);
		}
		return num;
	}

	public virtual string getCurrentLevelDefinition ()
	{
		GameObject gameObject = GameObject.Find ("_LevelNames");
		string text = Application.loadedLevelName;
		string text2 = null;
		bool flag = false;
		string text3 = "World1_level";
		int num = 1;
		string text4 = "navigation_MAC";
		if (gameObject != null)
		{
			Component[] componentsInChildren = gameObject.GetComponentsInChildren (typeof(LevelNames));
			Component[] components = componentsInChildren;
			for (int index = 0; index < components.Length; index = unchecked(index + 1))
			{
				LevelNames levelNames = components[index] as LevelNames;
				string[] array = levelNames.levelNames;
				num = 1;
				text3 = "World" + levelNames.gameObject.name + "_level";
				int num3 = 0;
				for (int count = array.Length; num3 < count; num3 = unchecked(num3 + 1))
				{
					text2 = array[num3];
					if (text2 == text)
					{
						text4 = text3 + num;
					}
					num = unchecked(num + 1);
				}
			}
		}
		return text4;
	}

	public virtual void  Main ()
	{
	}
}
