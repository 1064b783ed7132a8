/*
 * Wraps a map building's root GameObject and its House component, and gives subclasses virtual
 * click hooks to override. The confirm step records the house in the user's lists, unless the
 * friend-invite flag on MakeCity_Friend is set. It then hides the handler and sets the draw order
 * and collider depth from the land collider's height on screen.
 */
using UnityEngine;

public class bh_House {
	protected GameObject m_go_Root;
	protected House m_House;

	protected Vector3 m_OriginPos;

	public bh_House(GameObject arg_Root) {
		m_go_Root = arg_Root;
		m_House = arg_Root.GetComponent<House> ();
	}

	public virtual void Update() {
	}
		
	//초기 건설
	public virtual void OnClick_OK() {
		// The list updates run only when MakeCity_Friend's m_FriendInvite is false. The handler
		// hiding and sorting below run in every case.
		if (ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite == false)
        {
            if (UserInfoManager.m_MandList.Exists(x => x.HouseId == m_House.m_Info.HouseId) == false)
            {
                // A HouseId joins m_NewMandList and raises the new-item icons only when it is in
                // neither list. So the icon fires only the first time an id is seen.
                if (UserInfoManager.m_NewMandList.Exists(x => x.HouseId == m_House.m_Info.HouseId) == false)
                {
                    UserInfoManager.m_NewMandList.Add(m_House.m_Info);

                    NewManager.SetNewIcon(NewManager.Type.PLANTBOOK, true);
                    ObjectFinder.Seek(GameObject.Find("Tools"), "Rootview_Methods").GetComponent<rootview_Methods>().IsNew("have_mand");
                }

                // This runs whenever the id was absent from m_MandList, so m_MandList gains no
                // duplicate HouseIds.
                UserInfoManager.m_MandList.Add(m_House.m_Info);

            }
        }

        HideHandeler ();

		BoxCollider2D collider = ObjectFinder.Seek (m_go_Root, "LandCollider").GetComponent<BoxCollider2D> ();

		// collider->sorting
		var temp_Order = -(int)(collider.transform.position.y + collider.offset.y * 0.75f) * 10;

		// Worked example: collider y 12 and offset.y 4 give 12 + 3 = 15, then -(15) * 10 = -150,
		// so the order is 4350. The int cast truncates, so 15.9 would also give 15. Lower
		// positions get higher orders.
		m_House.m_go_AniClip.GetComponent<Renderer> ().sortingOrder = temp_Order + 4500;
		// The z is the negated order, 150 in the example, so buildings drawn in front also sit
		// nearer in z.
		m_House.m_go_MainCollider.transform.localPosition = new Vector3 (0f, 0f, -temp_Order);
		m_House.m_go_MainCollider_colorized.transform.localPosition = new Vector3(0f, 0f, -temp_Order);
	}

	public virtual void OnClick_MainCollider() {}
	
	public virtual void OnClick_Rotate() {}

	public virtual void OnClick_Quest() {}

	public virtual void OnClick_Cancel() {}

	public virtual void OnClick_Inventory() {}

	public virtual void OnClick_Sell() {}

	public virtual void OnComplete_CamFocus() {}

	//======================================================================

	public void HideHandeler() {
		m_go_Root.GetComponent<House> ().m_go_Handler.GetComponent<Handler>().Hide();
	}

	public void Destory() {
		// The null check lets Destory be called after the root is already gone.
		if (m_go_Root != null) {
			m_go_Root.GetComponent<House> ().m_go_Handler.GetComponent<Handler>().Destory(m_go_Root);
		}
	}


}
