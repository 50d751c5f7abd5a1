/*
 * Maps numeric message ids to a message class name and a handler class name, both instantiated by
 * name through reflection. MessageDistribute reads the 4-byte id and decodes the matching message
 * from the rest of the buffer. It then hands that message to a fresh handler and runs its Action.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Selrifen.NetWorker
{
	public class NetMessagePool
	{
		protected Dictionary<int, string> messages = new Dictionary<int, string>();
		protected Dictionary<int, string> handlers = new Dictionary<int, string>();

		protected NetMessagePool()
		{
		}

		protected virtual void Register(int id, string messageClass, string handlerClass)
		{
			// Dictionary.Add throws on a duplicate id; both maps are filled together so they share
			// keys.
			messages.Add(id, messageClass);
			handlers.Add(id, handlerClass);
		}

		public Message GetMessage(int id)
		{
			if (!messages.ContainsKey(id))
			{
				UnityEngine.Debug.LogError(string.Format("Message Does Not Exist  MessageID = {0}", id));
				return null;
			}
			return (Message)Assembly.GetCallingAssembly().CreateInstance(messages[id]);
		}

		public Handler GetHandler(int id)
		{
			string clazz = GetGetHandlerClassName(id);
			return (Handler)Assembly.GetCallingAssembly().CreateInstance(clazz);
		}
		/**
     * 获取网络消息对应的处理类名
     *
     * @param id
     * @return
     */
		public string GetGetHandlerClassName(int id)
		{
			if (!messages.ContainsKey(id))
			{
				UnityEngine.Debug.LogError(string.Format("Message Does Not Exist  MessageID = {0}", id));
				return null;
			}
			return handlers[id];
		}
		public void MessageDistribute(ByteBuffer buff)
		{
			// The buffer must be positioned at a big-endian id followed by that message's body, as
			// read by ReadBuff.
			int id = buff.GetInt();
			Message message = GetMessage(id);
			if (message == null)
			{
				UnityEngine.Debug.LogError("Message does not exist......!!");
				return;
			}
			message.ReadBuff(buff);
			Handler handler = GetHandler(id);
			if (handler == null)
			{
				UnityEngine.Debug.LogError("Handler does not exist......!!");
				return;
			}
			handler.message = message;
			handler.Action();
		}
	}
}
