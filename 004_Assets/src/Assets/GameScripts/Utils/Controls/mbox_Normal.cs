/*
 * Message box. Each time it is enabled, ESC is registered to act as cancel. OnConfirm and OnCancel
 * unregister it, run the callback set for that choice if there is one, then destroy the box, so
 * each box is used once.
 */
using UnityEngine;

public class mbox_Normal : View {
    public delegate void OnEndDelegate();

    /// <summary>
    /// Both callbacks are optional; if left null, the box just closes.
    /// </summary>
    OnEndDelegate onConfirm;
    OnEndDelegate onCancel;

    void OnEnable()
    {
        ESCWindowCloser.Register(gameObject, 
            new ESCWindowCloser.OnEscKeyDown(OnCancel));
    }

    public void SetText(string text)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal").GetComponent<UILabel>().text = text;
    }

    public void SetOnConfirm(OnEndDelegate onConfirm)
    {
        this.onConfirm = onConfirm;
    }

    public void SetOnCancel(OnEndDelegate onCancel)
    {
        this.onCancel = onCancel;
    }

    public void OnConfirm()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(OnCancel));

        if (onConfirm != null)
            onConfirm();

        if (gameObject != null)
            Destroy(gameObject);
    }

    public void OnCancel () {
        ESCWindowCloser.Remove (new ESCWindowCloser.OnEscKeyDown(OnCancel));

        if (onCancel != null)
            onCancel();

        if (gameObject != null)
            Destroy (gameObject);
	}
}
