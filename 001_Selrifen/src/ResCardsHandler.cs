using Selrifen.NetWorker;

/// <summary>
/// 玩家卡牌与套牌
/// </summary>
public class ResCardsHandler : Handler {

	public override void Action()
	{
		ResCardsMessage realmsg = (ResCardsMessage)message;
		Player.PlayerData.HaveCardList = realmsg.Cards;
		GameCenter.cardSystem.NewCardList = realmsg.NewCards;
		Player.PlayerData.DeckList.Clear();
		for (int i = 0; i < realmsg.Groups.Count; i++)
		{
			var cardGroup = new 套牌();
			cardGroup.GroupId = realmsg.Groups[i].GroupId;
			cardGroup.名称 = realmsg.Groups[i].Name;
			cardGroup.Deck = realmsg.Groups[i].Cards;
			DeckTools.重算套牌(cardGroup);
			Player.PlayerData.DeckList.Add(cardGroup);
		}
		Player.刷新玩家卡牌();
	}
}
