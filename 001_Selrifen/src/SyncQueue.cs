/*
 * Serialises each queue operation across threads by taking one private lock around the matching
 * inherited Queue<T> call.
 */
using System.Collections.Generic;

public class SyncQueue<T>: Queue<T>
{
	private object _obj;
	private Queue<T> _queue;

	public SyncQueue()
	{
		_obj=new object();
		// Points _queue at this instance, so locked members reach the inherited Queue<T> storage.
		_queue=this;
	}

	public int Count
	{
		get
		{
			lock(_obj)
			{
				return _queue.Count;
			}
		}
	}

	public void Enqueue(T arg)
	{
		lock(_obj)
		{
			_queue.Enqueue(arg);
		}
	}

	public T Peek()
	{
		lock(_obj)
		{
			return _queue.Peek();
		}
	}

	public T Dequeue()
	{
		lock(_obj)
		{
			return _queue.Dequeue();
		}
	}

	public bool Contains(T arg)
	{
		lock(_obj)
		{
			return _queue.Contains(arg);
		}
	}

	public new Queue<T>.Enumerator GetEnumerator()
	{
		lock(_obj)
		{
			// Copies under the lock so iteration then runs on a snapshot, unlocked.
			return new Queue<T>(_queue).GetEnumerator();
		}
	}

	public T[] ToArray()
	{
		lock(_obj)
		{
			return _queue.ToArray();
		}
	}

	public void CopyTo(T[] array,int idx)
	{
		lock(_obj)
		{
			_queue.CopyTo(array,idx);
		}
	}

	public void Clear()
	{
		lock(_obj)
		{
			_queue.Clear();
		}
	}
}
