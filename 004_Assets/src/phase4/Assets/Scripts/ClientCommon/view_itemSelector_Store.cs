/*
 * Runs the store item-selector window, keeping one store resolver for each category: house,
 * factory, deco and tile. Awake builds the resolvers. Show stores the selected ID, registers the
 * window with ESCWindowCloser and switches to the chosen category. The purchase and select buttons
 * forward to the resolver that ChangeCategory last made current. This store window has no sell
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 통합 리졸버/뷰 클래스
/// </summary>
public class view_itemSelector_Store : MonoBehaviour {

    Dictionary<Category, Resolver> m_dic_Resolver;
    /// <summary>
    /// Null until ChangeCategory matches a category, so onclick_Purchase and onclick_SelectItem
    /// rely on Show having run first.
    /// </summary>
    Resolver m_CurrentResolver;
    int m_SelectedSetID;
    int m_SelectedUID;

    public int prop_SelectedSetID
    {
        set
        {
            m_SelectedSetID = value;
        }
        get
        {
            return m_SelectedSetID;
        }
    }

    public int prop_SelectedUID
    {
        set
        {
            m_SelectedUID = value;
        }
        get
        {
            return m_SelectedUID;
        }
    }

    // Use this for initialization
    void Awake()
    {
        PrepareResolvers();
    }


    void OnEnable () {
	
	}
	
    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void Show(Category arg_Category, int arg_ID = 0)
    {
        // Paired with ESCWindowCloser.Remove in Hide, so both must keep referring to the same Hide
        // method.
        ESCWindowCloser.Register(this.gameObject, Hide, false);
        // Both IDs take the same argument, which defaults to 0 when none is given. Resolvers can
        // then read whichever property suits them.
        this.m_SelectedUID = arg_ID;
        this.m_SelectedSetID = arg_ID;
        this.gameObject.SetActive(true);
        this.ChangeCategory(arg_Category);
    }

    public void Hide()
    {
        ESCWindowCloser.Remove(Hide);
        this.gameObject.SetActive(false);
    }

    public void onclick_Purchase(GameObject arg_Sender)
    {
        m_CurrentResolver.Purchase(arg_Sender);
    }

    public void onclick_SelectItem(GameObject arg_Sender)
    {
        m_CurrentResolver.SelectItem(arg_Sender);
    }

    public void PrepareResolvers()
    {
        m_dic_Resolver = new Dictionary<Category, Resolver>();

        m_dic_Resolver.Add(Category.HOUSE, new resolver_itemselector_store_House(this.gameObject));
        m_dic_Resolver.Add(Category.FACTORY, new resolver_itemselector_store_Factory(this.gameObject));
        m_dic_Resolver.Add(Category.DECO, new resolver_itemselector_store_Deco(this.gameObject));
        m_dic_Resolver.Add(Category.TILE, new resolver_itemselector_store_Tile(this.gameObject));
    }

    public void ChangeCategory(Category arg_Category)
    {
        // Every resolver's view is hidden except the matching one. An unknown category hides all
        // of them and leaves m_CurrentResolver unchanged.
        foreach (var val in m_dic_Resolver)
        {
            if (val.Key == arg_Category)
            {
                this.m_CurrentResolver = val.Value;
                this.m_CurrentResolver.ShowView(true);
            }
            else
            {
                val.Value.ShowView(false);
            }
        }
    }
}
