using UnityEngine;

/// <summary>
/// Plain message log.
/// </summary>
public class LogMessage
{
	public static void Print(string arg_Message)
	{
		Debug.Log(arg_Message);
	}
}
