/*
 * Base for message handlers: MessageDistribute sets message to the decoded Message, then calls
 * Action.
 */
using System;

namespace Selrifen.NetWorker
{
	public abstract class Handler
	{
		private Message _message;

		public abstract void Action();

		protected Handler()
		{
		}

		public Message message
		{
			get { return _message; }
			set { _message = value; }
		}
	}
}
