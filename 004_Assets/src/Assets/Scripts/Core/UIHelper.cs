using UnityEngine;

/// <summary>
/// Short-hands for NGUI widgets held by GameObjects.
/// </summary>
public class UIHelper
{
	public static void SetLabelText(GameObject arg_Label, string arg_Text)
	{
		arg_Label.GetComponent<UILabel>().text = arg_Text;
	}

	public static bool IsToggleChecked(GameObject arg_Toggle)
	{
		return arg_Toggle.GetComponent<UIToggle>().value;
	}
}
