/*
 * Lazy singleton: the first Instance access caches an existing T found in the scene, or creates a
 * GameObject named after T, keeps it across scene loads and adds T to it.
 */
using UnityEngine;

/// <summary>
/// シングルトンのMonoBehaviour
/// シーンにあるTを返す。なければTの名前のGameObjectを作ってTを付ける（作ったものはシーンを移っても残す）
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
