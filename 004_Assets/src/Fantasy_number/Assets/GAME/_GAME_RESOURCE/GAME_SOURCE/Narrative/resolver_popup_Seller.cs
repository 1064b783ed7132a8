/*
 * Base presenter for a sell popup. Initialize looks up the popup's views and runs the Set hooks in
 * a fixed order, then shows only the customized view for the category. Subclasses fill m_Title,
 * m_ItemName, m_MaxCount and m_SinglePrice inside their overrides, before the base methods write
 * them out. Every slider change recomputes the total price and the count that Sell can send.
 */
using UnityEngine;
using System.Collections.Generic;

public class resolver_popup_Seller
{
///////////////////////////////////////////////////////////////////////////////
// MEMBER
///////////////////////////////////////////////////////////////////////////////
	protected AssetResourcePool m_ResourcePool;
	protected GameObject		m_go_Seller;
	protected popup_Seller 		m_script_Seller;
		
	/// <summary>
	/// The price label inside the sell button, rewritten on every slider change.
	/// </summary>
	protected GameObject		m_lbl_Price;
	
	/// <summary>
	/// Set by subclasses; stays 0 unless SetSingleItemPrice is overridden.
	/// </summary>
	protected int				m_SinglePrice;
	protected int				m_TotalPrice;
	
	
	/// <summary>
	/// Upper limit handed to the slider in SetItemCount, so it must be set before that call.
	/// </summary>
	protected int				m_MaxCount;
	protected int				m_ItemCounter;
	
	protected string			m_Title = string.Empty;
	protected string			m_ItemName = string.Empty;
	
	protected Category 			m_CAT;
	/// <summary>
	/// Holds only DECO and TILE views; a category outside these leaves every customized view
	/// hidden.
	/// </summary>
	protected Dictionary <Category, GameObject> m_dic_CustomizedView;
	
	/// <summary>
	/// Left null by the base class; a subclass's Sell stores the callback here.
	/// </summary>
	protected PopupManager.delegate_popup_Seller m_delegate_oncomplete_Sell;

/////////////////////////////////////////////////////////////////////////////
// PROPERTY
/////////////////////////////////////////////////////////////////////////////
	public int prop_TotalPrice
	{
		get { return m_TotalPrice; }
	}
	
	public int prop_ItemCounter
	{
		get { return m_ItemCounter; }
	}

///////////////////////////////////////////////////////////////////////////////
// FUNCTION
///////////////////////////////////////////////////////////////////////////////
	public virtual void Initialize( Category arg_CAT, GameObject arg_go_Seller )
	{
        
		GameObject view_Customized = ObjectFinder.Seek ( arg_go_Seller, new string [] { "view_Main", "view_Customized"});
		
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_dic_CustomizedView = new Dictionary<Category, GameObject> ();
		

		m_dic_CustomizedView.Add( Category.DECO, ObjectFinder.Seek( view_Customized, new string [] { "view_Deco" } ) );
		m_dic_CustomizedView.Add( Category.TILE, ObjectFinder.Seek( view_Customized, new string [] { "view_Tile" } ) );

		m_CAT = arg_CAT;
		m_go_Seller = arg_go_Seller;
		m_script_Seller = m_go_Seller.GetComponent <popup_Seller>();
		
		m_lbl_Price     = ObjectFinder.Seek ( arg_go_Seller, new string [] {"view_Main", "btn_Sell", "lbl_Normal" });
		
		// Order matters: SetItemCount runs before SetSingleItemPrice, and the base versions write
		// empty text if a subclass leaves m_Title or m_ItemName unset.
		this.SetTitle ();
		this.SetItemName ();
		this.SetItemCount ();
		this.SetItemImage ();
		this.SetSingleItemPrice ();
		
		this.ActivateRelatedCusomizedView();
	}
	
	protected virtual void SetTitle()
	{
		ObjectFinder.Seek ( m_go_Seller, new string [] {"view_Main", "lbl_Title" }).GetComponent <UILabel>().text = m_Title;
	}
	
	protected virtual void SetItemName()
	{
		ObjectFinder.Seek ( m_go_Seller, new string [] {"view_Main", "lbl_ItemName" }).GetComponent <UILabel>().text = m_ItemName;
	}
	
	protected virtual void SetItemCount()
	{
		// The same handler is passed for all three slider callbacks, so any slider event refreshes
		// the total.
		m_script_Seller.prop_go_slider_Counter.GetComponent <slider_Normal>().Initialize(m_MaxCount,new slider_Normal.delegate_Response(this.onchanged_CountToSell),new slider_Normal.delegate_Response(this.onchanged_CountToSell),new slider_Normal.delegate_Response(this.onchanged_CountToSell));
	}
	
	protected virtual void SetItemImage()
	{
	}
	
	protected virtual void SetSingleItemPrice()
	{
	}
	
	protected virtual void  ActivateRelatedCusomizedView()
	{
		// Exactly one view is shown when m_CAT is DECO or TILE; all others are hidden.
		foreach( Category key in m_dic_CustomizedView.Keys )
		{
			if( key == m_CAT )
			{
				m_dic_CustomizedView[ key ].SetActive(true);
			}
			else
			{
				m_dic_CustomizedView[ key ].SetActive(false);
			}
		}
	}
	
	public virtual void Sell( PopupManager.delegate_popup_Seller arg_Delegate )
	{
		
	}
	
	
	public void onchanged_CountToSell( slider_Normal arg_Slider ) 
    {
		// Total is single price times slider value, e.g. 1200 × 2 = 2400, shown as "2,400"; a zero
		// count shows "0".
		m_TotalPrice = m_SinglePrice*arg_Slider.prop_CurrentValue;
		m_ItemCounter = arg_Slider.prop_CurrentValue;
        m_lbl_Price.GetComponent <UILabel>().text = m_TotalPrice.ToString("#,##0");
		  
    }
}
