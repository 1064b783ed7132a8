/*
 * Sets up a lobby screen and later tears it down. Awake reads dev settings to pick an environment
 * tag, finds the name, dialogue and version labels under this object, fills in the version text,
 * spawns a background animation prefab as a child and assigns a helper illustration texture. Start
 * fills the name label, and NextDialogue swaps the dialogue text by id. ReleseObject removes the
 * spawned animation and clears the illustration texture, so it depends on Awake having created
 * them.
 */
using System;
using UnityEngine;

public class rootview_CharLobby : MonoBehaviour
{
    private UILabel m_MandName;

    private UILabel m_MandDialogue;

    private UILabel m_ClientVer;

    private UILabel m_ContentsVer;

    private DevSettingsSO m_DevSettings;

    private void Awake()
    {
        string text = string.Empty;
        m_DevSettings = (Resources.Load("DevSettings/DevSettings") as DevSettingsSO);
        // Only PRIVATE and TEST set a tag; any other ConnectTo value leaves text empty, so the
        // client label shows a double space before the version.
        switch (m_DevSettings.m_ConnectTo)
        {
        case DevSettingsSO.ConnectTo.PRIVATE:
            text = "Dev";
            break;
        case DevSettingsSO.ConnectTo.TEST:
            text = "Test";
            break;
        }
        // The name and dialogue labels are searched under the Illust child, while the version
        // labels are searched from this object's root.
        GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[1]
        {
            "Illust"
        });
        m_MandName = ObjectFinder.Seek(gameObject, new string[1]
        {
            "lbl_Normal_Name"
        }).GetComponent<UILabel>();
        m_MandDialogue = ObjectFinder.Seek(gameObject, new string[1]
        {
            "lbl_Normal_Comment"
        }).GetComponent<UILabel>();
        m_ClientVer = ObjectFinder.Seek(base.gameObject, new string[1]
        {
            "lbl_Normal_Client"
        }).GetComponent<UILabel>();
        m_ContentsVer = ObjectFinder.Seek(base.gameObject, new string[1]
        {
            "lbl_Normal_Content"
        }).GetComponent<UILabel>();
        m_ClientVer.text = string.Format("Client version {0} {1}", text, Application.version);
        m_ContentsVer.text = string.Format("Contents version {0}", GameSettings.contents_version);
        DebugHelper.Log("@@ GameSettings.contents_version = " + GameSettings.contents_version);
        // Unity names the instantiated copy with a "(Clone)" suffix, which is the name
        // ReleseObject looks up to find it again.
        GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BackAnimation"));
        gameObject2.transform.SetParent(base.gameObject.transform);
        ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Illust",
            "img_Common1_Helper"
        }).GetComponent<UITexture>().mainTexture = (Resources.Load("Textures/001_tealeaf", typeof(Texture)) as Texture);
    }

    private void Start()
    {
        // Start runs after Awake, so m_MandName is already resolved here.
        m_MandName.text = TextConvertor.Load(60);
    }

    public void ReleseObject()
    {
        LoadingMonitor.Activate();
        GameObject gameObject = ObjectFinder.Seek(base.gameObject, new string[1]
        {
            "BackAnimation(Clone)"
        });
        // Each child has its material and skeleton data cleared before the whole animation object
        // is destroyed.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().material = null;
            gameObject.transform.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = null;
            UnityEngine.Object.DestroyImmediate(gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().material, true);
        }
        // Passing true lets DestroyImmediate destroy asset objects as well as scene objects.
        UnityEngine.Object.DestroyImmediate(gameObject, true);
        ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Illust",
            "img_Common1_Helper"
        }).GetComponent<UITexture>().mainTexture = null;
        Resources.UnloadAsset(ObjectFinder.Seek(base.gameObject, new string[2]
        {
            "Illust",
            "img_Common1_Helper"
        }).GetComponent<UITexture>().mainTexture);
    }

    public void NextDialogue(int num)
    {
        // num is passed straight to TextConvertor.Load as a text id.
        m_MandDialogue.text = TextConvertor.Load(num);
    }
}
