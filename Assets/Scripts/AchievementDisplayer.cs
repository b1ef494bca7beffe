/*
 * Shows one achievement's state at scene start. If the shared AchievementHandler reports it
 * achieved, the earned title, the pass text and the tick appear; otherwise the other title, the
 * not-yet text and no tick appear.
 */
using System;
using UnityEngine;

[Serializable]
	public class AchievementDisplayer : MonoBehaviour
	{
		public TextDisplay title;

		public TextDisplay content;

		public Renderer tick;

		public GCACHIEVEMENTS achievement;

		public AchievementDisplayer()
		{
		}

		public virtual void Start()
		{
			if (AchievementHandler.DefaultHandler().isAchieved(achievement))
			{
				title.DrawText("> Complete >");
				content.DrawText(AchievementHandler.DefaultHandler().getPassDescription(achievement));
				tick.enabled = true;
			}
			else
			{
				title.DrawText(",            ?");
				content.DrawText(AchievementHandler.DefaultHandler().getNotPassDescription(achievement));
				tick.enabled = false;
			}
		}

		public virtual void Main()
		{
		}
	}
