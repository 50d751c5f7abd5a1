using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Selrifen.NetWorker;
using Xunit;

public class NetworkFramingTests
{
	static byte[] ReadExactly(NetworkStream s, int n)
	{
		byte[] b = new byte[n];
		s.ReadExactly(b, 0, n);
		return b;
	}

	static byte[] Frame(Message m)
	{
		ByteBuffer body = new ByteBuffer(256);
		m.WriteBuff(body);
		int n = body.Position() + 4;
		ByteBuffer f = new ByteBuffer(n + 4);
		f.PutInt(n);
		f.PutInt(m.GetId());
		f.Put(body.ToBytes(), 0, body.Position());
		byte[] bytes = new byte[n + 4];
		Array.Copy(f.ToBytes(), bytes, bytes.Length);
		return bytes;
	}

	[Fact]
	public void RequestFramedByNetworkerReadsBackFieldByField()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Networker net = new Networker();
		net.Initialize();
		net.IP = "127.0.0.1";
		net.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		ManualResetEventSlim connected = new ManualResetEventSlim();
		net.Connect(ok => { if (ok) connected.Set(); });
		using (TcpClient server = listener.AcceptTcpClient())
		{
			Assert.True(connected.Wait(5000));
			net.StartThread();
			ReqLoginUserMessage req = new ReqLoginUserMessage { PlatformName = "ixdanex", ServerId = 3, Name = "alice1", Password = "secret1", Reconnect = 1 };
			net.SendMessage(req, req.GetId());

			NetworkStream stream = server.GetStream();
			stream.ReadTimeout = 5000;
			byte[] head = ReadExactly(stream, 4);
			int length = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
			byte[] rest = ReadExactly(stream, length);
			ByteBuffer buf = new ByteBuffer(length);
			buf.Put(rest);
			buf.Flip();
			buf.GetInt();
			Assert.Equal(101201, buf.GetInt());
			Assert.Equal(0, buf.GetInt());
			ReqLoginUserMessage back = new ReqLoginUserMessage();
			back.ReadBuff(buf);
			Assert.Equal(("ixdanex", 3, "alice1", "secret1", 1), (back.PlatformName, back.ServerId, back.Name, back.Password, back.Reconnect));
			Assert.Equal(0, buf.Remain());
		}
		net.Uninitialize();
		listener.Stop();
	}

	[Fact]
	public void ServerFramesSplitAndJoinedAreParsedIntoTheirMessages()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		SocketClient client = new SocketClient();
		client.Initialize();
		ManualResetEventSlim connected = new ManualResetEventSlim();
		client.Connect(ok => { if (ok) connected.Set(); }, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		using (TcpClient server = listener.AcceptTcpClient())
		{
			Assert.True(connected.Wait(5000));
			client.EnableReceive(true);
			byte[] login = Frame(new ResLoginUserSuccessMessage { ServerId = 1, Account = "alice1", Name = "爱丽丝", PlayerId = 1L << 40, Reconnect = 0 });
			byte[] error = Frame(new ResErrorMessage { Reason = 11003 });
			byte[] joined = new byte[login.Length + 5];
			login.CopyTo(joined, 0);
			Array.Copy(error, 0, joined, login.Length, 5);
			NetworkStream stream = server.GetStream();
			stream.Write(joined, 0, joined.Length);
			Thread.Sleep(200);
			stream.Write(error, 5, error.Length - 5);

			Handler first = null, second = null;
			for (int i = 0; i < 500 && second == null; i++)
			{
				Handler h = client.PopNormalMessageBuffer();
				if (h == null) { Thread.Sleep(10); continue; }
				if (first == null) first = h; else second = h;
			}
			ResLoginUserSuccessMessage m1 = Assert.IsType<ResLoginUserSuccessMessage>(first.message);
			Assert.Equal(("alice1", "爱丽丝", 1L << 40), (m1.Account, m1.Name, m1.PlayerId));
			Assert.IsType<ResLoginUserSuccessHandler>(first);
			Assert.Equal(11003, Assert.IsType<ResErrorMessage>(second.message).Reason);
		}
		client.Uninitialize();
		listener.Stop();
	}
}
