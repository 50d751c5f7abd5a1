/*
 * Request that sends the cards chosen for swapping as a list of ints, under message id 105204. On
 * the wire the list is a short count followed by one int per entry, and GetQueue returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ReqChangeCardMessage:Message {
        private List<int> changes = new List<int>(); //换牌信息
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteShort(buf, (short)changes.Count);
                for (int i = 0; i < changes.Count; i++) {
                       WriteInt(buf, changes[i]); 
                }
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                int changesLen = ReadShort(buf);
                // Items are appended to the existing list, so a fresh message ends up holding
                // exactly the decoded entries.
                for (int i = 0; i < changesLen; i++) {
                       changes.Add(ReadInt(buf)); 
                }
                return true;
        }

        public List<int> Changes  {
                
                get { return changes; }
                set { this.changes = value; }      
        }

        public override int GetId() {
                return 105204;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("changes:{");
                for (int i = 0; i < changes.Count; i++) {
                        sb.Append(changes[i]).Append(",");
                }
                // With no changes the last char is '{' and stays; the second check below then
                // removes the comma after the brace, giving "[changes:{}]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
