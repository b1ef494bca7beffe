/*
 * Writes the assigned ScoreData's total star count into a TextDisplay once at Start, prefixed by
 * "total>".
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
	public class DisplayTotalStars : MonoBehaviour
	{
		public TextDisplay myText;

		public ScoreData scoreData;

		public DisplayTotalStars()
		{
		}

		public virtual void Start()
		{
			int totalstars = scoreData.getTotalStars();
			myText.DrawText("total>" + totalstars);
		}

		public virtual void Main()
		{
		}
	}
