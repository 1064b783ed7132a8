using UnityEngine;

/// <summary>
/// Base of the root views and message boxes.
/// Show puts the view's Hide on the back-key stack (ESCWindowCloser), Hide takes it off and hides the view;
/// a view made from a prefab (m_Prefab) is destroyed when it hides.
/// </summary>
public class View : MonoBehaviour
{
	// true: this view is an instance of a prefab
	protected bool m_Prefab = false;

	// true: the back key does not close this view
	protected bool m_DoNotClose = false;

	public virtual void Initialize(bool arg_ApplySub = false)
	{
	}

	public virtual void Show(params object[] arg_Params)
	{
		if (!m_DoNotClose)
			ESCWindowCloser.Register(gameObject, Hide);
	}

	// the view has finished opening (the end of its opening animation calls it)
	public virtual void ShowFinished()
	{
	}

	public virtual void Hide()
	{
		ESCWindowCloser.Remove(Hide);
		if (gameObject == null)
			return;
		gameObject.SetActive(false);
		if (m_Prefab)
			Destroy(gameObject);
	}

	public virtual void Refresh()
	{
	}

	// the view has finished closing: the town may zoom again when no window is left
	protected void CloseFinished()
	{
		ESCWindowCloser.CanZoom = ESCWindowCloser.NothingPopedUp();
	}
}
