/*
 * Caches the UIScrollBar on the child named scrollbar during Awake, so the public field is set
 * before any Start call.
 */
using UnityEngine;


public class ctl_ScrollBar : MonoBehaviour {
    [HideInInspector]
    public int depthBefore;
    [HideInInspector]
    public int baseDepth;
    [HideInInspector]
    public int[] depthNumbers;

    public UIScrollBar scrollbar;
    // Use this for initialization
    void Awake () {
        scrollbar = ObjectFinder.Seek(gameObject, new[] { "scrollbar" }).GetComponent<UIScrollBar>();

    }
	

}
