/*
 * Response under message id 105105 that reports a round's deployments. It carries a random seed,
 * the round number, each player's Deploy list, and the card each player newly drew at the start of
 * the round. Fields go on the wire as seed, round, deploys1, deploys2, manaCard1, manaCard2, and
 * ReadBuff must read them in that exact order. ResDeployInfoHandler passes the decoded message to
 * 收到部署记录.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ResDeployInfoMessage:Message {
        /// <summary>
        /// Written with WriteLong rather than WriteId, unlike the id fields in the other messages.
        /// </summary>
        private long seed; //随机种子
        private int round; //回合信息
        private List<Deploy> deploys1 = new List<Deploy>(); //玩家1部署信息
        private List<Deploy> deploys2 = new List<Deploy>(); //玩家2部署信息
        private Card manaCard1; //本轮玩家1回合开始时新抽的牌
        private Card manaCard2; //本轮玩家2回合开始时新抽的牌
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteLong(buf, seed);
                WriteInt(buf, round);
                // Each deploy list is a short count followed by that many Deploy beans, and the
                // second list's count comes only after every bean of the first.
                WriteShort(buf, (short)deploys1.Count);
                for (int i = 0; i < deploys1.Count; i++) {
                       WriteBean(buf, deploys1[i]); 
                }
                WriteShort(buf, (short)deploys2.Count);
                for (int i = 0; i < deploys2.Count; i++) {
                       WriteBean(buf, deploys2[i]); 
                }
                // The two cards are single beans with no count, and both WriteBean calls always
                // follow the lists.
                WriteBean(buf, manaCard1);
                WriteBean(buf, manaCard2);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                seed = ReadLong(buf);
                round = ReadInt(buf);
                // Deploys are appended to the lists already held, so a new instance ends up with
                // only the decoded entries.
                int deploys1Len = ReadShort(buf);
                for (int i = 0; i < deploys1Len; i++) {
                       deploys1.Add((Deploy)ReadBean(buf,"Deploy")); 
                }
                int deploys2Len = ReadShort(buf);
                for (int i = 0; i < deploys2Len; i++) {
                       deploys2.Add((Deploy)ReadBean(buf,"Deploy")); 
                }
                // Each cast assumes ReadBean returns a Card for the name "Card".
                manaCard1 = (Card)ReadBean(buf,"Card");
                manaCard2 = (Card)ReadBean(buf,"Card");
                return true;
        }

        public long Seed  {
                
                get { return seed; }
                set { this.seed = value; }      
        }

        public int Round  {
                
                get { return round; }
                set { this.round = value; }      
        }

        public List<Deploy> Deploys1  {
                
                get { return deploys1; }
                set { this.deploys1 = value; }      
        }

        public List<Deploy> Deploys2  {
                
                get { return deploys2; }
                set { this.deploys2 = value; }      
        }

        public Card ManaCard1  {
                
                get { return manaCard1; }
                set { this.manaCard1 = value; }      
        }

        public Card ManaCard2  {
                
                get { return manaCard2; }
                set { this.manaCard2 = value; }      
        }

        public override int GetId() {
                return 105105;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("seed:" + seed + ",");
                sb.Append("round:" + round + ",");
                sb.Append("deploys1:{");
                for (int i = 0; i < deploys1.Count; i++) {
                        sb.Append(deploys1[i].ToString()).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("deploys2:{");
                for (int i = 0; i < deploys2.Count; i++) {
                        sb.Append(deploys2[i].ToString()).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                // Null cards are omitted from the text, so seed 42, round 1, empty lists and no
                // cards print "[seed:42,round:1,deploys1:{},deploys2:{}]".
                if (manaCard1 != null) {
                        sb.Append("manaCard1:" + manaCard1.ToString() + ",");
                }
                if (manaCard2 != null) {
                        sb.Append("manaCard2:" + manaCard2.ToString() + ",");
                }
                // Removes the comma left by deploys2 or by whichever card printed last.
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
