/*
 * Items copies the wrapped key/value collection into a new array on every read, and RootHidden
 * makes a debugger list those pairs directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class CollectionDebuggerView<T, U>
{
	private readonly ICollection<KeyValuePair<T, U>> c;

	public CollectionDebuggerView(ICollection<KeyValuePair<T, U>> col)
	{
		this.c = col;
	}
	
	[DebuggerBrowsable (DebuggerBrowsableState.RootHidden)]
	public KeyValuePair<T, U>[] Items {
		get {
			var items = new KeyValuePair<T,U>[c.Count];
			c.CopyTo(items, 0);
			return items;
		}
	}
}
