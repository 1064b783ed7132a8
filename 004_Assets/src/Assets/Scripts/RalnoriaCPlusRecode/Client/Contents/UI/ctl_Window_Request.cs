/*
 * Controls a request window made of a portrait plus a name and comment pair. Initialize looks up
 * these parts and loads their default texts. After that, the setters change the portrait, its
 * color, the name (through titleFormat) and the comment. Appear schedules FlowStart by name
 * through Invoke after WaitForFlow seconds. Disappear deactivates the object at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctl_Window_Request : MonoBehaviour
{
	[HideInInspector]
	public int depthBefore;
	[HideInInspector]
	public int baseDepth;
	[HideInInspector]
	public int[] depthNumbers;
	
	public string titleFormat;
	
	UILabel portraightName;
	UITexture portraitTexture;
	UILabel commentLabel;
	
	int NumOfRewardItem;

	public int ScreenWidth = 1280;
	public float LineFlowSpeed = 1.0f;
	public float LineMarginLeft = 10.0f;
	public float WaitForFlow = 1.0f;
	
	public void Initialize()
	{
		portraitTexture	= ObjectFinder.Seek(gameObject, "portrait").GetComponent<UITexture>();	
		GameObject commentRootObject = ObjectFinder.Seek(gameObject, "comment");
		portraightName = ObjectFinder.Seek(commentRootObject, "lbl_Normal_Name").GetComponent<UILabel>();
		commentLabel = ObjectFinder.Seek(commentRootObject, "lbl_Normal_Comment").GetComponent<UILabel>();
		portraightName.text = TextConvertor.Load(57);
		commentLabel.text = TextConvertor.Load(58);
	}
	
	public void SetPortraitTexture(Texture texture)
	{
		portraitTexture.mainTexture = texture;
		portraitTexture.MakePixelPerfect();
		// Scales the portrait to 720 units tall and keeps its aspect ratio. For example, a texture
		// that is 500 wide and 360 tall after MakePixelPerfect becomes 1000 by 720.
		float scale = 720.0f / portraitTexture.height;
		portraitTexture.height = (int) Mathf.Round(portraitTexture.height * scale);
		portraitTexture.width = (int) Mathf.Round(portraitTexture.width * scale);
	}
	
	public void SetPortraitColor(Color arg_Color)
	{
		portraitTexture.color = arg_Color;
	}
	
	public void SetCommentActive(bool arg_Active)
	{
		commentLabel.gameObject.SetActive(arg_Active);
		portraightName.gameObject.SetActive(arg_Active);
	}

	public void SetCharacterName (string name)
	{
		// titleFormat needs a {0} placeholder to receive the name.
		portraightName.text = string.Format(titleFormat, name);
	}	
	
	public void Appear()
	{
		Invoke("FlowStart", WaitForFlow);
	}
	
	public void Disappear()
	{
		AfterDisappear();
	}
	
	void AfterDisappear()
	{
		gameObject.SetActive(false);
	}
	
	public void SetComment(string comment)
	{
		commentLabel.text = comment;
	}
}
