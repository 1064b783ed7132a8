/*
 * Shows up to five required-material icons fanned in an arc and lets the player drag them together
 * onto TargetCollider. SetItem fills the slots, then Appear colours and lays out the icons, adds
 * one collider per icon and unlocks Update. Presses and drags move the icons toward the pointer
 * and fire onEnter or onExit as it crosses TargetCollider. Releasing fires onExit, plus onDrop
 * when still inside, and the icons ease back to rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ctl_DragMaterials : MonoBehaviour
{
	[HideInInspector]
	public int			depthBefore = 0;
	[HideInInspector]
	public int			baseDepth = 0;
	[HideInInspector]
	public int[]		depthNumbers;

	/// <summary>
	/// 드래그 대상이 될 아이템 정보
	/// </summary>
	public GameObject[]	items;

	public Collider2D	TargetCollider;

	public float		DragSpeed = 10.0f;

	/// <summary>
	/// While true, Update does nothing; it starts true so icons stay still until Appear clears it,
	/// and Hide sets it again.
	/// </summary>
	private bool		changing = true;

	/// <summary>
	/// Appear resets this to true, then clears it if any shown item lacks materials; while false,
	/// dragging over TargetCollider never fires onEnter.
	/// </summary>
	public bool			active = true;


	private bool		itemClicked = false;
	private bool		emptyClicked = false;
	private bool		recovering = false;
	private bool		enter = false;
	private bool		exit = false;
	private bool		drop = false;
	private Vector2		inputPos = Vector2.zero;

	private Vector2 	btnLocalPos = new Vector2(0f, 300.0f);

	private int			NumOfItems = 0;

	/// <summary>
	/// Slot arrays hold five entries, matching the five rows and columns of angles, so the SetItem
	/// index must be 0 to 4.
	/// </summary>
	private int[]		itemUids 			= new int[5]{0, 0, 0, 0, 0};
	private int[]		itemRequirements 	= new int[5]{0, 0, 0, 0, 0};
	/// <summary>
	/// The row is the item count minus one and the column is the item index; e.g. three items sit
	/// at -60, -90 and -120 degrees.
	/// </summary>
	private int[,]		angles = {
		// 아이템 개수에 따라
		{ -90, 0, 0, 0, 0},
		{ -75, -105, 0, 0, 0},
		{ -60, -90, -120, 0, 0},
		{ -40, -75, -105, -140, 0 },
		{ -25, -60, -90, -120, -155 }
	};

    // 드래그 대상 콜라이더 배열
	private Collider2D[]	cols = new Collider2D[5];

	[HideInInspector]
	public List<EventDelegate> onEnter = new List<EventDelegate>();
	[HideInInspector]
	public List<EventDelegate> onExit = new List<EventDelegate>();
	[HideInInspector]
	public List<EventDelegate> onDrop = new List<EventDelegate>();
	[HideInInspector]
	public List<EventDelegate> onCancel = new List<EventDelegate>();

	/// <summary>
	/// 마우스 클릭시 델리게이트
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	private void OnPress(bool state)
	{
		if (state)
		{
			inputPos = UICamera.lastWorldPosition;
			itemClicked = true;
		}
		else
		{
            // A release matters only after a press on this object; it always fires onExit, then
            // onDrop if the pointer was last inside TargetCollider.
            if (itemClicked == false)
                return;
			itemClicked = false;
			recovering = true;
			Exit();
			if (enter)
				Drop();
		}
	}

	/// <summary>
	/// 드래그 델리게이트
	/// </summary>
	/// <param name="delta">Delta.</param>
	private void OnDrag(Vector2 delta)
	{
		if (itemClicked)
		{
			inputPos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
			// Entry is tested against UICamera's last world position, and enter records only
			// transitions, so each crossing fires a single event.
			if (TargetCollider.bounds.Contains(UICamera.lastWorldPosition))
			{
				if (enter == false && active)
				{
					enter = true;
					Enter();
				}
			}
			else
			{
				if (enter)
				{
					enter = false;
					Exit();
				}
			}
		}
	}

    private void OnPress(GameObject go, bool state)
    {
        if (state)
        {
            if (go.Equals(this.gameObject))
            {
                inputPos = UICamera.lastWorldPosition;
                itemClicked = true;
            }
            else
            {
                emptyClicked = true;
            }
        }
        else
        {
            if (emptyClicked)
            {
                emptyClicked = false;
            }

            if (itemClicked == false)
                return;

            itemClicked = false;
            recovering = true;
            Exit();

            if (enter)
                Drop();

        }
    }

	public void SetItem(int index, int uid, int needAmount)
	{
		// Index 0 starts a new set by resetting the count and showing the object, so calling it
		// after higher indexes shrinks the count to 1.
		if (index == 0)
		{
			NumOfItems = 0;
			gameObject.SetActive(true);
		}

		if (NumOfItems < index + 1)
			NumOfItems = index + 1;

		itemUids [index] = uid;
		itemRequirements [index] = needAmount;
	}

	public void Appear()
	{
		active=true;

		for (int i = 0; i < NumOfItems; ++i)
		{
			// 아이템 Info 세팅
			view_FactoryDetailUnit detailView = items[i].GetComponent<view_FactoryDetailUnit>();
			bool enoughMaterials = InventoryManager.GetResourceAmount(itemUids[i]) >= itemRequirements[i];
			detailView.SetFrame(enoughMaterials ? "GlareBlue" : "GlareGray");    //요구치 만족하면 파랑 만족하지 않으면 회색
			detailView.SetColor(Color.white);
			detailView.SetInfo(
				"resourcesicon_" + itemUids[i],
				String.Format("{0}/{1}", InventoryManager.GetResourceAmount(itemUids[i]), itemRequirements[i]),
				enoughMaterials
			);

			active = active && enoughMaterials;//이게 드래그의 enable ture false처럼 씀 활성화/비활성화

		}

		foreach (GameObject item in items)
			item.transform.parent.gameObject.SetActive(false);

		for (int i = 0; i < NumOfItems; ++i)
		{
			int angle = angles[NumOfItems - 1, i];

			items[i].transform.parent.gameObject.SetActive(true);

			items [i].transform.localScale = Vector3.one;
			items[i].transform.localPosition = btnLocalPos;
			// The parent turns by angle and the icon by its negative, so the icon swings around
			// the parent's pivot yet stays upright.
			items[i].transform.localEulerAngles = new Vector3(0.0f, 0.0f, -angle);
			items[i].transform.parent.eulerAngles = new Vector3(0.0f, 0.0f, angle);

			// Each icon gets its own collider on this object, sized to its frame sprite and offset
			// to the icon, so presses on any icon reach OnPress; cols keeps them for removal.
			BoxCollider2D col = gameObject.AddComponent<BoxCollider2D>();
			UISprite sp = ObjectFinder.Seek(items[i], "frame_Normal").GetComponent<UISprite>();
			col.size = new Vector2(sp.width, sp.height);
			col.offset = items[i].transform.position - transform.position;

			cols[i] = col;

			iTween.PunchScale(items[i], iTween.Hash("y", -0.2f, "x", 0.2f, "time", 1.0f, "islocal", true, "easetype", "easeOutCirc"));

		}
		enter = false;
		changing = false;


	}

	public void DestroyColliders()
	{
		for (int i = 0; i < NumOfItems; ++i)
		{
			Destroy(cols[i]);
		}
	}

	public void Hide(string callback)
	{
		changing = true;

		for (int i = 0; i < NumOfItems; ++i)
		{
			Destroy(cols[i]);
			iTween.Stop(items[i].gameObject);

			// Only the first icon's tween sends the callback message to this object, so it runs
			// once; with no items it never runs.
			if (i == 0)
				iTween.ScaleTo(items[i], iTween.Hash("x", 0.5f, "y", 0.5f, "islocal", true, "time", 0.1f, "easetype", "easeInBack", "oncompletetarget", gameObject, "oncomplete", callback));
			else
				iTween.ScaleTo(items[i], iTween.Hash("x", 0.5f, "y", 0.5f, "islocal", true, "time", 0.1f, "easetype", "easeInBack"));
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if (changing)
			return;

		if (itemClicked)
		{
			for (int i = 0; i < NumOfItems; ++i)
			{
				// Each frame covers the fraction deltaTime*DragSpeed of the remaining distance,
				// e.g. 0.016*10 = 0.16 of it.
				items[i].transform.position = Vector2.Lerp(items[i].transform.position, 
					inputPos, 
					Time.deltaTime * DragSpeed);
			}
				
		}
		else if (recovering)
		{
			for (int i = 0; i < NumOfItems; ++i)
			{
				items[i].transform.localPosition = Vector2.Lerp(items[i].transform.localPosition, 
					btnLocalPos, 
					Time.deltaTime * DragSpeed);
				if (Vector2.Distance(items[i].transform.localPosition, new Vector2(-150.0f, 0.0f)) < 1.0f)
				{
					recovering = false;
					items[i].transform.localPosition = btnLocalPos;
				}
			}
		}
	}

	void Enter()
	{
		foreach (EventDelegate item in onEnter)
			item.Execute();
	}
	void Exit()
	{
		foreach (EventDelegate item in onExit)
			item.Execute();
	}
	void Drop()
	{
		foreach (EventDelegate item in onDrop)
			item.Execute();
	}

	void Cancel()
	{
		foreach (EventDelegate item in onCancel)
			item.Execute();

		gameObject.SetActive(false);
	}
}
