/*
 * Declares score board calls for level end, shot counts, score and total text, all with empty
 * virtual bodies, so calls on this component do nothing unless a subclass overrides them.
 */
using System;
using UnityEngine;

[Serializable]
	public class GameScoreBoard : MonoBehaviour
	{
		public GameScoreBoard()
		{
		}

		public virtual void Start()
		{
		}

		public virtual void setScoreString(string str)
		{
		}

		public virtual void endLevelSuccess()
		{
		}

		public virtual void endLevelFailure()
		{
		}

		public virtual void show()
		{
		}

		public virtual void hide()
		{
		}

		public virtual void setShotsTaken(int shots, int best, bool success)
		{
		}

		public virtual void setTotalDisplay(string str)
		{
		}

		public virtual void Main()
		{
		}
	}
