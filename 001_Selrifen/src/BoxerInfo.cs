/*
 * Holds one fighter's battle setup and copies it to and from a network ByteBuffer through the Bean
 * write and read helpers. WriteBuff and ReadBuff handle the eight fields in one fixed order: the
 * id, then the nested ShowInfo bean, then six ints. The two methods must change together, or the
 * bytes will be read into the wrong fields. ToString builds a bracketed debug line, and the
 * properties expose each field directly with no checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class BoxerInfo: Bean{
        /// <summary>
        /// Sent through WriteId and read back with ReadId, not with the plain long helpers.
        /// </summary>
        private long boxerId; //玩家ID
        private ShowInfo showInfo; //玩家展示数据
        private int random; //随机发牌的随机数
        private int rank; //所持有段位
        private int race1; //种族1
        private int race2; //种族2
        private int cardNum; //卡片数量
        /// <summary>
        /// Carried as an int on the wire, not a bool; the shown code gives no meaning to particular
        /// values.
        /// </summary>
        private int ai; //是否AI
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteId(buf, boxerId);
                // The nested bean sits between the id and the ints, and ReadBuff reads it back at
                // the same position by passing the type name "ShowInfo".
                WriteBean(buf, showInfo);
                WriteInt(buf, random);
                WriteInt(buf, rank);
                WriteInt(buf, race1);
                WriteInt(buf, race2);
                WriteInt(buf, cardNum);
                WriteInt(buf, ai);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                boxerId = ReadId(buf);
                // The cast expects ReadBean to return a ShowInfo for that name.
                showInfo = (ShowInfo)ReadBean(buf,"ShowInfo");
                random = ReadInt(buf);
                rank = ReadInt(buf);
                race1 = ReadInt(buf);
                race2 = ReadInt(buf);
                cardNum = ReadInt(buf);
                ai = ReadInt(buf);
                return true;
        }

        public override string ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("boxerId:" + boxerId + ",");
                // A null showInfo is left out of the text entirely rather than printed as empty.
                if (showInfo != null) {
                        sb.Append("showInfo:" + showInfo.ToString() + ",");
                }
                sb.Append("random:" + random + ",");
                sb.Append("rank:" + rank + ",");
                sb.Append("race1:" + race1 + ",");
                sb.Append("race2:" + race2 + ",");
                sb.Append("cardNum:" + cardNum + ",");
                sb.Append("ai:" + ai + ",");
                // Every field appends a trailing comma, so this drops the last one: boxerId 7 with
                // all ints 0 and no showInfo gives
                // "[boxerId:7,random:0,rank:0,race1:0,race2:0,cardNum:0,ai:0]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

        public long BoxerId  {
                
                get { return boxerId; }
                set { this.boxerId = value; }      
        }

        public ShowInfo ShowInfo  {
                
                get { return showInfo; }
                set { this.showInfo = value; }      
        }

        public int Random  {
                
                get { return random; }
                set { this.random = value; }      
        }

        public int Rank  {
                
                get { return rank; }
                set { this.rank = value; }      
        }

        public int Race1  {
                
                get { return race1; }
                set { this.race1 = value; }      
        }

        public int Race2  {
                
                get { return race2; }
                set { this.race2 = value; }      
        }

        public int CardNum  {
                
                get { return cardNum; }
                set { this.cardNum = value; }      
        }

        public int Ai  {
                
                get { return ai; }
                set { this.ai = value; }      
        }

}
