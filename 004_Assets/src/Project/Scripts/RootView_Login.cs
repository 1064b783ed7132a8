/*
 * Handles the login screen buttons. Each SNS button forwards to the SceneManager_Title component
 * found on the "SceneManager" object. Guest login first asks for confirmation and logs in only on
 * OK. Initialized shows or hides the guest button and advances the lobby character's dialogue.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class rootivew_Login : MonoBehaviour
{
	public void Initialized( bool callAccount )
	{
		// When callAccount is true, the guest button is hidden.
		if( callAccount)
		{
			ObjectFinder.Seek( this.gameObject, "view_SNSSelector", "btn_Text_Guest" ).SetActive( false );
		}
		else
		{
			ObjectFinder.Seek( this.gameObject, "view_SNSSelector", "btn_Text_Guest" ).SetActive( true );
		}
		//게스트 로그인 경고창
		ObjectFinder.Seek( transform.parent.gameObject, "rootview_CharLobby" ).GetComponent<rootview_CharLobby>().NextDialogue( 914 );
	}

	public void Onclick_LoginGuest()
	{
		List<mbox_Window_Confirm.OnEndDelegate> v_List = new List<mbox_Window_Confirm.OnEndDelegate>();

		v_List.Add( this.OnClick_OK );
		v_List.Add( this.OnClick_Cancel );

		// Text 1053 is shown with OK and Cancel. OK logs in as guest, and Cancel does nothing.
		MessageBoxManager.ShowMessageBox( MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1053), v_List );
	}

	void OnClick_OK()
	{
		// The scene manager is looked up by name on every click. If no object has that name,
		// GameObject.Find returns null and the call fails.
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Login_Guest();
	}

	void OnClick_Cancel()
	{
	}


	public void Onclick_LoginFacebook()
	{
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Login_FB();
	}

	public void Onclick_LoginGoogle()
	{
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Login_Google();
	}

	public void Onclick_LoginKakao()
	{
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Login_Kakao();
	}

	public void Onclick_LoginNaver()
	{
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Login_Naver();
	}


	public void Onclick_Back()
	{
		GameObject.Find( "SceneManager" ).GetComponent<SceneManager_Title>().Btn_Back();
	}
}
