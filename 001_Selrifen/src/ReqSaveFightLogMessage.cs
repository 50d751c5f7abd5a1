/*
 * Request under message id 105207 that sends a fight's replay log: the fight id, a declared log
 * length, and the log itself as signed bytes. The fields are written in the order id, length,
 * count, bytes, and ReadBuff reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ReqSaveFightLogMessage:Message {
        private long fightId; //战斗id
        /// <summary>
        /// Kept as its own long and written separately; nothing in this class derives it from
        /// logs.Count or checks it against that count.
        /// </summary>
        private long logSize; //回放日志长度
        private List<sbyte> logs = new List<sbyte>(); //回放日志
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteId(buf, fightId);
                WriteLong(buf, logSize);
                // The byte list is framed by a short count, so the number of entries travels as a
                // 16-bit value, separate from logSize.
                WriteShort(buf, (short)logs.Count);
                for (int i = 0; i < logs.Count; i++) {
                       WriteSbyte(buf, logs[i]); 
                }
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                fightId = ReadId(buf);
                logSize = ReadLong(buf);
                int logsLen = ReadShort(buf);
                for (int i = 0; i < logsLen; i++) {
                       logs.Add(ReadSbyte(buf)); 
                }
                return true;
        }

        public long FightId  {
                
                get { return fightId; }
                set { this.fightId = value; }      
        }

        public long LogSize  {
                
                get { return logSize; }
                set { this.logSize = value; }      
        }

        public List<sbyte> Logs  {
                
                get { return logs; }
                set { this.logs = value; }      
        }

        public override int GetId() {
                return 105207;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("fightId:" + fightId + ",");
                sb.Append("logSize:" + logSize + ",");
                sb.Append("logs:{");
                // Each signed byte prints as its decimal value, so -1 shows as "-1" in the list.
                for (int i = 0; i < logs.Count; i++) {
                        sb.Append(logs[i]).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                // Removes the comma after the closing brace, so the text ends "logs:{...}]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
