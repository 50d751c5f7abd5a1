using UnityEngine;
using Spine.Unity;
using DG.Tweening;

/*! @brief 卡牌管理*/
public class CardManager
{
}
