/*
 * Payload-free request with message id 105203, which ResFightStepHandler builds and sends when a
 * reconnect lands in 对垒动画阶段. Both buffer methods return true without touching the buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class ReqPlayFinishMessage:Message {

                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                return true;
        }

        public override int GetId() {
                return 105203;
        }

        public override String GetQueue() {
                return null;
        }

        public override String ToString() {
                StringBuilder sb = new StringBuilder("[");
                // Nothing but "[" precedes this check, so the result is always "[]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

}
