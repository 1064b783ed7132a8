/*
 * Runs the inventory item-selector window, keeping one resolver for each category: house, factory,
 * deco and tile. Awake builds the resolvers. Show stores the selected ID and inventory index,
 * registers the window with ESCWindowCloser and switches to the chosen category. The purchase,
 * sell and select buttons forward to whichever resolver ChangeCategory last made current.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_itemSelector_Inven : MonoBehaviour {

    /// <summary>
    /// Built once in Awake. Each resolver gets this window's GameObject.
    /// </summary>
    Dictionary<Category, Resolver> m_dic_Resolver;
    /// <summary>
    /// Null until ChangeCategory matches a category, so the button handlers rely on Show having run
    /// first.
    /// </summary>
    Resolver m_CurrentResolver;
    int m_SelectedID;
    int m_InventoryIndex;

    public int prop_SelectedID
    {
        set
        {
            m_SelectedID = value;
        }
        get
        {
            return m_SelectedID;
        }
    }

    public int prop_InventoryIndex
    {
        set
        {
            m_InventoryIndex = value;
        }
        get
        {
            return m_InventoryIndex;
        }
    }

	// Use this for initialization
	void Awake ()
    {
        PrepareResolvers();
    }

    void OnEnable()
    {
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update () {
	
	}

    public void Show(Category arg_Category, int arg_UID, int arg_InventoryIndex)
    {
        // Registers Hide as this window's close action, and Hide removes the same registration.
        ESCWindowCloser.Register(this.gameObject, Hide, false);
        this.m_SelectedID = arg_UID;
        this.m_InventoryIndex = arg_InventoryIndex;
        this.gameObject.SetActive(true);
        this.ChangeCategory(arg_Category);
    }

    public void Hide()
    {
        ESCWindowCloser.Remove(Hide);
        this.gameObject.SetActive(false);
    }

    public void PrepareResolvers()
    {
        m_dic_Resolver = new Dictionary<Category, Resolver>();

        m_dic_Resolver.Add(Category.HOUSE, new resolver_itemselector_inven_House(this.gameObject));
        m_dic_Resolver.Add(Category.FACTORY, new resolver_itemselector_inven_Factory(this.gameObject));
        m_dic_Resolver.Add(Category.DECO, new resolver_itemselector_inven_Deco(this.gameObject));
        m_dic_Resolver.Add(Category.TILE, new resolver_itemselector_inven_Tile(this.gameObject));
    }

    public void ChangeCategory(Category arg_Category)
    {
        // Visits every resolver so that the matching one is shown and all others are hidden. A
        // category with no resolver hides them all and keeps the previous current resolver.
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

    public void onclick_Purchase(GameObject arg_Sender)
    {
        m_CurrentResolver.Purchase(arg_Sender);
    }

    public void onclick_Sell(GameObject arg_Sender)
    {
        m_CurrentResolver.Sell(arg_Sender);
    }

    public void onclick_SelectItem(GameObject arg_Sender)
    {
        m_CurrentResolver.SelectItem(arg_Sender);
    }
}
