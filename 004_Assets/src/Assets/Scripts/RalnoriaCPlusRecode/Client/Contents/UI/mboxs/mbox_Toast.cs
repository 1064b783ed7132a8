/*
 * Shows a toast text using the show trigger, and the Hide coroutine fires the hide trigger after 2
 * seconds. EndAnimation destroys the box.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class mbox_Toast : View
{
	public void SetText(string arg_Text)
	{
		ObjectFinder.Seek(gameObject, "view_toast", "lbl").GetComponent<UILabel>().text = arg_Text;
		GetComponent<Animator>().SetTrigger("show");
		StartCoroutine(Hide());
	}
	
	public void Onclick_Close()
	{
		StopCoroutine(Hide());
		GetComponent<Animator>().SetTrigger("hide");
	}
	
	public void EndAnimation()
	{
		Destroy(gameObject);
	}
	
	IEnumerator Hide()
	{
		yield return new WaitForSeconds(2.0f);
		Onclick_Close();
	}
}
