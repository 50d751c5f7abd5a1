/*
 * Keeps a single component of type T per game. The static accessor finds an existing T in the
 * scene or creates a GameObject holding a new one, renames it in brackets and parents it under
 * Root.node. Awake adopts the first instance and destroys the GameObjects of later duplicates.
 * OnDestroy clears the cached reference when the tracked object goes away, and after quit no new
 * instance is created while playing.
 */
using UnityEngine;

/**
* Singleton version of MonoBehaviour, this is to be used once only
*/
namespace Common
{
	public class MonoSingleton<T> : MonoBehaviour where T : Component 
	{
		private static T _sharedInstance = null;
		private static bool _hasQuit = false;
		public static bool valid { get { return _sharedInstance != null; } }
	
		public static T sharedInstance
		{ 
			get 
		    {  
				// && binds tighter than ||, so lookup runs when nothing is cached and either the
				// app has not quit or play mode is off; late calls during shutdown get null
				// instead of spawning objects.
				if (_sharedInstance == null && ! _hasQuit || _sharedInstance == null && ! Application.isPlaying ) 
				{
	                string name = typeof(T).Name;

	                ULogFile.sharedInstance.Log("Initialize MonoSingleton {0}...", name);
		        	
					_sharedInstance = (T)FindObjectOfType(typeof(T));

					if (_sharedInstance == null)                
					{
						ULogFile.sharedInstance.Log("new MonoSingleton: {0}", name);

	                	var go = new GameObject(name);

						_sharedInstance = go.AddComponent<T>();
					}

					_sharedInstance.name = "[" + name + "]";
					_sharedInstance.transform.parent = Root.node.transform;
				}

				return _sharedInstance; 
			} 
		}
		
		public static T Create() { return sharedInstance; }
		
		public static void Destroy()
		{
			if (_sharedInstance != null)
			{
				_sharedInstance.gameObject.SetActive(false);
				GameObject.Destroy(_sharedInstance.gameObject);
			}
			// Cleared at once because Unity finishes destruction later, letting the next access
			// build a fresh instance.
			_sharedInstance = null;
		}
		
		protected void Awake()
		{
			// Another registered object means this one is a duplicate, so its whole GameObject is
			// removed.
			if (_sharedInstance != null && _sharedInstance.gameObject != this.gameObject) 
			{
				GameObject.Destroy(this.gameObject);
				return;
			} 
			else if (_sharedInstance == null) {
				_sharedInstance = this.GetComponent<T> ();
			}

			OnInitialize ();
		}

		protected virtual void OnInitialize(){}
		protected virtual void OnUninitialize(){}
		
		protected virtual void OnAppQuit() {}

		protected void OnApplicationQuit()
		{
			_hasQuit = true;
			OnAppQuit();
		}

		protected void OnDestroy()
		{
			ULogFile.sharedInstance.Log("MonoSingleton<{0}>.OnDestroy()", typeof(T).Name);

			OnUninitialize();
			// Only the registered object clears the cache, so a destroyed duplicate leaves the
			// live instance in place.
			if (_sharedInstance != null && _sharedInstance.gameObject == this.gameObject) 
			{
				_sharedInstance = null;
			}
		}		
	}
}
