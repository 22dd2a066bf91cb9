/// <summary>
/// A squad member and the screen row showing it, one per row of the squad screen.
/// </summary>
public class PlayerSelectRow
{
	public Member player;
	public Row_Squad_Script row;
}

/// <summary>
/// A squad member and its row on the ratings screen.
/// </summary>
public class PlayerSelectRatingsRow
{
	public Member player;
	public Row_Squad_Ratings_Script row;
}

/// <summary>
/// A transfer-list member and its row on the transfers screen.
/// </summary>
public class PlayerSelectTransfersRow
{
	public Member player;
	public Row_Transfers_Script row;
}
