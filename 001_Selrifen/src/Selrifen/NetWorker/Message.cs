/*
 * A Bean that also reports its message id and queue name.
 */
namespace Selrifen.NetWorker
{
	public abstract class Message : Bean
	{
		public abstract int GetId();
		public abstract string GetQueue();

		protected Message()
		{
		}
	}
}
