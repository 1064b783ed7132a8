/*
 * Shows a resource amount in a child label named quantity, either the quantity alone or
 * quantity/capacity, depending on type. Each setter stores its value and reprints at once, so the
 * label always shows both stored numbers. The label is looked up in Start, so the setters rely on
 * Start having run first.
 */
using UnityEngine;

public class ctl_Widget_Resource : MonoBehaviour
{
    public enum Type
    {
        OneValue,
        TwoValues,
    }

    [HideInInspector]
    public int depthBefore;
    [HideInInspector]
    public int baseDepth;
    [HideInInspector]
    public int[] depthNumbers;
    [HideInInspector]
    public int Quantity;
    [HideInInspector]
    public int Capacity;
    [Header("Value")]
    public Type type;

    UILabel label;

    GameObject m_go_Timer;

    public GameObject prop_go_Timer

    {
        get { return m_go_Timer; }

        set { m_go_Timer = value; }
    }

    protected virtual void Start()
    {
        label = ObjectFinder.Seek(gameObject, "quantity").GetComponent<UILabel>();
    }

    public void SetValue(int quantity, int capacity)
    {
        Quantity = quantity;
        Capacity = capacity;
        PrintValue();
    }

    public void SetQuantity(int quantity)
    {
        Quantity = quantity;
        PrintValue();
    }

    public void SetCapacity(int capacity)
    {
        Capacity = capacity;
        PrintValue();
    }

    /// <summary>
    /// OneValue prints, for example, 12; TwoValues prints 12/50.
    /// </summary>
    public void PrintValue()
    {
        if (type == Type.OneValue)
        {
            label.text = Quantity + "";
        }
        else
        {
            label.text = Quantity + "/" + Capacity;
        }
    }
}
