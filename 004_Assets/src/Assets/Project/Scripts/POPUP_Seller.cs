/*
 * Opens a sell popup for one item, identified by a seller type and a UID. Initialize stores the
 * caller's data, registers ESC closing and picks a resolver object from the seller type. The
 * resolver labels the popup and later carries out the sale. Sell and Close both drop the ESC
 * registration. Close destroys the popup, but Sell leaves it to the resolver and the response
 * delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class popup_Seller : MonoBehaviour
{
	// 팝업런처의 매니저로 부터의 데이터
	PopupManager.SellerType 	m_SellerType;
	int							m_UID;
	/// <summary>
	/// The counter slider under view_Main is cached in Initialize and exposed to resolvers through
	/// prop_go_slider_Counter.
	/// </summary>
	GameObject					m_go_slider_Counter;
	PopupManager.delegate_popup_Seller m_ResponseDelegate;

	// 판매 처리
	resolver_popup_Seller 	m_Resolver;




	public PopupManager.SellerType prop_SellerType {
		get {
			return m_SellerType;
		}
	}
	public int  prop_UID	{
		get {
			return m_UID;
		}
	}

	public GameObject prop_go_slider_Counter {
		get {
			return m_go_slider_Counter;
		}
	}


	void Awake()
	{
	}

	void Start ()
	{
	}
		
	void Update () {
	
	}


	// Class Start
	//------------------------------------------------------------------------

	public void Initialize( PopupManager.SellerType arg_SellerType, int arg_UID, PopupManager.delegate_popup_Seller arg_ResponseDelegate )
	{
		// Initialize must run before onclick_Sell, because it creates m_Resolver.
		ESCWindowCloser.Register( this.gameObject, this.onclick_Close );

		m_go_slider_Counter = ObjectFinder.Seek( this.gameObject, "view_Main", "slider_Counter" );

		m_SellerType 		= arg_SellerType;
		m_UID				= arg_UID;
		m_ResponseDelegate 	= arg_ResponseDelegate;

		// 각 리졸버 별로 텍스트를 할당 함
		// 예를 들면, 가구 인지, 타일인지 등에 따라
		SetupProperResolver();
	}
	public void onclick_Sell()
	{
		DebugHelper.Log( "popup_Seller -> Sell" );

		ESCWindowCloser.Remove(this.onclick_Close);
		// The caller's response delegate is passed through, so the resolver decides when and how
		// the result is reported.
		m_Resolver.Sell( m_ResponseDelegate );
	}

	public void onclick_Close()
	{
		ESCWindowCloser.Remove(this.onclick_Close);
		DestroyImmediate( this.gameObject );
	}
	//------------------------------------------------------------------------
	// Class End


	// Polymorphism
	//------------------------------------------------------------------------
	// 각 클래스 별로 맞는 라벨링을 해 줌
	void SetupProperResolver()
	{
		// Only DECO and TILE create a resolver. Any other SellerType leaves m_Resolver unassigned.
		switch( m_SellerType )
		{
		case PopupManager.SellerType.DECO:
			m_Resolver = new resolver_popup_seller_Deco();
			m_Resolver.Initialize( Category.DECO, this.gameObject );
			break;

		case PopupManager.SellerType.TILE:
			m_Resolver = new resolver_popup_seller_Tile();
			m_Resolver.Initialize( Category.TILE, this.gameObject );
			break;
		}
	}

}
