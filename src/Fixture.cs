using System.Collections.Generic;

/// <summary>
/// One league match of the season, saved in FIXTURES.xml. Every fixture, loaded ones included,
/// starts with an empty scorers list (the serializer fills the existing list).
/// </summary>
[System.Serializable]
public class Fixture
{
	public int weekNum;
	public string teamHome;
	public string teamAway;
	public int goalsScoredHome;
	public int goalsScoredAway;
	public List<Scorers> scorers = new List<Scorers>();
}

/// <summary>
/// One goal of a fixture. ID_scorer 0 is an opponent or unknown scorer, ID_assister 0 is no
/// assist; time is the match minute.
/// </summary>
[System.Serializable]
public class Scorers
{
	public int ID_scorer;
	public int ID_assister;
	public int time;
}

/// <summary>
/// Home and away team slots of one generated match. A struct, because Fixtures.GenerateFixtures
/// sets the fields in place on fresh array elements.
/// </summary>
public struct FixtureMatch
{
	public int home;
	public int away;
}
