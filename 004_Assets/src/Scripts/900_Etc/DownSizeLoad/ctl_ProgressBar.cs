/*
 * Caches the UIProgressBar on the child named progressbar during Awake, so the public field is set
 * before any Start call.
 */
using UnityEngine;


public class ctl_ProgressBar : MonoBehaviour {
    [HideInInspector]
    public int depthBefore;
    [HideInInspector]
    public int baseDepth;
    [HideInInspector]
    public int[] depthNumbers;

    public UIProgressBar progressbar;
	// Use this for initialization
	void Awake () {
        progressbar = ObjectFinder.Seek(gameObject, new[] { "progressbar" }).GetComponent<UIProgressBar>();
	
	}
	

}
