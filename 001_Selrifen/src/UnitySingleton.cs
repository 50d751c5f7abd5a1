/*
 * Provides one component of type T on demand: Instance reuses a T found in the scene, otherwise it
 * creates a persistent GameObject carrying one. OnDestroy clears the cached reference, so the next
 * access searches again or creates a new one.
 */
using UnityEngine;
using System;

public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
{
	#region Singleton

	static T instance;
	/// <summary>
	/// 根对象类集成了单例类，通过Root实例来访问。
	/// </summary>
	public static T Instance
	{
		get
		{
			// 如果最后访问时被销毁，此时会返回空
			if (instance == null)
			{
				// 获得Instance时，从当前对象层级中进行搜索，如果搜索得到，则直接使用
				UnityEngine.Object tmpInstance = GameObject.FindObjectOfType(typeof(T));
				if (tmpInstance != null)
				{
					FLogger.LogWarning("已经存在{0}的单例！", typeof(T));
					instance = tmpInstance as T;
					return instance;
				}

				// 如果当前层级中不存在，则创建
				GameObject gameObject = new GameObject(typeof(T).Name);
				// Mono对象的创建，应该挂在Mono管理下
				if (Root.ManagerRoot != null)
				{
					gameObject.transform.parent = Root.ManagerRoot.transform;
				}
				GameObject.DontDestroyOnLoad(gameObject);	// 保证Awake等函数的调用
				// AddComponent runs T's Awake immediately, after the object has already been
				// parented and marked persistent.
				instance = gameObject.AddComponent<T>();
			}
			return instance;
		}
	}

	protected virtual void OnDestroy()
	{
		instance = null;// 避免无效的访问
	}
	#endregion
}
