/*
 * Drives the lobby's character panel. Awake loads a JSON dialogue resource chosen by language,
 * collects the looping lines, finds the name and comment labels, and attaches a background
 * animation and helper texture. Start shows the name and starts a coroutine that shows a new line
 * every three seconds. Clicks advance the same shared index. ReleseObject removes what Awake
 * attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using VELROVIK;

public class rootview_Lobby : MonoBehaviour
{
    private UILabel m_MandName;
    private UILabel m_MandDialogue;
    private JSONNode m_Data = new JSONNode();
    List<string> m_Dialogue = new List<string>();
    int num;

    void Awake()
    {
        // Stays empty for languages other than the two handled, giving the path "Dialogue/".
        string language = string.Empty;
        switch (UserInfoManager.m_Language)
        {
            case LanguageTypes.ENGLISH:
                language = "Dialogue_en";
                break;
            case LanguageTypes.KOREA:
                language = "Dialogue_kr";
                break;
        }

        TextAsset dia = Resources.Load(string.Format("Dialogue/{0}", language)) as TextAsset;
        m_Data = JSON.Parse(dia.text);

        var target = ObjectFinder.Seek(gameObject, new string[] { "Illust" });
        m_MandName = ObjectFinder.Seek(target, new string[] { "lbl_Normal_Name" }).GetComponent<UILabel>();
        m_MandDialogue = ObjectFinder.Seek(target, new string[] { "lbl_Normal_Comment" }).GetComponent<UILabel>();

        // Only keys LoopDialogue_0 to LoopDialogue_9 are read, and empty ones are skipped, so keys
        // 0, 1 and 3 yield a three-line list with no gap.
        for (int i = 0; i < 10; i++)
        {
            if (m_Data["LoopDialogue_" + i] != string.Empty)
            {
                m_Dialogue.Add(m_Data["LoopDialogue_" + i]);
            }
        }

        // The clone keeps Unity's default "(Clone)" name, which ReleseObject searches for.
        GameObject backAnim = (GameObject)Instantiate(Resources.Load("Prefabs/BackAnimation"));
        backAnim.transform.SetParent(gameObject.transform);

		ObjectFinder.Seek(gameObject, new string[] { "Illust", "img_Common1_Helper" }).GetComponent<UITexture>().mainTexture=Resources.Load("Textures/001_tealeaf",typeof(Texture)) as Texture;
    }

    // Use this for initialization
    void Start()
    {
        m_MandName.text = m_Data["mandname"];
        StartCoroutine(LoopDialogue());
    }

    IEnumerator LoopDialogue()
    {
        while (true)
        {
            // num is shared with onClick_Dialougue, so a click also moves where this loop
            // continues.
            m_MandDialogue.text = m_Dialogue[num];

            yield return new WaitForSeconds(3);

            num++;

            // Wraps after the last line: with three lines, num runs 0, 1, 2, 0.
            if (num > m_Dialogue.Count - 1)
            {
                num = 0;
            }
        }
    }

    public void onClick_Dialougue()
    {
        num++;

        if (num > m_Dialogue.Count - 1)
        {
            num = 0;
        }

        m_MandDialogue.text = m_Dialogue[num];
    }

    public void ReleseObject()
    {
        GameObject target = ObjectFinder.Seek(gameObject, new string[] { "BackAnimation(Clone)" });
        // Destroys at once rather than at frame end; the true flag also permits destroying assets.
        DestroyImmediate(target, true);

		UITexture helper = ObjectFinder.Seek(gameObject, new string[] { "Illust", "img_Common1_Helper" }).GetComponent<UITexture>();
		Texture texture = helper.mainTexture;
		helper.mainTexture=null;
		// The label drops its reference first so the texture from Awake can be unloaded.
		if (texture != null) Resources.UnloadAsset(texture);
    }

    public void onComplete_Animation()
    {
        ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "SceneManager" }).GetComponent<SceneManager_Update>().LoadNextScene();
    }

    public void Animate()
    {
        GetComponent<Animator>().SetTrigger("Animate");
    }
}
