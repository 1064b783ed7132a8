/*
 * Handles the Escape key, which is also the Android back button: with no windows on the
 * ESCWindowCloser stack it shows a quit confirmation, otherwise it calls BackSpaceRemove. In the
 * scene at build index 3 it hides the character while cam_Char is active.
 */
using UnityEngine;

using VELROVIK;
public class globalinputeventhandler : MonoBehaviour
{
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3)
			{

				if(ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Char").activeSelf == true)
				{
					ObjectFinder.Seek(GameObject.Find("Viewport"), "character").SetActive(false);
				}
			}
			if(ESCWindowCloser.PopStack.Count == 0)
			{
				var cancelList = new System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate>();
				cancelList.Add(delegate() {
					Application.Quit();
				});
				// The second delegate shows the character hidden above again, under the same scene
				// and camera checks.
				cancelList.Add(delegate() {
					if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3)
					{


						if(ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Char").activeSelf == true)
						{
							ObjectFinder.Seek(GameObject.Find("Viewport"), "character").SetActive(true);
						}
					}
				});
				
				MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, TextConvertor.Load(1061), TextConvertor.Load(1062), TextConvertor.Load(1063), cancelList);
			}
			else
			{
				ESCWindowCloser.BackSpaceRemove();
			}
		}
	}
}
