/*
 * Response under message id 105107 reporting card swaps: two int lists, changes1 and changes2, and
 * the boxerId of the fighter who changed. Each list is framed by a short count, and the id comes
 * last through WriteId; ReadBuff reads the same sequence. ResChangeCardInfoHandler passes the
 * decoded message to OnChangeCardInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ResChangeCardInfoMessage:Message {
        private List<int> changes1 = new List<int>(); //换牌信息
        private List<int> changes2 = new List<int>(); //对手换牌信息
        private long boxerId; //换牌人
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                // changes1 must be written before changes2, because both lists use the same
                // framing and only their order separates them on the read side.
                WriteShort(buf, (short)changes1.Count);
                for (int i = 0; i < changes1.Count; i++) {
                       WriteInt(buf, changes1[i]); 
                }
                WriteShort(buf, (short)changes2.Count);
                for (int i = 0; i < changes2.Count; i++) {
                       WriteInt(buf, changes2[i]); 
                }
                // boxerId follows both lists, so it can only be read after both counts and all
                // their items.
                WriteId(buf, boxerId);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                // The loops append to the lists already held; a new instance ends up with exactly
                // the decoded entries, and a count of 0 leaves that list empty.
                int changes1Len = ReadShort(buf);
                for (int i = 0; i < changes1Len; i++) {
                       changes1.Add(ReadInt(buf)); 
                }
                int changes2Len = ReadShort(buf);
                for (int i = 0; i < changes2Len; i++) {
                       changes2.Add(ReadInt(buf)); 
                }
                boxerId = ReadId(buf);
                return true;
        }

        public List<int> Changes1  {
                
                get { return changes1; }
                set { this.changes1 = value; }      
        }

        public List<int> Changes2  {
                
                get { return changes2; }
                set { this.changes2 = value; }      
        }

        public long BoxerId  {
                
                get { return boxerId; }
                set { this.boxerId = value; }      
        }

        public override int GetId() {
                return 105107;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("changes1:{");
                for (int i = 0; i < changes1.Count; i++) {
                        sb.Append(changes1[i]).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("changes2:{");
                for (int i = 0; i < changes2.Count; i++) {
                        sb.Append(changes2[i]).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("boxerId:" + boxerId + ",");
                // Strips the comma after boxerId, so lists [1,2] and [] with boxerId 9 give
                // "[changes1:{1,2},changes2:{},boxerId:9]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
