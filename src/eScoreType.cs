/// <summary>
/// Score kinds: a total, turns, gold and five per-character scores.
/// </summary>
public enum eScoreType
{
	None,
	Score_Total,
	Turn,
	Gold,
	Score_Character1,
	Score_Character2,
	Score_Character3,
	Score_Character4,
	Score_Character5,
}
