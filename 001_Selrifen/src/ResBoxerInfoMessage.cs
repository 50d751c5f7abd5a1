/*
 * Response under message id 105102 carrying both fighters' BoxerInfo beans plus one int named
 * liuXing. The wire order is boxer1, boxer2, then liuXing, and ReadBuff rebuilds both beans by
 * passing "BoxerInfo" to ReadBean. ResBoxerInfoHandler hands the decoded message to
 * InitPlayerInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ResBoxerInfoMessage:Message {
        private BoxerInfo boxer1; //拳手1
        private BoxerInfo boxer2; //拳手2
        private int liuXing; //所拥有流行卡编码
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                // The two beans are written back to back, so only their positions tell boxer1 from
                // boxer2 when they are read.
                WriteBean(buf, boxer1);
                WriteBean(buf, boxer2);
                WriteInt(buf, liuXing);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                boxer1 = (BoxerInfo)ReadBean(buf,"BoxerInfo");
                boxer2 = (BoxerInfo)ReadBean(buf,"BoxerInfo");
                liuXing = ReadInt(buf);
                return true;
        }

        public BoxerInfo Boxer1  {
                
                get { return boxer1; }
                set { this.boxer1 = value; }      
        }

        public BoxerInfo Boxer2  {
                
                get { return boxer2; }
                set { this.boxer2 = value; }      
        }

        public int LiuXing  {
                
                get { return liuXing; }
                set { this.liuXing = value; }      
        }

        public override int GetId() {
                return 105102;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                // A boxer left null is skipped in the text, so a message with only liuXing 3
                // prints "[liuXing:3]".
                if (boxer1 != null) {
                        sb.Append("boxer1:" + boxer1.ToString() + ",");
                }
                if (boxer2 != null) {
                        sb.Append("boxer2:" + boxer2.ToString() + ",");
                }
                sb.Append("liuXing:" + liuXing + ",");
                // Removes the comma after liuXing, which always prints last.
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
