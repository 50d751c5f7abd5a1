namespace Selrifen.NetWorker
{
	/// <summary>
	/// 服务器到客户端的消息号与消息类、处理类的对应表
	/// </summary>
	public class MessagePool : NetMessagePool
	{
		public MessagePool()
		{
			Register(100101, "ResHeartMessage", "ResHeartHandler");
			Register(100102, "ResErrorMessage", "ResErrorHandler");
			Register(100103, "ResCrossDayMessage", "ResCrossDayHandler");
			Register(101101, "ResLoginUserSuccessMessage", "ResLoginUserSuccessHandler");
			Register(101102, "ResQuitPlayerMessage", "ResQuitPlayerHandler");
			Register(101103, "ResChangeServerMessage", "ResChangeServerHandler");
			Register(101104, "ResSubstituteMessage", "ResSubstituteHandler");
			Register(102101, "ResPlayerBaseInfoMessage", "ResPlayerBaseInfoHandler");
			Register(102102, "ResPlayerNewbieInfoMessage", "ResPlayerNewbieInfoHandler");
			Register(102103, "ResPlayerHonorMessage", "ResPlayerHonorHandler");
			Register(103101, "ResCreateCardGroupMessage", "ResCreateCardGroupHandler");
			Register(103102, "ResDeleteCardGroupMessage", "ResDeleteCardGroupHandler");
			Register(103103, "ResSetCardGroupMessage", "ResSetCardGroupHandler");
			Register(103104, "ResSetCardGroupNameResultMessage", "ResSetCardGroupNameResultHandler");
			Register(103105, "ResCopyCardGroupInfoMessage", "ResCopyCardGroupInfoHandler");
			Register(103106, "ResCardsMessage", "ResCardsHandler");
			Register(105101, "ResEnterFightMessage", "ResEnterFightHandler");
			Register(105102, "ResBoxerInfoMessage", "ResBoxerInfoHandler");
			Register(105103, "ResRoundInfoMessage", "ResRoundInfoHandler");
			Register(105104, "ResFightResultMessage", "ResFightResultHandler");
			Register(105105, "ResDeployInfoMessage", "ResDeployInfoHandler");
			Register(105106, "ResStartDeployMessage", "ResStartDeployHandler");
			Register(105107, "ResChangeCardInfoMessage", "ResChangeCardInfoHandler");
			Register(105108, "ResFightStepMessage", "ResFightStepHandler");
			Register(105109, "ResReconnectFightMessage", "ResReconnectFightHandler");
			Register(105110, "ResStartRoundMessage", "ResStartRoundHandler");
			Register(105111, "ResStartChangeMessage", "ResStartChangeHandler");
			Register(105112, "ResDeployedMessage", "ResDeployedHandler");
			Register(107101, "ResTaskInfoMessage", "ResTaskInfoHandler");
			Register(107102, "ResTaskChangeMessage", "ResTaskChangeHandler");
			Register(107103, "ResTaskRewardMessage", "ResTaskRewardHandler");
			Register(107104, "ResDeleteTaskMessage", "ResDeleteTaskHandler");
			Register(107105, "ResLivenessMessage", "ResLivenessHandler");
			Register(107106, "ResLivenessRewardMessage", "ResLivenessRewardHandler");
			Register(108101, "ResHeadInfoMessage", "ResHeadInfoHandler");
			Register(108102, "ResAddHeadMessage", "ResAddHeadHandler");
			Register(108103, "ResDelHeadMessage", "ResDelHeadHandler");
			Register(108104, "ResSetHeadResultMessage", "ResSetHeadResultHandler");
			Register(109101, "ResSigninInfoMessage", "ResSigninInfoHandler");
			Register(109102, "ResSigninRewardMessage", "ResSigninRewardHandler");
			Register(110101, "ResMailsMessage", "ResMailsHandler");
			Register(110102, "ResGetMailItemsMessage", "ResGetMailItemsHandler");
			Register(112101, "ResBuyCardPackageMessage", "ResBuyCardPackageHandler");
			Register(112102, "ResCardPackageInfoMessage", "ResCardPackageInfoHandler");
			Register(112103, "ResCardPointRewardMessage", "ResCardPointRewardHandler");
			Register(113101, "ResGoodsMessage", "ResGoodsHandler");
			Register(113102, "ResShopRefreshTimesMessage", "ResShopRefreshTimesHandler");
			Register(113103, "ResShopRefreshResultMessage", "ResShopRefreshResultHandler");
			Register(113104, "ResBuyGoodsResultMessage", "ResBuyGoodsResultHandler");
			Register(114101, "ResGiftsMessage", "ResGiftsHandler");
			Register(114102, "ResGiftMessage", "ResGiftHandler");
			Register(114103, "ResGiftRewardMessage", "ResGiftRewardHandler");
			Register(115101, "ResVitalityChangeMessage", "ResVitalityChangeHandler");
			Register(115102, "ResVitalityBalloonMessage", "ResVitalityBalloonHandler");
			Register(115103, "ResVitalityMessage", "ResVitalityHandler");
			Register(115104, "ResBuyVitalityMessage", "ResBuyVitalityHandler");
			Register(118101, "ResChallengeBattleMessage", "ResChallengeBattleHandler");
			Register(118102, "ResChallengeBattleResultMessage", "ResChallengeBattleResultHandler");
			Register(118103, "ResBattlesMessage", "ResBattlesHandler");
			Register(119101, "ResFightRecordMessage", "ResFightRecordHandler");
			Register(119102, "ResFightRecordListMessage", "ResFightRecordListHandler");
			Register(120101, "ResEnterPvpTimeMessage", "ResEnterPvpTimeHandler");
			Register(120102, "ResEnterPvpMessage", "ResEnterPvpHandler");
			Register(120103, "ResMatchPvpMessage", "ResMatchPvpHandler");
			Register(120104, "ResCancelMatchPvpMessage", "ResCancelMatchPvpHandler");
			Register(120105, "ResMatchMessage", "ResMatchHandler");
			Register(120106, "ResMatchFailedMessage", "ResMatchFailedHandler");
			Register(121101, "ResJifenScoreMessage", "ResJifenScoreHandler");
			Register(121102, "ResJifenRewardMessage", "ResJifenRewardHandler");
			Register(121103, "ResJifenScoreResetMessage", "ResJifenScoreResetHandler");
			Register(121104, "ResJifenScoreRewardInfoMessage", "ResJifenScoreRewardInfoHandler");
			Register(121105, "ResJifenScoreRewardMessage", "ResJifenScoreRewardHandler");
			Register(122101, "ResLampMessage", "ResLampHandler");
			Register(123101, "ResRanksMessage", "ResRanksHandler");
			Register(124101, "ResRecordsMessage", "ResRecordsHandler");
			Register(125101, "ResYuleWinTimesMessage", "ResYuleWinTimesHandler");
			Register(125102, "ResYuleRewardMessage", "ResYuleRewardHandler");
			Register(125103, "ResYuleLevelRewardMessage", "ResYuleLevelRewardHandler");
			Register(126101, "ResJinkuWinTimesMessage", "ResJinkuWinTimesHandler");
			Register(126102, "ResJinkuRewardMessage", "ResJinkuRewardHandler");
			Register(126103, "ResJinkuCompleteVictoryRewardMessage", "ResJinkuCompleteVictoryRewardHandler");
			Register(127101, "ResZhousaiWinTimesMessage", "ResZhousaiWinTimesHandler");
			Register(127102, "ResZhousaiRewardMessage", "ResZhousaiRewardHandler");
			Register(128101, "ResMoheWinTimesMessage", "ResMoheWinTimesHandler");
			Register(128102, "ResMoheRewardMessage", "ResMoheRewardHandler");
			Register(128103, "ResMoheCompleteVictoryRewardMessage", "ResMoheCompleteVictoryRewardHandler");
			Register(128104, "ResOpenMoheFailMessage", "ResOpenMoheFailHandler");
			Register(128105, "ResDrawMoheFailMessage", "ResDrawMoheFailHandler");
			Register(128106, "ResSaveMoheFailMessage", "ResSaveMoheFailHandler");
			Register(129101, "ResChallengeXinghaiBarrierMessage", "ResChallengeXinghaiBarrierHandler");
			Register(129102, "ResChallengeXinghaiBarrierResultMessage", "ResChallengeXinghaiBarrierResultHandler");
			Register(129103, "ResXinghaiBarriersMessage", "ResXinghaiBarriersHandler");
			Register(130101, "ResFriendsMessage", "ResFriendsHandler");
			Register(130102, "ResAddFriendMessage", "ResAddFriendHandler");
			Register(130103, "ResDelFriendMessage", "ResDelFriendHandler");
			Register(130104, "ResFriendInfoMessage", "ResFriendInfoHandler");
			Register(131101, "ResChatMessage", "ResChatHandler");
			Register(131102, "ResChatsMessage", "ResChatsHandler");
			Register(131103, "ResChallengeMessage", "ResChallengeHandler");
			Register(131104, "ResChallengeResultMessage", "ResChallengeResultHandler");
			Register(131105, "ResChallengeErrorMessage", "ResChallengeErrorHandler");
			Register(131106, "ResRespondsChallengeErrorMessage", "ResRespondsChallengeErrorHandler");
			Register(131107, "ResChallengeOverdueMessage", "ResChallengeOverdueHandler");
			Register(131108, "ResChallengeFightResultMessage", "ResChallengeFightResultHandler");
			Register(131109, "ResCancelChallengeMessage", "ResCancelChallengeHandler");
			Register(131110, "ResRefuseChallengeMessage", "ResRefuseChallengeHandler");
			Register(303101, "ResRechargeMessage", "ResRechargeHandler");
			Register(303102, "ResRechargesMessage", "ResRechargesHandler");
		}
	}
}
