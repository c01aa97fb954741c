using UnityEngine;

/// <summary>
/// Gives each controller its scene's live object as Instance. The object found is kept until it is
/// destroyed; Instance is null where the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
