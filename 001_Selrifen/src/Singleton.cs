/// <summary>
/// 单件模式 
/// </summary>
public abstract class Singleton<T> where T :  Singleton<T>,new()
{
	private static T _instance = null;
	
	protected Singleton()
	{
	}
	
	public static T Instance
	{
		get
		{
			// The instance is created on first access through the parameterless constructor that
			// the constraint requires.
			if (Singleton<T>._instance == null)
			{
				Singleton<T>._instance = new T();
			}
			return Singleton<T>._instance;
		}
	}
	
	public static void Initialize()
	{
		if (Singleton<T>._instance == null)
		{
			Singleton<T>._instance = new T();
		}
		// OnInitialize runs on every call, so calling Initialize twice initializes the same
		// instance twice.
		Singleton<T>._instance.OnInitialize();
	}
	
	public static void Uninitialize()
	{
		if (Singleton<T>._instance != null)
		{
			// The instance is kept, so Instance afterwards returns the same object, and a later
			// Initialize runs OnInitialize on it again.
			Singleton<T>._instance.OnUninitialize();
		}
	}
	
	public void Update(float deltaTime)
	{
		// Update, LateUpdate and FixedUpdate only forward to the virtual hooks that derived
		// singletons override.
		this.OnUpdate(deltaTime);
	}
	
	public void LateUpdate(float deltaTime)
	{
		this.OnLateUpdate(deltaTime);
	}
	
	public void FixedUpdate(float fixedDeltaTime)
	{
		this.OnFixedUpdate(fixedDeltaTime);
	}
	
	protected virtual void OnInitialize()
	{
	}
	protected virtual void OnUninitialize()
	{
	}
	
	protected virtual void OnUpdate(float deltaTime)
	{
	}
	
	protected virtual void OnLateUpdate(float deltaTime)
	{
	}
	
	protected virtual void OnFixedUpdate(float fixedDeltaTime)
	{
	}
}
