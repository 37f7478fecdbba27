// Stand-in for Corgi Engine's PersistentSingleton<T>: one T that lives across scene loads; a later copy destroys itself.
using UnityEngine;

public class PersistentSingleton<T> : MonoBehaviour where T : Component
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
		if (_instance == null)
		{
			_instance = this as T;
		}
		if (_instance == this)
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
