using System;
using System.Text;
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
			myText.DrawText(new StringBuilder().Append("total>").Append(totalstars).ToString());
		}

		public virtual void Main()
		{
		}
	}
