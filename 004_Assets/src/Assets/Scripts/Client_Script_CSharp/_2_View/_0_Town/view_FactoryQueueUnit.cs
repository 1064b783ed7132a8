/*
 * Drives one production queue slot through two child states: [on_enable] shows a product icon and
 * [on_disable] shows an empty slot with a number label. A slot with both children off counts as
 * not expanded. Move fires the animator trigger, slides the slot 130 units left with a coroutine
 * and then calls the caller's callback. The methods are virtual so the centre-slot subclass can
 * replace them.
 */
using UnityEngine;
using System.Collections;

public class view_FactoryQueueUnit : MonoBehaviour
{
    public delegate void OnEndMove();
    private OnEndMove m_OnEndMove;
    /// <summary>
    /// Set to true only by SetUid, and cleared by Clear and Expanded.
    /// </summary>
    private bool m_ProductOn;

    // Interface methods

    public virtual void SetUid(int arg_UID)
    {
        m_ProductOn = true;
        ObjectFinder.Seek(gameObject, "[on_disable]").SetActive(false);
        ObjectFinder.Seek(gameObject, "[on_enable]").SetActive(true);

        UISprite sprite_icon = ObjectFinder.Seek(gameObject, "[on_enable]", "img_resource").GetComponent<UISprite>();
        AssetResourcePool pool = Undisposables.m_ResourcePool;
        pool.SetSprite(sprite_icon, AssetResourcePool.AtlasType.RESOURCE, arg_UID);
    }

    public virtual void SetText(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "[on_disable]", "lbl_number").GetComponent<UILabel>().text = arg_Text;
    }

    public virtual void Add(int arg_UID)
    {
        SetUid(arg_UID);
        GetComponent<Animator>().SetTrigger("Add");
    }

    public virtual void Clear()
    {
        m_ProductOn = false;
        ObjectFinder.Seek(gameObject, "[on_disable]").SetActive(true);
        ObjectFinder.Seek(gameObject, "[on_enable]").SetActive(false);
    }

    public virtual void Expanded(bool arg_Active)
    {
        m_ProductOn = false;
        ObjectFinder.Seek(gameObject, "[on_disable]").SetActive(arg_Active);
        ObjectFinder.Seek(gameObject, "[on_enable]").SetActive(false);
    }

    public virtual void Move(OnEndMove arg_OnEndMove)
    {
        m_OnEndMove = arg_OnEndMove;
        GetComponent<Animator>().SetTrigger("Move");
        StartCoroutine(co_Move());
    }

    public void Expand()
    {
        Expanded(true);
        GetComponent<Animator>().SetTrigger("Expand");
    }

    /// <summary>
    /// A slot counts as expanded when either state child is active, whether or not it holds a
    /// product.
    /// </summary>
    public bool ExpandedSlot()
    {
        return ObjectFinder.Seek(gameObject, "[on_enable]").activeSelf ||
            ObjectFinder.Seek(gameObject, "[on_disable]").activeSelf;
    }

    public bool ProductOnSlot()
    {
        return m_ProductOn;
    }

    // Coroutine methods

    private IEnumerator co_Move()
    {
        Vector2 startPos = transform.localPosition;

        // The check runs before each step, so the slot can pass the target by up to one step's
        // distance.
        while (transform.localPosition.x > startPos.x - 130f)
        {
            yield return null;
            // Moves 260 units per second, so 130 units takes about half a second; at 60 fps each
            // step is about 4.3 units.
            transform.localPosition -= new Vector3(130f * Time.deltaTime * 2f, 0f);
        }

        if (m_OnEndMove != null)
            m_OnEndMove();
    }
}
