/*
 * Runs the production popup for one factory building. Initialize must run first because it binds
 * the menu and queue children that the other methods use. Show(Factory) stores the factory,
 * switches the map UI into factory mode, raises the building's draw order, fills the title from
 * the local database, opens the queue, shows the menu one frame later and then plays the popup.
 * Hide calls Exit, which puts the map UI and draw order back, so it needs a factory from an
 * earlier Show(Factory).
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class rootview_Factory : View
{
	private GameObject			Blocker		= null;
	private ctl_ProduceQueue	Queue		= null;
	private view_FactoryMenu	Menu		= null;
	private Factory				factory		= null;

	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		// Runs after base.Show, so the value set by the base class is replaced here.
		m_Prefab = true;
		GetComponent<Animator>().SetTrigger("Popup");
		// 원래 보여주던 자리로 보여줌.
		Menu.transform.position = new Vector3(440f, 40f);

		ObjectFinder.Seek(gameObject, "Root").GetComponent<TweenAlpha>().PlayForward();
	}

	public override void Hide()
	{
		ObjectFinder.Seek(gameObject, "Root").GetComponent<TweenAlpha>().PlayReverse();
		Exit();
		Menu.Hide();
		base.Hide();
	}

	public override void Initialize(bool arg_ApplySub = false)
	{
		Menu	=	ObjectFinder.Seek(gameObject, "Root", "view_item_list").GetComponent<view_FactoryMenu>();
		Queue	=	ObjectFinder.Seek(gameObject, "Root", "view_product_queue").GetComponent<ctl_ProduceQueue>();

		Queue.Initialize();
		Menu.Initialize(this);
	}

	public void	Show(Factory factory)
	{
		Transform	cam = GameObject.Find("cam_Main").transform;

		this.factory = factory;
		VirtualUI.SetFactoryVUI(true);
		MapManager.EnableQuestButton(false, true);

		ObjectFinder.Seek(factory.gameObject, "Products").SetActive(true);
		MandrakeManager.SetActiveQuestIcon(false);
		// 24500 lifts the building's animation above ordinary map sprites while the popup is open;
		// Exit recomputes the normal value.
		factory.m_go_AniClip.GetComponent<Renderer>().sortingOrder	=	24500;

		// Reads only the name column of the row whose uid matches this factory, and the callback
		// writes it into the title label.
		SQLiteQuery	qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", factory.m_Info.m_UID), false, "name");

		QueryBuilder.ConvinientBlock	(qr,
			() =>
			{
				ObjectFinder.Seek(gameObject, "Root", "view_Title", "lbl_Normal_Name").GetComponent<UILabel>().text = qr.GetString("name");
			}
		);

		Queue.Show(factory);
		// The menu is filled one frame after the queue is shown, not in the same call.
		StartCoroutine(co_ShowSubMenu());

		Show();
	}

	public	void	AddQueueItem(int arg_Uid)
	{
		Queue.AddQueueItem(arg_Uid);
		Menu.Refresh();
	}

	public	void	CompleteItem()
	{
		Queue.CompleteItem();
	}

	public	void	CollectItem()
	{
		Queue.CollectItem();
	}

	public	void	Exit()
	{
		VirtualUI.SetFactoryVUI(false);
		MapManager.EnableQuestButton(true, true);
		Collider2D				LandCollider = ObjectFinder.Seek(factory.gameObject, "LandCollider").GetComponent<BoxCollider2D>();
		// Lower buildings draw in front. Example: y 2.0 and offset 0.4 give 2.0 + 0.3 = 2.3, the
		// cast makes 2, and negating and multiplying by 10 gives -20, so the order becomes 4480.
		int						nRenderOrder = -(int)(LandCollider.transform.position.y + (LandCollider.offset.y * 0.75f)) * 10;
		ObjectFinder.Seek(factory.gameObject, "AniClip").GetComponent<Renderer>().sortingOrder	=	nRenderOrder + 4500;
	}

	public	void	ExpandSlot()
	{
		Queue.ExpandSlot();
	}

	public	void	OnEnter_Produce()
	{
		factory.TintBuilding(true);
	}

	public	void	OnExit_Produce()
	{
		factory.TintBuilding(false);
	}
	
	public	void	Onclick_ExpandSlot()
	{
		Queue.Onclick_ExpandSlot(true);
	}

	public	void	OnClick_Produce()
	{
		// Queues whatever item the menu last recorded as clicked.
		factory.AddQueueItem(Menu.prop_ClickedItem);
	}

	private	IEnumerator	co_ShowSubMenu()
	{
		yield return null;
		Menu.Show(factory.m_Info.m_UID, false);
	}
}
