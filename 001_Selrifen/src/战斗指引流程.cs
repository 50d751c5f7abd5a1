/// <summary>
/// Tutorial steps in declared order, None (zero) first, ending at BattleVictory.
/// </summary>
public enum 战斗指引流程
{
	None,
	BattleStart,
	InitDeck,
	UsaCards,
	EndDeck,
	EndDeckPhase,
	BattleVictory
}
