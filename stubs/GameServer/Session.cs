// Stand-in for the game server: one client connection on the main (Networker) link, in the client's own framing.
using System;
using System.Net.Sockets;
using Selrifen.NetWorker;

namespace LocalServer
{
    public class Session
    {
        public Socket Socket;
        public Account Account;
        public bool Quit, Away;
        public string Peer;

        public Session(Socket socket)
        {
            Socket = socket;
            Peer = socket.RemoteEndPoint.ToString();
        }

        // client -> server: BE int L (bytes that follow), BE int token (ignored), BE int msgId, BE int 0, body
        public bool Read(out int id, out ByteBuffer body)
        {
            id = 0;
            body = null;
            byte[] head = ReadExactly(4);
            if (head == null)
            {
                return false;
            }
            int len = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
            byte[] data = ReadExactly(len);
            if (data == null || len < 12)
            {
                return false;
            }
            id = data[4] << 24 | data[5] << 16 | data[6] << 8 | data[7];
            body = new ByteBuffer(len - 12);
            body.Put(data, 12, len - 12);
            body.Flip();
            return true;
        }

        byte[] ReadExactly(int n)
        {
            byte[] buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r;
                try { r = Socket.Receive(buf, got, n - got, SocketFlags.None); }
                catch (Exception) { return null; }
                if (r <= 0)
                {
                    return null;
                }
                got += r;
            }
            return buf;
        }

        // server -> client: BE int (flag 0 << 24 | N), BE int msgId, body; N counts msgId and body
        public void Send(Message msg)
        {
            ByteBuffer buf = new ByteBuffer(256);
            buf.PutInt(0);
            buf.PutInt(msg.GetId());
            msg.WriteBuff(buf);
            int len = buf.Position();
            buf.Flip();
            buf.PutInt(len - 4);
            GameServer.Log("-> " + msg.GetId() + " " + msg.GetType().Name + (Account != null ? " [" + Account.Login + "]" : ""));
            lock (this)
            {
                try { Socket.Send(buf.ToBytes(), 0, len, SocketFlags.None); }
                catch (Exception) { }
            }
        }

        public void Close()
        {
            try { Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            Socket.Close();
        }
    }
}
