/*
 * Caches the icon, nickname label, experience bar and level label in Awake; the level label is
 * searched for under the experience bar. The write-only properties push values straight into these
 * parts, and Level shows 7 as Lv.7.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctl_Widget_UserInfo : MonoBehaviour
{
	UISprite iconSprite;
	UILabel nickNameLabel;
	UIProgressBar expProgress;
	UILabel levelLabel;

	public string IconSpriteName {
		set {	iconSprite.spriteName = value;	}
	}

	public string Nickname {
		set {	nickNameLabel.text = value;	}
	}

	public float Exp {
		set {	expProgress.value = value;	}
	}

	public int Level {
		set {	levelLabel.text = "Lv." + value;	}
	}

	void Awake ()
	{
		iconSprite = ObjectFinder.Seek(gameObject, "icon").GetComponent<UISprite>();
		nickNameLabel = ObjectFinder.Seek(gameObject, "nickname").GetComponent<UILabel>();
		expProgress = ObjectFinder.Seek(gameObject, "exp").GetComponent<UIProgressBar>();
		levelLabel = ObjectFinder.Seek(expProgress.gameObject, "level").GetComponent<UILabel>();
	}
}
