/*
 * The centre queue slot draws its product icon on img_icon and plays that icon's animator for Add
 * and Clear. Its Move calls the callback at once and does not move the slot, and its Expanded does
 * nothing. None of its overrides change the inherited product flag.
 */
using UnityEngine;

public class view_FactoryQueueUnit_Center : view_FactoryQueueUnit
{
	public override void SetUid(int arg_UID)
	{
		UISprite sprite_icon = ObjectFinder.Seek(gameObject, "img_icon").GetComponent<UISprite>();
		AssetResourcePool pool = Undisposables.m_ResourcePool;
		pool.SetSprite(sprite_icon, AssetResourcePool.AtlasType.RESOURCE, arg_UID);
	}

	public override void Add(int arg_UID)
	    {
		// The Add trigger fires before the sprite is swapped, in the same frame.
		ObjectFinder.Seek(gameObject, "img_icon").GetComponent<Animator>().SetTrigger("Add");

		SetUid(arg_UID);
	}

	public override void Clear()
	    {
		ObjectFinder.Seek(gameObject, "img_icon").GetComponent<Animator>().SetTrigger("Clear");
	}

	public override void Move(OnEndMove arg_OnEndMove)
	{
		arg_OnEndMove();
	}

	public override void Expanded(bool arb_Active)
	{
	}
}
