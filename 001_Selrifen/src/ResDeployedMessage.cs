/*
 * Response under message id 105112 carrying an int error code followed by a list of Deploy beans.
 * The error is written first, then a short count and each Deploy. ReadBuff reads them in that
 * order and appends the beans to its list. ResDeployedHandler passes the decoded message on to
 * OnResDeploye.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ResDeployedMessage:Message {
        /// <summary>
        /// A plain int; the shown code attaches no meaning to its values, and it is sent even when
        /// the deploy list is empty.
        /// </summary>
        private int error; //错误码
        private List<Deploy> deploys = new List<Deploy>(); //部署信息
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                WriteInt(buf, error);
                WriteShort(buf, (short)deploys.Count);
                for (int i = 0; i < deploys.Count; i++) {
                       WriteBean(buf, deploys[i]); 
                }
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                error = ReadInt(buf);
                int deploysLen = ReadShort(buf);
                for (int i = 0; i < deploysLen; i++) {
                       deploys.Add((Deploy)ReadBean(buf,"Deploy")); 
                }
                return true;
        }

        public int Error  {
                
                get { return error; }
                set { this.error = value; }      
        }

        public List<Deploy> Deploys  {
                
                get { return deploys; }
                set { this.deploys = value; }      
        }

        public override int GetId() {
                return 105112;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("error:" + error + ",");
                sb.Append("deploys:{");
                for (int i = 0; i < deploys.Count; i++) {
                        sb.Append(deploys[i].ToString()).Append(",");
                }
                // Trims the comma after the last Deploy, so error 0 with no deploys prints
                // "[error:0,deploys:{}]".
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
