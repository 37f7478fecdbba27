// Stand-in for Corgi Engine's PersistentHumbleSingleton<T>: one T that lives across scene loads; a newer copy replaces the older one.
using UnityEngine;

public class PersistentHumbleSingleton<T> : MonoBehaviour where T : Component
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject singletonObject = new GameObject(typeof(T).Name);
					_instance = singletonObject.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(_instance.gameObject);
		}
		_instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
