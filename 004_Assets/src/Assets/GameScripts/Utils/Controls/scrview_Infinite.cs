/*
 * Drives a scroll bar for a scroll view whose content is a UIWrapContent, deriving the bar's size
 * and position from the wrap content's index range and item size. Refresh hooks the scroll view's
 * drag callbacks and measures the offset and range. Update moves the bar while a drag or its
 * momentum lasts, and fades the bar when m_AutoHide is on. OnEnable resets the view before
 * measuring, so the offset is taken at the start position.
 */
using UnityEngine;

public class scrview_Infinite : MonoBehaviour {

    public UIScrollBar m_ScrollBar;
    public UIScrollView m_ScrollView;
    public bool m_AutoHide = true;

    private UIWrapContent m_WrapContent;
    private bool m_IsDragging;
    private float m_Offset;
    private float m_MaxPos;
    private float m_Transparency;

    void OnEnable()
    {
        m_ScrollView.ResetPosition();
        Refresh();
    }

    void OnDisable()
    {
        // Reset so the bar starts hidden and idle the next time the view is enabled.
        m_Transparency = 0;
        m_IsDragging = false;
    }
 
    void Update(){
        if (m_IsDragging && m_ScrollBar != null) {
            m_ScrollBar.value = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ? 
                (m_WrapContent.transform.position.x - m_Offset) / m_MaxPos : 
                (m_WrapContent.transform.position.y - m_Offset) / m_MaxPos;
        }
        
        if (m_AutoHide && m_ScrollBar != null) {
            // Alpha changes at 2 per second, so a full fade in or out takes half a second.
            m_Transparency += Time.deltaTime * (m_IsDragging ? 1 : -1) * 2.0f;
            m_Transparency = Mathf.Clamp (m_Transparency, 0.0f, 1.0f);
            m_ScrollBar.alpha = m_Transparency;
        }
    }
    
    void OnDragStarted(){
        m_IsDragging = true;
    }

    void OnStoppedMoving(){
        // Dragging state lasts until the view stops moving, which covers momentum after release.
        m_IsDragging = false;
    }

    void OnDragFinished(){
    }

    public void Refresh(){
        // Assigning rather than adding replaces any handlers already set on the scroll view.
        m_ScrollView.onDragStarted = new UIScrollView.OnDragNotification (OnDragStarted);
        m_ScrollView.onStoppedMoving = new UIScrollView.OnDragNotification (OnStoppedMoving);
        m_ScrollView.onDragFinished = new UIScrollView.OnDragNotification (OnDragFinished);

        m_WrapContent = m_ScrollView.GetComponentInChildren<UIWrapContent>();
        if (m_WrapContent != null) {
            // The starting position along the scroll axis is the zero point for the bar value.
            m_Offset = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ? m_WrapContent.transform.position.x : m_WrapContent.transform.position.y;
            int tmp_Count = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ?
                m_WrapContent.maxIndex - m_WrapContent.minIndex + 1 :
                m_WrapContent.maxIndex - m_WrapContent.minIndex + 1;
            // Content length is item count times itemSize, so minIndex -9 and maxIndex 0 with
            // itemSize 100 give 1000.
            float tmp_ContentSize = m_WrapContent.itemSize * tmp_Count;
            float tmp_ClipRegionSize = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ? 
                m_ScrollView.GetComponent<UIPanel> ().baseClipRegion.z : 
                m_ScrollView.GetComponent<UIPanel> ().baseClipRegion.w;
            // Range is content minus clip, negated horizontally so that content moving toward
            // negative x yields a positive value. For example, vertical content of 1000 in a 400
            // clip gives 600, a bar size of 0.4, and a value of 0.5 after moving 300.
            m_MaxPos = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ? (tmp_ContentSize - tmp_ClipRegionSize) * -1.0f : (tmp_ContentSize - tmp_ClipRegionSize) * 1.0f;

            if (m_ScrollBar != null) {
                m_ScrollBar.barSize = tmp_ClipRegionSize / tmp_ContentSize;
                m_ScrollBar.value = (m_ScrollView.movement == UIScrollView.Movement.Horizontal) ? 
                    (m_WrapContent.transform.position.x - m_Offset) / m_MaxPos : 
                    (m_WrapContent.transform.position.y - m_Offset) / m_MaxPos; 
            }
        }
    }
}
