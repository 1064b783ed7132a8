/*
 * Sets the language to Korean when the system language is Korean, else English, then loads the
 * 1_Update scene after 3.5 seconds.
 */
using UnityEngine;

using VELROVIK;

public class SceneManager_Logo : MonoBehaviour 
{
	void Start () 
	{
		switch(Application.systemLanguage.ToString())
		{
		case "Korean":		UserInfoManager.m_Language = LanguageTypes.KOREA;		break;
		default:			UserInfoManager.m_Language = LanguageTypes.ENGLISH;		break;
		}
		
		Invoke("NextScene", 3.5f);
	}
	
	void NextScene() 
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("1_Update");
	}
}
