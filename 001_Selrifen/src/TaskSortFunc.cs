/*
 * Orders TaskConfig entries ascending by TaskIndex for sorting, with a null entry placed before
 * any non-null one.
 */
using System.Collections.Generic;

public class TaskSortFunc : IComparer<TaskConfig> {
		#region IComparer

	public int Compare(TaskConfig x, TaskConfig y)
	{
		if(x == null && y == null)
			return 1;

		if(x == null)
			return -1;

		if(y == null)
			return 1;

		if(x.TaskIndex > y.TaskIndex)
			return 1;

		if(x.TaskIndex < y.TaskIndex)
			return -1;

		return 0;
	}

	#endregion

}
