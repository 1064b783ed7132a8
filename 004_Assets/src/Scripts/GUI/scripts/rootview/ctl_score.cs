using UnityEngine;

/// <summary>
/// Shows a score of up to four digits as sprites in children 0 to 3, thousands first. Leading zero
/// digits are hidden and the group is shifted left. Example: 345 shows children 1 to 3 with sprites
/// 3, 4, 5 at x = -40. Scores of 10000 or more keep only their last four digits.
/// </summary>
public class view_score : MonoBehaviour
{
	public void SetScore(int score, bool red)
	{
		transform.GetChild(0).gameObject.SetActive(score >= 1000);
		transform.GetChild(1).gameObject.SetActive(score >= 100);
		transform.GetChild(2).gameObject.SetActive(score >= 10);

		transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("number_{0}_{1}", (red) ? "red" : "normal", score % 10000 / 1000);
		transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("number_{0}_{1}", (red) ? "red" : "normal", score % 1000 / 100);
		transform.GetChild(2).GetComponent<UISprite>().spriteName = string.Format("number_{0}_{1}", (red) ? "red" : "normal", score % 100 / 10);
		transform.GetChild(3).GetComponent<UISprite>().spriteName = string.Format("number_{0}_{1}", (red) ? "red" : "normal", score % 10);

		// Each hidden leading digit moves the group 40 units left, so a single digit sits at -120.
		var pos = (score >= 1000) ? 0 : (score >= 100) ? -40 : (score >= 10) ? -80 : -120;
		transform.localPosition = new Vector2(pos, 50);

		GetComponent<Animator>().SetTrigger("pop");
	}
}
