/*
 * Shows one factory in the map editor list. It names the cell, loads the factory's Spine skeleton,
 * and passes hover and click to m_Contents with the FACTORY type. The name is rebuilt only when
 * m_Uid still differs from the new uid after the base call, but the animation reloads on every
 * SetUid.
 */
using UnityEngine;
using Spine.Unity;

public class view_MapEditor_FactoryUnit : view_MapEditor_Unit
{
    public view_MapEditor_FactoryUnit()
    {
    }
    public override void SetUid(int arg_Uid)
    {
        base.SetUid(arg_Uid);

        if (m_Uid != arg_Uid)
        {
            m_Uid = arg_Uid;
            SetName();
        }

		ChangeAni ();
	}

	protected override void ShowTooltip()
    {
        m_Contents.ShowTooltip(BuildingType.FACTORY, m_Uid);
    }

    protected override void HideTooltip()
    {
        m_Contents.HideTooltip();
    }

	protected override void Click()
	{
		m_Contents.GenerateItem (BuildingType.FACTORY, m_Uid);
	}

	private void SetName()
    {
        GameObject obj = ObjectFinder.Seek(base.gameObject, new string[]
			{
				"[name]",
				"lbl_name"
			});
		obj.GetComponent<UILabel>().text = DBWrapper.GetFactoryName(m_Uid);
    }

    private void ChangeAni()
    {
        SkeletonAnimation sa = ObjectFinder.Seek(base.gameObject, new string[]
			{
				"spine_obj"
			}).GetComponent<SkeletonAnimation>();
        sa.skeletonDataAsset = null;
        // The uid picks the data asset inside factories.unity3d. For example, uid 3 gives
        // fac_3_SkeletonData. The "normal" animation is set in the callback given to SetDataAsset,
        // not right after this call.
        Undisposables.m_ResourcePool.SetDataAsset(sa, "factories.unity3d", string.Format("fac_{0}_SkeletonData", m_Uid), delegate
        {
            sa.AnimationName = "normal";
        });
    }
}
