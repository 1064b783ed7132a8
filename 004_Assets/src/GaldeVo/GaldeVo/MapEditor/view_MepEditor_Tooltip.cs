/*
 * This one component serves two roles. On the tooltip root, Show(type, uid) activates only the
 * group for that building type and passes the uid to the matching child. It then records the type
 * and fires that type's show trigger, and Hide later fires the matching hide trigger. On each
 * child, the virtual Show(uid) runs Initialize while m_Initialized is false and stores the uid for
 * the subclass to render.
 */
using UnityEngine;

public class view_MepEditor_Tooltip : MonoBehaviour
{
    protected AssetResourcePool m_ResourcePool;

    protected bool m_Initialized;
    protected int m_Uid;
    private BuildingType m_CurrentType;

    public void Show(BuildingType arg_Type, int arg_Uid)
    {
        ObjectFinder.Seek(gameObject, "[group_house]").SetActive(arg_Type == BuildingType.HOUSE);
        ObjectFinder.Seek(gameObject, "[group_factory]").SetActive(arg_Type == BuildingType.FACTORY);
        ObjectFinder.Seek(gameObject, "[group_deco]").SetActive(arg_Type == BuildingType.DECO);
		ObjectFinder.Seek(gameObject, "[group_tile]").SetActive(arg_Type == BuildingType.TILE);

        // Indexes children by the enum's numeric value, so the child at position (int)arg_Type
        // must carry a view_MepEditor_Tooltip subclass for that type.
        gameObject.transform.GetChild((int)arg_Type).GetComponent<view_MepEditor_Tooltip>().Show(arg_Uid);
        m_CurrentType = arg_Type;

        // A type outside these four cases still updates m_CurrentType but fires no trigger.
        switch(m_CurrentType)
        {
            case BuildingType.HOUSE:
                GetComponent<Animator>().SetTrigger("house_show");
                break;

            case BuildingType.FACTORY:
                GetComponent<Animator>().SetTrigger("factory_show");
                break;

            case BuildingType.DECO:
                GetComponent<Animator>().SetTrigger("deco_show");
                break;

			case BuildingType.TILE:
				GetComponent<Animator>().SetTrigger("tile_show");
				break;
        }
    }

    public void Hide()
    {
        // Uses the type recorded by the last Show; before any Show, m_CurrentType holds the enum's
        // zero value.
        switch (m_CurrentType)
        {
            case BuildingType.HOUSE:
                GetComponent<Animator>().SetTrigger("house_hide");
                break;

            case BuildingType.FACTORY:
                GetComponent<Animator>().SetTrigger("factory_hide");
                break;

            case BuildingType.DECO:
                GetComponent<Animator>().SetTrigger("deco_hide");
                break;

			case BuildingType.TILE:
				GetComponent<Animator>().SetTrigger("tile_hide");
				break;
        }
    }

    public virtual void Show(int arg_Uid)
    {
        if (!m_Initialized)
        {
            Initialize();
        }

        m_Uid = arg_Uid;
    }

    protected virtual void Initialize()
    {
        m_ResourcePool = Undisposables.m_ResourcePool;
    }
}
