using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the message boxes (prefabs under Resources/Prefabs/MessageBoxes/) on the "UI" root.
/// One confirm window waits for an answer at a time: the next one is shown when it is answered or closed (MboxClosed).
/// </summary>
public class MessageBoxManager
{
	public enum Type
	{
		CONFIRM,	// OK and cancel
		CHECK,		// OK only
		CONFIRM_BOTTOM,	// OK and cancel with their own texts
	}

	const string PREFAB_PATH = "Prefabs/MessageBoxes/";

	static bool m_Waiting = false;
	static Queue<System.Action> m_queue_Waiting = new Queue<System.Action>();

	// arg_OnEnd: [0] OK, [1] cancel
	public static void ShowMessageBox(Type arg_Type, string arg_Message, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd)
	{
		Open(arg_Type, arg_Message, arg_OnEnd, null);
	}

	// confirm window whose OK and cancel buttons read arg_OkText and arg_CancelText
	public static void ShowMessageBox(Type arg_Type, string arg_Message, string arg_OkText, string arg_CancelText, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd)
	{
		Open(arg_Type, arg_Message, arg_OnEnd, delegate(mbox_Window_Confirm arg_Box)
		{
			arg_Box.SetOkText(arg_OkText);
			arg_Box.SetCancelText(arg_CancelText);
		});
	}

	public static void ShowSimpleCheckBox(string arg_Message)
	{
		Open(Type.CHECK, arg_Message, new List<mbox_Window_Confirm.OnEndDelegate>(), null);
	}

	// confirm window with the price to pay; the window (null while it waits for another one)
	public static GameObject ShowResourceConfirmBox(CostType arg_Type, string arg_Message, int arg_Amount, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd)
	{
		mbox_Window_Confirm box = Open(Type.CONFIRM, arg_Message, arg_OnEnd, delegate(mbox_Window_Confirm arg_Box)
		{
			ObjectFinder.Seek(arg_Box.gameObject, "view_mbox", "lbl_Background_Resource").SetActive(true);
			arg_Box.SetResourceType(arg_Type);
			arg_Box.SetResourceAmount(arg_Amount);
		});
		return box != null ? box.gameObject : null;
	}

	static mbox_Window_Confirm Open(Type arg_Type, string arg_Message, List<mbox_Window_Confirm.OnEndDelegate> arg_OnEnd, System.Action<mbox_Window_Confirm> arg_Setup)
	{
		if (m_Waiting)
		{
			m_queue_Waiting.Enqueue(delegate() { Open(arg_Type, arg_Message, arg_OnEnd, arg_Setup); });
			return null;
		}

		mbox_Window_Confirm box = Create<mbox_Window_Confirm>("mbox_Window_Confirm", arg_Message);
		if (box == null)
			return null;
		m_Waiting = true;

		mbox_Window_Confirm.OnEndDelegate onOK = arg_OnEnd != null && arg_OnEnd.Count > 0 ? arg_OnEnd[0] : null;
		mbox_Window_Confirm.OnEndDelegate onCancel = arg_OnEnd != null && arg_OnEnd.Count > 1 ? arg_OnEnd[1] : null;
		box.SetText(arg_Message);
		box.SetOnConfirm(delegate() { Answered(onOK); });
		box.SetOnCancel(delegate() { Answered(onCancel); });
		GameObject cancel = ObjectFinder.Seek(box.gameObject, "view_mbox", "btn_Text_Cancel");
		if (cancel != null)
			cancel.SetActive(arg_Type != Type.CHECK);
		GameObject resource = ObjectFinder.Seek(box.gameObject, "view_mbox", "lbl_Background_Resource");
		if (resource != null)
			resource.SetActive(false);
		if (arg_Setup != null)
			arg_Setup(box);
		return box;
	}

	public static void ShowToastMessageBox(string arg_Message)
	{
		mbox_Toast toast = Create<mbox_Toast>("mbox_Toast", arg_Message);
		if (toast != null)
			toast.SetText(arg_Message);
	}

	// town hall level-up window; arg_OnEnd runs when it is closed
	public static void ShowTownHallUpgradeBox(int arg_Level, mbox_TownHallUpgradeComplete.OnEndDelegate arg_OnEnd)
	{
		mbox_TownHallUpgradeComplete box = Create<mbox_TownHallUpgradeComplete>("mbox_TownHallUpgradeComplete", string.Format("(town hall level {0})", arg_Level));
		if (box == null)
			return;
		box.SetOnConfirm(arg_OnEnd);
		box.SetLevel(arg_Level);
	}

	public static mbox_Reward ShowRewardBox()
	{
		mbox_Reward box = Create<mbox_Reward>("mbox_Reward", "(reward)");
		if (box != null)
			box.Show();
		return box;
	}

	// a confirm window has finished hiding: show the next one if none is waiting
	public static void MboxClosed()
	{
		ShowNext();
	}

	static void Answered(mbox_Window_Confirm.OnEndDelegate arg_OnEnd)
	{
		m_Waiting = false;
		if (arg_OnEnd != null)
			arg_OnEnd();
		ShowNext();
	}

	static void ShowNext()
	{
		if (!m_Waiting && m_queue_Waiting.Count > 0)
			m_queue_Waiting.Dequeue()();
	}

	static T Create<T>(string arg_PrefabName, string arg_Message) where T : Component
	{
		GameObject prefab = Resources.Load(PREFAB_PATH + arg_PrefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogWarning(string.Format("[MessageBox] {0} (no prefab {1}{2})", arg_Message, PREFAB_PATH, arg_PrefabName));
			return null;
		}

		GameObject box = (GameObject)Object.Instantiate(prefab);
		box.name = arg_PrefabName;
		GameObject ui = GameObject.Find("UI");
		if (ui != null)
			box.transform.SetParent(ui.transform, false);
		box.SetActive(true);
		return box.GetComponent<T>();
	}
}
