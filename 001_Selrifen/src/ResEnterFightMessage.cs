/*
 * Response under message id 105101 announcing a fight: the fight id via WriteId, then fightType
 * and changeCard as ints, read back in the same order. ResEnterFightHandler casts fightType to
 * FightType and treats a changeCard of 0 as meaning a card-change stage exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ResEnterFightMessage:Message {
        private long fightId; //比赛ID
        private int fightType; //战斗类型
        /// <summary>
        /// ResEnterFightHandler tests only for 0, so every other value, not just 1, means no change
        /// stage.
        /// </summary>
        private int changeCard; //0：换牌环节，1：不换牌环节
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteId(buf, fightId);
                WriteInt(buf, fightType);
                WriteInt(buf, changeCard);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                fightId = ReadId(buf);
                fightType = ReadInt(buf);
                changeCard = ReadInt(buf);
                return true;
        }

        public long FightId  {
                
                get { return fightId; }
                set { this.fightId = value; }      
        }

        public int FightType  {
                
                get { return fightType; }
                set { this.fightType = value; }      
        }

        public int ChangeCard  {
                
                get { return changeCard; }
                set { this.changeCard = value; }      
        }

        public override int GetId() {
                return 105101;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("fightId:" + fightId + ",");
                sb.Append("fightType:" + fightType + ",");
                sb.Append("changeCard:" + changeCard + ",");
                // Drops the comma after changeCard, giving for example
                // "[fightId:12,fightType:2,changeCard:0]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
