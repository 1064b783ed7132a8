/*
 * A clickable product icon: SetUid shows the sprite for a resource uid and toggles the looping
 * effect, a click hands collection to the owning factory, and Collect releases the sprite and
 * destroys the object.
 */
using UnityEngine;

public class Product : MonoBehaviour 
{
    [HideInInspector] public Factory MotherFactory;

    public int m_Uid = 1;

    public void SetUid(int arg_Uid, bool arg_Effct = true)
    {
        m_Uid = arg_Uid;

        UISprite _Image = ObjectFinder.Seek(gameObject, "Image").GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSprite(_Image, AssetResourcePool.AtlasType.RESOURCE, arg_Uid, true);
        // Held as non-disposable while shown; Collect sets it back to disposable before destroying
        // the object.
        Undisposables.m_ResourcePool.SetSpriteDisposable(_Image, false);

        ObjectFinder.Seek(gameObject, "LoopImg").SetActive(arg_Effct);
    }

    public void SetEffect(bool arg_Effct)
    {
        ObjectFinder.Seek(gameObject, "LoopImg").SetActive(arg_Effct);
    }

    public void Onclick_Store()
    {
        MotherFactory.CollectProduct();
    }

    public void Collect()
    {
        UISprite _Image = ObjectFinder.Seek(gameObject, "Image").GetComponent<UISprite>();
        Undisposables.m_ResourcePool.SetSpriteDisposable(_Image, true);

        Destroy(gameObject);
    }
}
