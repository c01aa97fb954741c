/*
 * Holds the PlayerPrefs key names and music resource paths that other scripts read, on an object
 * kept across scene loads.
 */
using UnityEngine;

public class KeyHolder : Singleton<KeyHolder> 
{
	public string savedLevel = "SavedLevel";
	public string musicMuted = "MusicMuted";
	public string soundMuted = "SoundMuted";
	public string mainThemePath = "Audio/Music/time_mainTheme";
	public string gameplayThemePath = "Audio/Music/time_gameplayTheme";

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
