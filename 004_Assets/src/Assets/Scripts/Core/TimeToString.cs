/// <summary>
/// Times as the local data writes them: "hh:mm:ss".
/// </summary>
public class TimeToString
{
	// "hh:mm:ss" (or "mm:ss", "ss") -> seconds
	public static int StringToSec(string arg_Time)
	{
		if (string.IsNullOrEmpty(arg_Time))
			return 0;

		int seconds = 0;
		string[] parts = arg_Time.Trim().Split(':');
		for (int i = 0; i < parts.Length; i++)
			seconds = seconds * 60 + int.Parse(parts[i]);
		return seconds;
	}

	// seconds -> "hh:mm:ss"
	public static string SecToString(int arg_Seconds)
	{
		if (arg_Seconds < 0)
			arg_Seconds = 0;
		return string.Format("{0:00}:{1:00}:{2:00}", arg_Seconds / 3600, arg_Seconds / 60 % 60, arg_Seconds % 60);
	}
}
