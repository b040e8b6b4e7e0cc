/*
 * Keeps a static reference to the most recently awakened T, cleared only when that same instance
 * is destroyed.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T: MonoBehaviour
{
	static T s_instance;

	public static T Instance {
		get
		{
			return s_instance;
		}
	}

	public virtual void Awake()
	{
		s_instance = this as T;
	}

	public virtual void OnDestroy()
	{
		if(s_instance == this)
		{
			s_instance = null;
		}
	}
}
