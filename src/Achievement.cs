/// <summary>
/// Saved part of one achievement (ACHIEVEMENTS.xml).
/// </summary>
[System.Serializable]
public class Achievement
{
	public AchievementID ID;
	public int times_completed;
	public int count_saved;
}

/// <summary>
/// Session part of one achievement, rebuilt by Achievement_Manager.InitAchievementList; name and
/// desc are strings keys.
/// </summary>
public class AchievementData
{
	public AchievementID ID;
	public bool complete;
	public string name;
	public string desc;
	public bool use_count_saved;
	public int count_unsaved;
	public int count_unlock;
	public int bonus;
}

/// <summary>
/// One completed achievement waiting for its pop-up.
/// </summary>
public class AchievementQueueItem
{
	public string name;
	public string desc;
	public string text;
	public int times_completed;
	public int bonus;
}
