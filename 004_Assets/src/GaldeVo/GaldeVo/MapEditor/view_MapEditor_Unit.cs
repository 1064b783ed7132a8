/*
 * Base class for map editor list entries. While m_Initialized is false, SetUid runs Initialize,
 * which finds the contents view and resource pool. It also points the sibling
 * MapEditor_UnitController's press, release and click callbacks at virtual handlers that do
 * nothing here.
 */
using UnityEngine;

public class view_MapEditor_Unit : MonoBehaviour
{
    protected int m_Uid;

    protected bool m_Initialized;
    protected view_Contents m_Contents;
    protected AssetResourcePool m_ResourcePool;

    public virtual void SetUid(int arg_Uid)
    {
        if (!m_Initialized)
        {
            Initialize();
        }
    }

    protected virtual void Initialize()
    {
        m_Contents = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor", "view_Contents").GetComponent<view_Contents>();
        m_ResourcePool = Undisposables.m_ResourcePool;        
        // Requires a MapEditor_UnitController on the same GameObject; without one GetComponent
        // returns null and these assignments throw.
        GetComponent<MapEditor_UnitController>().m_OnSuccessPress = ShowTooltip;
        GetComponent<MapEditor_UnitController>().m_OnRelease = HideTooltip;
        GetComponent<MapEditor_UnitController>().m_OnClick = Click;
    }

    protected virtual void ShowTooltip() { }
    protected virtual void HideTooltip() { }
    protected virtual void Click() { }
}
