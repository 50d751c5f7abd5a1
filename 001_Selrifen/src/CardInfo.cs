/*
 * Pairs a dCard template with per-instance counts and 攻击/生命 values. Every getter except GetCardNum
 * reads dCardInfo, as does isMagic, so dCardInfo must be set before they are called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class CardInfo
{
	public int CardNum { get; set; }

	public int HasNum { get; set; }

	public dCard dCardInfo;

	public int 攻击 { get; set; }

	public int 生命 { get; set; }

	public 种族枚举 GetCardRace()
	{
		return dCardInfo.种族;
	}

	public int GetCardCost()
	{
		return dCardInfo.Cost;
	}

	public int GetCardNum()
	{
		return CardNum;
	}

	public 卡牌稀有度 GetCardRarity()
	{
		return dCardInfo.稀有度;
	}

	public int GetCardID()
	{
		return dCardInfo.ID;
	}

	public bool isMagic()
	{
		return dCardInfo.类型 == 卡牌类型.辅助;
	}
}
