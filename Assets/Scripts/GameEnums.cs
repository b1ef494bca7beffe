	/// <summary>
	/// Declares enums shared across the game's scripts and marked serializable so their values can
	/// be stored as fields. Most members have explicit numbers, so reordering those names keeps
	/// stored values; GCACHIEVEMENTS numbers run implicitly from 0, so inserting or reordering
	/// there shifts every later value.
	/// </summary>
	[System.Serializable]
	public enum GCACHIEVEMENTS {
		SHOOT_300,
		HIDDEN_SWITCH,
		UNLOCK_ZONE_2,
		UNLOCK_ZONE_3,
		UNLOCK_ZONE_4,
		COMPLETE_ZONE_1,
		COMPLETE_ZONE_2,
		COMPLETE_ZONE_3,
		COMPLETE_ZONE_4,
		COMPLETE_ZONE_1_FULL,
		COMPLETE_ZONE_2_FULL,
		COMPLETE_ZONE_3_FULL,
		COMPLETE_ZONE_4_FULL,
		COMPLETE_IN_THREE,
		TRAINING
	}

	[System.Serializable]
	public enum GamePlayType {
		IOS = 0,
		IOS_LITE = 1,
		APP = 2
	}

	[System.Serializable]
	public enum ProxyTouchPhase {
		Stationary = 0,
		Canceled = 1,
		Moved = 2,
		Ended = 3,
		Began = 4,
		/// <summary>
		/// Null is an ordinary member numbered 5, not a C# null reference.
		/// </summary>
		Null = 5
	}

	[System.Serializable]
	public enum SceneType {
		INTRO = 0,
		NAVIGATION = 1,
		SELECT = 2,
		LEVEL = 3,
		COMPLETION = 4
	}

	[System.Serializable]
	public enum SpinStyle {
		ROTATE_X = 0,
		ROTATE_XY = 1,
		SLIDE_X = 2,
		NONE = 3,
		INTRO = 4
	}

	[System.Serializable]
	public enum TextChunkAlign {
		CENTER = 0,
		LEFT = 1,
		RIGHT = 2
	}

	[System.Serializable]
	public enum UIOrientation {
		TOPLEFT = 0,
		TOPRIGHT = 1,
		BOTTOMLEFT = 2,
		BOTTOMRIGHT = 3,
		KILLICON = 4
	}
