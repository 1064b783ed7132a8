/*
 * Turns touch and mouse input in the city scene into camera control: a two-finger pinch or the
 * mouse wheel steps the tk2dCamera zoom, a quick double tap resets it, and a drag pans the camera
 * inside a clamped rectangle. Update polls zoom input each frame and does nothing while a drag is
 * active, while OnPress, OnDrag and OnPressExternal run from NGUI input callbacks. The flags
 * m_status_Zooming and m_status_Dragging are shared by both paths, so a pinch blocks panning and
 * taps, and a drag blocks zoom. SetSize must run before any drag, since the clamp limits start at
 * zero. A short tap sends the user character to the tapped world point.
 */
using UnityEngine;

// Common Lib
using Common.Define;

public class globaltouchenvethandler_City : MonoBehaviour
{
	private Vector2 m_DragBeginPoint = Vector2.zero;
	private Vector2 m_CamBeginPoint = Vector2.zero;
	private Vector2 m_PressPoint = Vector2.zero;
	private Vector2 prevDist = new Vector2(0, 0);
	private Vector2 curDist = new Vector2(0, 0);
	private Vector2 midPoint = new Vector2(0, 0);
	/// <summary>
	/// Current zoom, kept between 0.5 and 4.0 by the pinch and wheel handlers; a double tap resets
	/// it to 1.0.
	/// </summary>
	private float m_ZoomFactor = 1.0f;
	private bool m_status_Zooming = false;
	private Transform m_tf_Camera;
	private bool m_status_Dragging = false;
	
	// Mobile double touch event
	private bool m_one_click = false;
	private bool m_timer_running = false;
	/// <summary>
	/// Time.time of the first tap; a second tap counts as a double only if it begins before Update
	/// clears m_one_click 0.2 seconds later.
	/// </summary>
	private float m_timer_for_double_click = 0.0f;

	#region Deligates
	public delegate void OnZoom();
	private OnZoom m_OnZoom;
	#endregion

	#region Propertys
	public OnZoom prop_OnZoom
	{
		get
		{
			return m_OnZoom;
		}
		set
		{
			m_OnZoom = value;
		}
	}
	public bool prop_status_Zooming
	{
		get
		{
			return m_status_Zooming;
		}
		set
		{
			m_status_Zooming = value;
		}
	}
	public float prop_ZoomFactor
	{
		set
		{
			m_ZoomFactor = value;
			// Unlike the pinch and wheel paths, this setter applies the value without clamping it.
			m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = value;
		}
	}

	int m_LimitX;
	public int prop_LimitX
	{
		get
		{
			return m_LimitX;
		}
	}

	int m_LimitY;
	public int prop_LimitY
	{
		get
		{
			return m_LimitY;
		}
	}

	/// <summary>
	/// Fixed pan bounds: the camera may move 1360 units either side of x = 5 and 640 either side of
	/// y = -490, so x stays in [-1355, 1365] and y in [-1130, 150].
	/// </summary>
	public void SetSize()
	{
		m_LimitX = 1360;
		m_LimitY = 640;
		
		m_CenterX = 5;
		m_CenterY = -490;
	}

	int m_CenterX;
	int m_CenterY;
	#endregion

	#region Unity Events
	void Awake()
	{
		menu = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>();
		m_tf_Camera = GameObject.Find("cam_Main").transform;
	}
	
	// Use this for initialization
	void Start () {
		// Touches that hit no NGUI widget are sent to this object, which is how OnPress(bool) and
		// OnDrag receive them.
		UICamera.fallThrough = this.gameObject;

		UICamera.onPress += OnPress;

	}

	// Update is called once per frame
	void Update () 
	{
		if(m_status_Dragging == true)
			return;
		
		// Touched and zoom on Game Scene
		if(Input.touchCount == 2) 
		{
			// Two fingers with the first one held still mark a zoom and cancel any pending tap,
			// without changing the zoom.
			if(Input.GetTouch(0).phase == TouchPhase.Stationary) 
			{
				Debug.Log("Stationary");
				m_status_Zooming = true;

				m_one_click = false;
				return;
			}
		}
		
		if(Input.touchCount == 2) 
		{
			// Store both touches.  
			Touch touchZero = Input.GetTouch(0);  
			Touch touchOne = Input.GetTouch(1);  
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				if(Input.GetTouch(1).phase == TouchPhase.Moved && ESCWindowCloser.CanZoom)
				{
					// Find the position in the previous frame of each touch.
					midPoint = new Vector2((Input.GetTouch(0).position.x + Input.GetTouch(1).position.x) / 2, (Input.GetTouch(0).position.y + Input.GetTouch(1).position.y) / 2);
					midPoint = UnityEngine.Camera.main.ScreenToWorldPoint(midPoint);
					
					// Find the distance in the current/previous frame
					curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
					// Subtracting deltaPosition gives each finger's previous-frame position; if
					// the fingers moved apart dist is positive and zoom rises by 0.04, e.g. 1.00
					// to 1.04, capped at 4.0.
					prevDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
					
					float dist = curDist.magnitude - prevDist.magnitude;

					// Zoom Control
					if(dist > 0) 
					{
						m_ZoomFactor += 0.04f;
						if(m_ZoomFactor > 4.0f)
							m_ZoomFactor = 4.0f;

						m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = m_ZoomFactor;
					}
					else if(dist < 0) 
					{
						m_ZoomFactor -= 0.04f;
						if(m_ZoomFactor < 0.5f)
							m_ZoomFactor = 0.5f;

						m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = m_ZoomFactor;
					}

					// Returning here skips the wheel and double-tap checks on a pinch frame.
					if(m_OnZoom != null) m_OnZoom();
					return;
				}
			}
		}

		// Computer view
		// Control zoom with mouse wheel
		if(Input.GetAxis("Mouse ScrollWheel") != 0 && ESCWindowCloser.CanZoom)  
		{
			if(Input.GetAxis("Mouse ScrollWheel") > 0)
			{
				m_ZoomFactor += 0.04f;
				if(m_ZoomFactor > 4.0f)
					m_ZoomFactor = 4.0f;

				m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = m_ZoomFactor;
			}
			else if(Input.GetAxis("Mouse ScrollWheel") < 0)
			{
				m_ZoomFactor -= 0.04f;
				if(m_ZoomFactor < 0.5f)
					m_ZoomFactor = 0.5f;

				m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = m_ZoomFactor;
			}

			if(m_OnZoom != null) m_OnZoom();
		}
		else // Double touch
		{
			// Longest gap in seconds allowed between the two taps of a double tap.
			var delay = 0.2f;

			if(Input.touchCount == 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(m_one_click == false)
					{
						m_one_click = true;
						m_timer_for_double_click = Time.time; // start counting time for detect double
					}
					else
					{
						m_one_click = false;

						Debug.Log("DOUBLE!!!");

						m_ZoomFactor = 1.0f;
						m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor = m_ZoomFactor;
						
						if(m_OnZoom != null) m_OnZoom();
					}
				}
			}

			// release zoom
			if(Input.touchCount == 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// Lifting a single finger ends the zoom state set by the two-finger check,
					// letting press and drag work again.
					m_status_Zooming = false;
				}
			}

			if (m_one_click && Time.time - m_timer_for_double_click > delay)
			{
				m_one_click = false;
			}
		}

	}
	#endregion

	#region Drag & Press Event
	public void OnPressExternal(bool arg_State)
	{
		if(m_status_Zooming == true)
			return;
		
		if(arg_State)
		{
			m_DragBeginPoint = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
			m_CamBeginPoint = (Vector2)m_tf_Camera.localPosition;
		}
		else
		{
			m_status_Dragging = false;
		}
	}
	
	rootview_MenuBar menu;
	public void OnPress(bool arg_State)
	{
		// Any press first closes an open submenu unless its tween is running, even while zooming.
		if(!menu.m_TweenFlag && menu.m_subMenuOpend)
		{
			menu.m_subMenuOpend = false;
			menu.CloseSubMenu();
		}

		if(m_status_Zooming == true)
			return;
		
		if(m_status_Dragging == true && Input.touchCount == 1)
		{
			if(!arg_State)
			{
				m_status_Dragging = false;
				return;
			}
		}
		
		if(arg_State == true)
		{
			m_PressPoint = Input.mousePosition;
		}
		else
		{
			Vector2 cachingPos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// A release within 5 screen pixels of the press point counts as a tap and sends the
			// user character to that point in world space.
			if(Vector2.Distance(m_PressPoint, Input.mousePosition) < 5.0f)
				ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects", "Characters", "UserCharacter").GetComponent<UserCharacter>().RunToPos((Vector2)cachingPos);
		}
		// OnPressExternal then records the drag start on press or clears the drag flag on release.
		OnPressExternal(arg_State);
	}

	
	public void OnDrag(Vector2 arg_Delta)
	{
		if(m_status_Zooming == true)
			return;
		
		if(Input.touchCount == 2) 
			return;

		m_status_Dragging = true;
		
		Vector2 mousePos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The grab offset is corrected by how far the camera has moved since the press, added to
		// the starting camera position and truncated to whole units before clamping.
		Vector2 ditance = m_CamBeginPoint - (Vector2)m_tf_Camera.position;
		Vector2 newPosition = m_DragBeginPoint - mousePos - ditance;
		
		int camPosX = (int)(m_CamBeginPoint.x + newPosition.x);
		int camPosY = (int)(m_CamBeginPoint.y + newPosition.y);
		
		if( camPosX < -m_LimitX + m_CenterX)
		{
			camPosX = -m_LimitX + m_CenterX;
		}
		if( camPosY > m_LimitY + m_CenterY)
		{
			camPosY = m_LimitY + m_CenterY;
		}
		if( camPosX > m_LimitX + m_CenterX)
		{
			camPosX = m_LimitX + m_CenterX;
		}
		if( camPosY < -m_LimitY + m_CenterY)
		{
			camPosY = -m_LimitY + m_CenterY;
		}
		
		m_tf_Camera.localPosition = new Vector3(camPosX, camPosY, m_tf_Camera.localPosition.z);
		
		CamRefresh();
	}
	
	/// <summary>
	/// This two-argument overload matches UICamera.onPress, so it is the one added in Start and
	/// removed in ExitGameScene; in the scene at build index 4 a press down refreshes the camera.
	/// </summary>
	public void OnPress(GameObject m_Go, bool m_State)
	{
		if(m_status_Zooming == true)
			return;
		
		if(m_status_Dragging == true)
			return;

		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4 && m_State)
		{
			CamRefresh();
		}
	}
	
	/// <summary>
	/// Re-anchors a running drag at the current pointer and camera position, so the next OnDrag
	/// pans from here.
	/// </summary>
	public void RefreshDragBeginPoint()
	{
		m_DragBeginPoint = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
		m_CamBeginPoint = (Vector2)m_tf_Camera.localPosition;
	}
	
	private void CamRefresh()
	{
		if(m_tf_Camera == null)
		{
			// Looked up again if the cached transform is missing.
			m_tf_Camera = GameObject.Find("cam_Main").transform;
		}
		
		m_tf_Camera.gameObject.GetComponent<cam_Main>().Refresh();
	}
	#endregion

	public void ExitGameScene()
	{
		// Must be called on leaving the scene, because the static UICamera.onPress otherwise keeps
		// a reference to this handler.
		UICamera.onPress -= OnPress;
	}
}
