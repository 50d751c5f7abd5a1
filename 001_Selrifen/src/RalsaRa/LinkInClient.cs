/*
 * Turns a TCP socket into a channel of typed, protobuf-encoded messages. Each frame has a 4-byte
 * length, a 2-byte message type and the payload. Outgoing frames are built by 获取消息体 and queued by
 * SendMsg; only one SendAsync is in flight at a time, and sendover finishes partial sends before
 * taking the next frame. StartReceive starts a loop in recOver that rebuilds frames across reads
 * and passes each one to 收到完整消息. That method either dispatches the frame (RPC replies, RPC calls,
 * or registered handlers, each run on the thread pool) or queues it for polling through RecMsg.
 * Rpc sends a numbered call and returns an RPC_Ret, which the matching reply fills in; setting
 * Closing in 断开 stops further sends, receives and events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;

namespace RalsaRa
{

    /// <summary>
    /// 输入连接，一个从服务器监听收到消息建立的连接
    /// </summary>
    public class LinkInClient
    {
        /// <summary>
        /// Set in the constructors from the low-order bytes of the remote address, or from the
        /// socket's hash code when the endpoint is not an IPEndPoint.
        /// </summary>
        public long IPID;

        public string EP;  //用于底层消息调试

        /// <summary>
        /// Incremented by 触发消息事件 in asynchronous mode for each message whose type has no handler,
        /// or only a null one.
        /// </summary>
        public int 异常消息数 = 0;

        /// <summary>
        /// Upper bound on the received length field; recOver drops the connection when a frame
        /// declares more than this.
        /// </summary>
        private const int 消息内容长度上限 = 2000000;

        /// <summary>
        /// Size of each receive buffer; one frame may span several reads, and one read may hold
        /// several frames.
        /// </summary>
        private static readonly int recbufLenth = 65536;   //收发缓冲定义

        private static readonly int 消息长度字节数 = 4; //消息长度为用来表示消息长度的字节数量
        private static readonly int 消息类型长度 = 2; //消息类型固定长度
        /// <summary>
        /// Header is 6 bytes. A 10-byte payload gives a 16-byte frame whose length field holds 12,
        /// because the field counts the type and payload but not itself.
        /// </summary>
        private static readonly int 消息头长度 = 消息长度字节数 + 消息类型长度;

        /// <summary>
        /// Collects the 4 length bytes of the frame being received, which may arrive split across
        /// reads, until recOver can decode them.
        /// </summary>
        byte[] 消息长度缓冲 = new byte[消息长度字节数];  //收消息时存放消息长度的部分

        /// <summary>
        /// 基础Socket
        /// </summary>
        System.Net.Sockets.Socket baseSocket;

        /// <summary>
        /// The head of the queue is the frame currently being sent, and it stays there until fully
        /// written, so a non-empty queue means a send is in progress.
        /// </summary>
        Queue<byte[]> SendQue = new Queue<byte[]>();   //发送消息队列
        /// <summary>
        /// Reused for every outgoing frame; it is only touched from SendMsg under lock(this).
        /// </summary>
        MemoryStream ms = new MemoryStream();    //发送消息暂存流

        /// <summary>
        /// Filled only when 异步触发消息事件 is false, and drained by RecMsg().
        /// </summary>
        Queue<RecMsg> RecMsgList = new Queue<RecMsg>();    //收Msg队列
        /// <summary>
        /// Maps a message type to its handler; used only in asynchronous mode.
        /// </summary>
        Dictionary<ushort, InMsg> eventDic = new Dictionary<ushort, InMsg>();  //消息处理事件

        bool 异步触发消息事件;    //如果不触发，则使用接收队列由同步方式查询


        /// <summary>
        /// Pending RPC callbacks keyed by call id; an entry is removed when its reply arrives or
        /// when it expires in 注册RPC回调.
        /// </summary>
        Dictionary<ulong, Action<byte[]>> RPC回调字典 = new Dictionary<ulong, Action<byte[]>>();  //存储消息返回的处理
        /// <summary>
        /// 当前流水号
        /// </summary>
        ulong RPC流水号 = 0;

        /// <summary>
        /// 检测过期回调的表，每次调用触发时会检查，把过期的监听移除
        /// </summary>
        Dictionary<ulong, DateTime> RPC回调过期时间表 = new Dictionary<ulong, DateTime>();


        /// <summary>
        /// 由一个Socket构造连接
        /// </summary>
        /// <param name="socket"></param>
        public LinkInClient(Socket socket, bool 异步触发消息 = true)
        {
            // Accepts an already-connected socket, such as one returned by a listener; with a null
            // socket it returns early and leaves the link unconnected.
            RPC事件列表 = new RPCFuncs();
            baseSocket = socket;
            if (baseSocket == null) return;

            if (baseSocket.RemoteEndPoint is IPEndPoint EndP)   //由终端信息取得最后4字节组成的整数，做为IPID
            {
                byte[] id = EndP.Address.GetAddressBytes();
                List<string> list = new List<string>();
                for (int i = Math.Max(0, id.Length - 4); i < id.Length; i++)
                {
                    list.Add(id[i].ToString());
                }
                this.EP = string.Join(".", list.ToArray());


                long k = 1;
                for (int i = id.Length - 1; i >= 0 && i >= id.Length - 6; i--)
                {
                    IPID = IPID + k * id[i];
                    k *= 256;
                }
            }
            else
            {
                this.EP = baseSocket.ToString();
                IPID = baseSocket.GetHashCode();
            }
            异步触发消息事件 = 异步触发消息;
            // Routes asynchronously received RPC_CALL frames to 处理RPC方法.
            异步RPC处理 += 处理RPC方法;
        }

        /// <summary>
        /// 连接一个新服务器
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        public LinkInClient(IPAddress IP, int Port, bool 异步触发消息 = true)
        {
            // Connects synchronously before computing EP and IPID; Socket.Connect throws if the
            // connection fails.
            RPC事件列表 = new RPCFuncs();
            baseSocket = new Socket(IP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            baseSocket.Connect(IP, Port);
            if (baseSocket == null) return;

            if (baseSocket.RemoteEndPoint is IPEndPoint EndP)   //由终端信息取得最后4字节组成的整数，做为IPID
            {
                byte[] id = EndP.Address.GetAddressBytes();
                List<string> list = new List<string>();
                for (int i = Math.Max(0, id.Length - 4); i < id.Length; i++)
                {
                    list.Add(id[i].ToString());
                }
                this.EP = string.Join(".", list.ToArray());

                long k = 1;
                for (int i = id.Length - 1; i >= 0 && i >= id.Length - 6; i--)
                {
                    IPID = IPID + k * id[i];
                    k *= 256;
                }
            }
            else
            {
                this.EP = baseSocket.ToString();
                IPID = baseSocket.GetHashCode();
            }
            异步触发消息事件 = 异步触发消息;
            异步RPC处理 += 处理RPC方法;
        }

        /// <summary>
        /// 检查连接状态
        /// </summary>
        public bool 已连接
        {
            get
            {
                // Taken under lock(this) so the result is consistent with 断开, which sets Closing
                // under the same lock.
                lock (this)
                {
                    return (baseSocket != null) && baseSocket.Connected && !Closing;
                }
            }
        }

        /// <summary>
        /// 开始接收
        /// </summary>
        public void StartReceive()
        {
            lock (this)
            {
                if (baseSocket == null) return;
                else if (Closing) return;
                // Each receive loop owns one SocketAsyncEventArgs; its UserToken carries the
                // partially received frame (Msg) from one read to the next.
                SocketAsyncEventArgs e = new SocketAsyncEventArgs();
                e.SetBuffer(new byte[recbufLenth], 0, recbufLenth);
                e.Completed += recOver;
                e.UserToken = new Msg();

                // ReceiveAsync returns false when it completed synchronously, and Completed is
                // then not raised, so recOver must be called here.
                if (!baseSocket.ReceiveAsync(e))  //异步接收
                    recOver(e.UserToken, e);
            }

        }

        #region 发送
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="OBJ">封装，如果不含封装，null，否则为指定类的一个实例</param>
        public void SendMsg<T>(MsgType type, T OBJ)
        {
            lock (this)
            {
                // Messages sent on a closed or closing link are dropped, with only a debug log.
                if (baseSocket == null || !baseSocket.Connected || Closing)
                {
                    if (FNDebug.LogDebug != null)
                        FNDebug.LogDebug("{1}发送消息{0}时已断开", type.ToString(), EP);
                    return;
                }

                byte[] msg = 获取消息体(type, OBJ);
                SendQue.Enqueue(msg);

                // If another frame is already queued, a send is in flight and sendover will send
                // this one after the earlier frames.
                if (SendQue.Count > 1) return;

                var e = new SocketAsyncEventArgs();
                e.SetBuffer(msg, 0, msg.Length);
                e.Completed += sendover;
                // UserToken records how many bytes of the current frame have already been sent; it
                // starts at 0.
                e.UserToken = 0;
                if (!baseSocket.SendAsync(e))   //异步发送,如果是false,表示已同步完成
                    sendover(baseSocket, e);
            }
        }

        /// <summary>
        /// 获取消息体
        /// </summary>
        /// <returns></returns>
        private byte[] 获取消息体<T>(MsgType type, T OBJ)
        {
            // Serialization starts after the 6 header bytes, which are filled in once the payload
            // size is known.
            ms.Position = 消息头长度;  //预留消息头长度写长度与类型

            try
            {
                // A null OBJ produces a header-only frame whose length field is 2.
                if (OBJ != null) ProtoBuf.Serializer.Serialize(ms, OBJ);
            }
            catch (Exception ex)
            {
                if (FNDebug.LogError != null)
                    FNDebug.LogError("LinkInClient.获取消息体.Serialize<{2}> Error:{0}{1}", Environment.NewLine, ex, typeof(T));
                // If serialization fails, the frame is still sent, with an empty payload.
                ms.Position = 消息头长度;
            }

            // Position rather than Length marks the frame end, because the reused stream can still
            // hold longer data from an earlier frame beyond this point.
            int msgLength = (int)ms.Position;
            ms.Position = 0;
            // Uses BitConverter's machine byte order; recOver decodes with BitConverter as well,
            // so both ends must share that order.
            ms.Write(BitConverter.GetBytes((uint)(msgLength - 消息长度字节数)), 0, 消息长度字节数);
            ms.Write(BitConverter.GetBytes((ushort)type), 0, 消息类型长度);

            byte[] bytes = new byte[msgLength];
            ms.Position = 0;
            ms.Read(bytes, 0, msgLength);

            return bytes;
        }

        private void sendover(object sender, SocketAsyncEventArgs e)
        {
            lock (this)
            {

                // When the link is gone, the args are released and the queued frames are left
                // unsent.
                if (baseSocket == null || !baseSocket.Connected || Closing)
                {
                    e.Dispose();
                    return;
                }

                do
                {
                    int len = e.BytesTransferred;
                    // A send that transfers 0 bytes is treated as a disconnect.
                    if (len == 0)
                    {
                        引发离线事件("发送0字节断开");

                        e.Dispose();  //释放资源
                        return;
                    }

                    byte[] buffer = e.Buffer;
                    // Partial send example: for a 100-byte frame of which 60 bytes went out,
                    // reallen is 60, so the next SetBuffer sends bytes 60–99 and UserToken becomes
                    // 60.
                    int start = (int)e.UserToken;
                    int reallen = start + len;
                    if (buffer.Length == reallen)   //当前消息已发送完整
                    {
                        // Bytes 4–5 hold the message type; it is read here only for the log line.
                        MsgType type = (MsgType)(ushort)BitConverter.ToInt16(buffer, 4);  //发出Log

                        if (FNDebug.LogDebug != null)
                            FNDebug.LogDebug("{0} Send【{2}】 [{1}]", EP, buffer.Length - 消息头长度, type);

                        // Removes the frame that just finished, which is always the head of the
                        // queue.
                        SendQue.Dequeue();  //删除队列第1个

                        if (SendQue.Count == 0)   //如果队列空了，结束发送
                            break;
                        e.UserToken = 0;
                        reallen = 0;
                        buffer = SendQue.Peek();   //取下一个数据包
                    }
                    else
                    {
                        e.UserToken = reallen;   //记录本次发送量
                    }
                    e.SetBuffer(buffer, reallen, buffer.Length - reallen);

                    // A true result means the send is pending and sendover will run again on
                    // completion; false means it completed synchronously, so the loop continues
                    // here.
                    bool result = baseSocket.SendAsync(e);   //异步发送
                    if (result) return;
                }
                while (SendQue.Count > 0);

                // Reached only when the queue is empty, ending this send chain; the next SendMsg
                // starts a new one.
                e.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Parses each read into frames and then re-arms itself, so a single StartReceive keeps
        /// receiving until the link closes.
        /// </summary>
        private void recOver(object sender, SocketAsyncEventArgs e)  //接收完成回调
        {
            lock (this)
            {
                if (baseSocket == null || Closing)
                {
                    e.Dispose();
                    return;
                }

                int len = e.BytesTransferred;
                // A read of 0 bytes means the remote side closed the connection.
                if (len == 0)
                {
                    引发离线事件("对方断开");

                    e.Dispose();
                    return;
                }

                int offset = 0;

                // dataBytes counts every byte of the current frame consumed so far, including the
                // 4 length bytes.
                var msg = e.UserToken as Msg;

                // Keeps going until the whole read is consumed; this can complete several frames
                // and begin the next one.
                while (offset < len)   //处理可能的粘包
                {
                    int reallen = len - offset;
                    if (msg.dataBytes < 消息长度字节数)  //读取4字节长度消息长度
                    {
                        // Example: if 1 length byte came in the previous read and 5 bytes arrived
                        // now, 3 are copied to complete the length and the remaining 2 start the
                        // payload.
                        int tillen = Math.Min(消息长度字节数 - msg.dataBytes, reallen);   //本次处理字节数

                        Array.Copy(e.Buffer, offset, 消息长度缓冲, msg.dataBytes, tillen);
                        msg.dataBytes += tillen;
                        offset += tillen;
                    }
                    else  //消息长度确定
                    {
                        if (msg.data == null)   //实例化消息对象
                        {
                            uint datalenth = BitConverter.ToUInt32(消息长度缓冲, 0);   //从数组转消息长度
                            // The declared length must at least cover the 2-byte type.
                            if (datalenth < (uint)消息类型长度)
                            {
                                引发离线事件("消息协议不合法：消息过短");
                                e.Dispose();
                                return;
                            }
                            if (datalenth > 消息内容长度上限)
                            {
                                引发离线事件("消息协议不合法：消息超长");
                                e.Dispose();
                                return;

                            }

                            msg.data = new byte[datalenth];
                        }

                        int nowCopy = msg.dataBytes - 消息长度字节数;   //已经Copy的数据长度。移除前4字节有效数据
                        // Example: with data length 12, 5 bytes already copied and 20 bytes left
                        // in the buffer, 7 are copied and 13 remain for the next frame.
                        int CopyCount = Math.Min(msg.data.Length - nowCopy, reallen);   //剩余未读部分，是否多于此次已读
                        Array.Copy(e.Buffer, offset, msg.data, nowCopy, CopyCount);   //Msg

                        msg.dataBytes += CopyCount;  //msg已处理字节数
                        offset += CopyCount;  //temp
                        // A frame is complete once the 4 length bytes plus data.Length bytes have
                        // been consumed; a fresh Msg then takes the next frame.
                        if (msg.dataBytes == msg.data.Length + 4)  //Msg4字节数据长度消息头 完整
                        {
                            收到完整消息(msg);
                            msg = new Msg();
                        }
                    }
                }

                if (baseSocket == null || !baseSocket.Connected) return;

                // Any partial frame is carried into the next read through UserToken.
                e.UserToken = msg;
                e.SetBuffer(0, recbufLenth);
                if (!baseSocket.ReceiveAsync(e))  //异步读取,同步完成时另起任务,不在本栈上递归
                    System.Threading.Tasks.Task.Run(() => recOver(e.UserToken, e));
            }
        }

        /// <summary>
        /// 同步方式取得消息
        /// </summary>
        /// <returns></returns>
        public RecMsg RecMsg()
        {
            // Polling is valid only for links created with 异步触发消息 false.
            if (异步触发消息事件)
            {
                if (FNDebug.LogError != null)
                    FNDebug.LogError("异步Link无法使用RecMsg。");
                return null;
            }

            // RecMsgList has its own lock because 收到完整消息 enqueues from the receive path while
            // holding lock(this).
            lock (RecMsgList)
            {
                if (RecMsgList.Count > 0)
                {
                    var rec = RecMsgList.Dequeue();
                    // RPC replies and calls are handled here on the polling thread and return
                    // null, so null does not always mean the queue was empty.
                    if (rec.type == (ushort)MsgType.RPC_reCALL)  //RPC返回消息快速处理
                    {
                        var msg = Serializer.Deserialize<ProtoMsg<ulong, byte[]>>(rec.ms);
                        if (RPC回调字典.TryGetValue(msg.m1, out var action))
                            action(msg.m2);
                        return null;
                    }
                    else if (rec.type == (ushort)MsgType.RPC_CALL)
                    {
                        // 处理RPC方法 also sends the RPC_reCALL reply through SendMsg.
                        处理RPC方法(rec.ms);
                        return null;
                    }

                    return rec;
                }
            }
            return null;
        }

        /// <summary>
        /// 判断完整消息类型并处理
        /// </summary>
        /// <param name="msg">消息对象</param>
        private void 收到完整消息(Msg msg)
        {
            if (Closing) return;

            RecMsg rmsg = new RecMsg();
            // Wraps msg.data after the 2 type bytes, so handlers read only the payload.
            rmsg.ms = new MemoryStream(msg.data, 消息类型长度, msg.data.Length - 消息类型长度);
            rmsg.type = BitConverter.ToUInt16(msg.data, 0);  //前2字节为消息类型
            if (FNDebug.LogDebug != null)
                FNDebug.LogDebug("{1} Rec 【{0}】[{2}]", (MsgType)rmsg.type, EP, rmsg.ms.Length);
            
            if (异步触发消息事件)
            {
                // Replies whose id has no callback (never registered, or already expired) are
                // ignored.
                if (rmsg.type == (ushort)MsgType.RPC_reCALL)  //RPC返回消息快速处理
                {
                    var ret = Serializer.Deserialize<ProtoMsg<ulong, byte[]>>(rmsg.ms);
                    if (RPC回调字典.TryGetValue(ret.m1, out var action))
                        System.Threading.Tasks.Task.Run(() => action(ret.m2));
                }
                else if (rmsg.type == (ushort)MsgType.RPC_CALL)  //RPC调用消息
                {
                    //RCP由同步API转化成异步，规避死锁问题
                    System.Threading.Tasks.Task.Run(() => 异步RPC处理(rmsg.ms));
                }
                else 触发消息事件(rmsg);  //消息触发
            }
            else
            {
                // Handlers are not used in this mode; the caller must poll RecMsg() to receive
                // anything.
                lock (RecMsgList) RecMsgList.Enqueue(rmsg);  //消息加入到由RecMsg()函数调用的收消息队列
            }
        }

        /// <summary>
        /// Decodes an RPCmsg, runs it through RPC事件列表, and answers with the same 本次ID so the
        /// caller's callback can match it. When the handler throws, the error is logged and no
        /// reply is sent.
        /// </summary>
        void 处理RPC方法(MemoryStream ms)
        {
           

            var rpc = Serializer.Deserialize<RPCmsg>(ms);
            byte[] reArg = null;
            try
            {
                reArg = RPC事件列表.Call(rpc, this);   //call to handle RPC

            }
            catch (Exception e)
            {
                if (FNDebug.LogError != null)
                    FNDebug.LogError("RPCcall [{0}] 异常:{1}", rpc.函数名, e);
                return;
            }

            SendMsg(MsgType.RPC_reCALL, new ProtoMsg<ulong, byte[]>(rpc.本次ID, reArg));
        }

        /// <summary>
        /// 执行一个RPC调用，不要用于框架内函数，因为会异步执行，导致原执行顺序不能确定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func"></param>
        /// <param name="rpc"></param>
        /// <returns></returns>
        internal byte[] DoRPCFunc<T, T1>(RpcFunc<T, T1> func, RPCmsg rpc)
        {
            // Decodes rpc.msg as T, calls func with this link, and returns the serialized T1
            // result, which becomes the reply payload in 处理RPC方法.
            if (func == null) throw new Exception("没有RPC处理函数");
            T arg = Serializer.Deserialize<T>(new MemoryStream(rpc.msg));//反序列化
            T1 result = func(this, arg);  //调用
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, result);
            return ms.ToArray();
        }

        /// <summary>
        /// 由客户端接收消息处理方法
        /// </summary>
        Action<MemoryStream> 异步RPC处理;

        public RPCFuncs RPC事件列表 { get; set; }

        private void 触发消息事件(RecMsg msg)
        {

            // The handler runs on the thread pool with a stream over the payload; a missing or
            // null handler counts as 异常消息数.
            if (eventDic.TryGetValue((ushort)msg.type, out InMsg invoke) && invoke != null)
                System.Threading.Tasks.Task.Run(() => invoke(this, msg.ms));   //异步触发消息事件
            else
                异常消息数++;
        }

        /// <summary>
        /// 注册某类消息的处理事件
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="事件">消息处理事件</param>
        public void 注册消息处理事件(MsgType type, InMsg 事件)
        {
            注册消息处理事件((ushort)type, 事件);
        }

        /// <summary>
        /// 注册某类消息的处理事件
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="事件">消息处理事件</param>
        public void 注册消息处理事件(ushort type, InMsg 事件)
        {
            // Registration is ignored once the link is closing.
            if (Closing) return;

            lock (eventDic)
            {
                // Replaces any existing handler for the type rather than combining with it.
                if (!eventDic.ContainsKey(type)) eventDic.Add(type, 事件);
                else eventDic[type] = 事件;
            }
        }

        /// <summary>
        /// 解除某类消息的处理事件
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="事件">为null全部移除，非null移除一个特定处理事件</param>
        public void 解除消息处理事件(MsgType type, InMsg 事件 = null)
        {
            解除消息处理事件((ushort)type, 事件);
        }

        /// <summary>
        /// 解除某类消息的处理事件
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="事件">为null全部移除，非null移除一个特定处理事件</param>
        public void 解除消息处理事件(ushort type, InMsg 事件 = null)
        {
            if (Closing) return;

            lock (eventDic)
            {
                if (!eventDic.ContainsKey(type)) return;
                // Passing null keeps the key but sets its value to null, so later messages of this
                // type are counted in 异常消息数; a non-null argument removes only that delegate.
                if (事件 == null) eventDic[type] = null;
                else eventDic[type] -= 事件;
            }
        }

        /// <summary>
        /// 清空所有消息处理事件
        /// </summary>
        public void 清空消息处理事件()
        {
            lock (eventDic) eventDic.Clear();
        }

        /// <summary>
        /// 通信断开事件
        /// </summary>
        public event Action<LinkInClient> 掉线事件;   //通信断开事件

        /// <summary>
        /// 引发掉线事件，会自动执行断开过程
        /// </summary>
        private void 引发离线事件(string 原因)
        {
            // Once Closing is set, 掉线事件 is not raised again for this link.
            if (Closing) return;   //如果正在关闭，不触发消息

            掉线事件?.Invoke(this);   //引发离线事件

            断开(原因);
        }

        public bool Closing { get; private set; }

        /// <summary>
        /// 是否已经处置
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// 断开当前连接
        /// </summary>
        public void 断开(string 原因 = "无")
        {
            lock (this)
            {
                if (Closing)
                {
                    if (FNDebug.LogDebug != null)
                        FNDebug.LogDebug("{0}试图断开 {1}，但已经Closing", EP, 原因);
                    return;
                }
                if (FNDebug.LogDebug != null)
                    FNDebug.LogDebug("{0}断开   {1}", EP, 原因);
                // Closing blocks later sends, receives, handler changes and events.
                // Socket.Close(15) allows up to 15 seconds for queued data to be sent before the
                // socket closes.
                Closing = true;

                //等待发送完剩余消息
                baseSocket.Close(15);
            }
        }

        /// <summary>
        /// 连接对方IP
        /// </summary>
        public string IP
        {
            get
            {
                var EP = baseSocket.RemoteEndPoint as IPEndPoint;
                if (EP == null) return String.Empty;

                // IPv4-mapped IPv6 addresses are returned in dotted IPv4 form.
                return EP.Address.IsIPv4MappedToIPv6 ? EP.Address.MapToIPv4().ToString() : EP.Address.ToString();
            }
        }

        /// <summary>
        /// 发起RPC调用
        /// 无法在主线程上阻塞调用,否则死锁
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="T1"></typeparam>
        /// <param name="函数"></param>
        /// <param name="type">目标函数类型</param>
        /// <param name="CallArgs">远程调用函数的参数类型</param>
        /// <returns></returns>
        public RPC_Ret<T1> Rpc<T, T1>(RpcFunc<T, T1> 函数, RPCTYPE type, T CallArgs = default(T))
        {
            // Returns without waiting; result fills in when the reply arrives. RPC_Ret is an
            // IEnumerator, so a coroutine can yield it until 收到回调 becomes true.
            RPC_Ret<T1> result = new RPC_Ret<T1>();

            ulong pos;
            lock (this)
            {
                // The id is taken and the callback registered before the call is sent, so a fast
                // reply always finds its callback.
                pos = RPC流水号;   //记录本次id
                RPC流水号++;
                注册RPC回调<T1>(pos, result);//注册回调
            }


            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, CallArgs);   //封装参数

            SendMsg(MsgType.RPC_CALL, new RPCmsg(type, pos, ms.ToArray()));

            return result;
        }

        /// <summary>
        /// Before adding the new callback, removes every callback older than its 90-second
        /// deadline. Expiry is checked only here, so stale entries linger until the next Rpc call.
        /// </summary>
        private void 注册RPC回调<T>(ulong id, RPC_Ret<T> rET)
        {
            //定期检查上面的字典
            lock (RPC回调过期时间表)
            {
                var ol = new List<ulong>();
                foreach (var v in RPC回调过期时间表)
                    if (DateTime.Now > v.Value)
                        ol.Add(v.Key);

                for (int i = 0; i < ol.Count; i++)
                {
                    RPC回调过期时间表.Remove(ol[i]);
                    lock (RPC回调字典)
                    {
                        RPC回调字典.Remove(ol[i]);
                    }
                }


                RPC回调过期时间表.Add(id, DateTime.Now.AddSeconds(90));//加到检测超时表里
            }

            // The callback decodes the reply into rET, sets 收到回调 after msg, and then removes its
            // own entries from both tables.
            lock (RPC回调字典)
                RPC回调字典.Add(id, new Action<byte[]>(ms =>
                {
                    rET.msg = Serializer.Deserialize<T>(new MemoryStream(ms));
                    rET.收到回调 = true;

                    //收到回调
                    lock (RPC回调字典)
                        RPC回调字典.Remove(id);

                    lock (RPC回调过期时间表)
                    {
                        RPC回调过期时间表.Remove(id);//从检测超时表里删掉
                    }
                }));
        }
    }

    /// <summary>
    /// Handle for a pending RPC result; msg is valid only once 收到回调 is true.
    /// </summary>
    public class RPC_Ret<T> : IEnumerator
    {
        public bool 收到回调 = false;

        public T msg;

        public object Current => 收到回调;


        /// <summary>
        /// Returns true while the reply is still pending, so iteration ends when it arrives.
        /// </summary>
        public bool MoveNext()
        {
            return !收到回调;
        }

        public void Reset()
        {

        }
    }

    /// <summary>
    /// RPC调用消息体
    /// </summary>
    [ProtoContract]
    public class RPCmsg
    {
        /// <summary>
        /// msg holds the serialized arguments, 函数名 selects the handler on the receiving side, and
        /// 本次ID is echoed back in the RPC_reCALL reply.
        /// </summary>
        [ProtoMember(1)]
        public byte[] msg;
        [ProtoMember(2)]
        public RPCTYPE 函数名;
        [ProtoMember(3)]
        public ulong 本次ID;

        /// <summary>
        /// Parameterless constructor used by protobuf during deserialization.
        /// </summary>
        public RPCmsg()
        {
        }
        public RPCmsg(RPCTYPE ms, ulong ID, byte[] m = null)
        {
            msg = m;
            函数名 = ms;
            本次ID = ID;
        }
    }
}
