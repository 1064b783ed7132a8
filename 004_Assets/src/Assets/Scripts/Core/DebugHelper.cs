/*
 * Logs the format as it is when there are no arguments; otherwise formats it first.
 */
using UnityEngine;

/// <summary>
/// Formatted debug log.
/// </summary>
public class DebugHelper
{
	public static void Log(string arg_Format, params object[] arg_Params)
	{
		if (arg_Params == null || arg_Params.Length == 0)
			Debug.Log(arg_Format);
		else
			Debug.Log(string.Format(arg_Format, arg_Params));
	}
}
