/*
 * Shows one of two tile pickers, store or inventory, and forwards cell clicks and indicator
 * requests to whichever one is current. Awake builds a resolver for each install type around a
 * child object. Show takes the install type as its first parameter, makes that resolver current
 * and shows it while hiding the other. The click and indicator methods need Show to have run
 * first, since the current resolver is unset until then.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class view_TileSelector : View
{
    /// <summary>
    /// Filled once in Awake. Show looks install types up here, so any type other than FROM_STORE or
    /// FROM_INVENTORY throws a key-not-found error.
    /// </summary>
    private Dictionary<InstallType, resolver_TileSelector> m_dic_TileSelectors;
    private resolver_TileSelector m_CurrentResolver;
    public resolver_TileSelector prop_CurrentResolver 
    {
        get
        {
            return m_CurrentResolver;
        }
    }

    void Awake()
    {
        m_dic_TileSelectors = new Dictionary<InstallType, resolver_TileSelector>();

        m_dic_TileSelectors.Add(InstallType.FROM_STORE, new resolver_tileselector_Store(
            ObjectFinder.Seek(gameObject, new string[] { "view_TileStore" })));
        m_dic_TileSelectors.Add(InstallType.FROM_INVENTORY, new resolver_tileselector_Inventory(
            ObjectFinder.Seek(gameObject, new string[] { "view_TileInventory" })));
    }

    void OnEnable()
    {
        
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public override void Show(params object[] arg_Params)
    {
        gameObject.SetActive(true);

        // arg_Params[0] must be a boxed InstallType, or the cast fails.
        ShowOnlyCurrentTileSelector((InstallType)arg_Params[0]);
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }

    public void onclick_OpenInventory()
    {
        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Inventory" }).SetActive(true);
        ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_Inventory" }).GetComponent<rootview_Inventory>().Initialize(Category.TILE);
    }

    public void onclick_CellSelected(int arg_Uid)
    {
        m_CurrentResolver.onclick_CellSelected(arg_Uid);
    }

    public void ShowIndicator(int arg_Uid)
    {
        m_CurrentResolver.ShowIndicator(arg_Uid);
    }

    private void ShowOnlyCurrentTileSelector(InstallType arg_InstallType)
    {
        m_CurrentResolver = m_dic_TileSelectors[arg_InstallType];
        // Walks every entry so that only the chosen resolver is shown and all others are hidden.
        for (int i = 0; i < m_dic_TileSelectors.Count; ++i)
        {
            resolver_TileSelector a_Selector = m_dic_TileSelectors.ElementAt(i).Value;

            if (a_Selector == m_CurrentResolver)
            {
                a_Selector.Show();
            }
            else
            {
                a_Selector.Hide();
            }
        }
    }
}
