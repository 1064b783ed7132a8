using UnityEngine;

// 탐험 기록 한 줄 (Prefabs/view_SubtitleUnit) : 머리말은 바뀔 때만 보인다.
public class view_SubtitleUnit : MonoBehaviour
{
	public void SetContent(string arg_Title, string arg_Content)
	{
		GameObject title = ObjectFinder.Seek(gameObject, "lbl_title");
		title.SetActive(arg_Title != null);
		title.GetComponent<UILabel>().text = arg_Title;

		ObjectFinder.Seek(gameObject, "lbl_content").GetComponent<UILabel>().text = arg_Content;
	}
}
