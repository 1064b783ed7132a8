using UnityEngine;

using VELROVIK;

public class SceneManager_Logo : MonoBehaviour 
{
	void Start () 
	{
		switch(Application.systemLanguage.ToString())
		{
		case "Korean":		UserInfoManager.m_Language = LanguageTypes.KOR;		break;
		default:			UserInfoManager.m_Language = LanguageTypes.ENG;		break;
		}
		
		Invoke("NextScene", 3.5f);
	}
	
	void NextScene() 
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("1_Update");
	}
}
