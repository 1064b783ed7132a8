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

	// time left until arg_Time -> "hh:mm:ss"; empty once it has come
	public static string DateTimeToString(System.DateTime arg_Time)
	{
		int seconds = (int)System.Math.Ceiling((arg_Time - System.DateTime.Now).TotalSeconds);
		return seconds > 0 ? SecToString(seconds) : string.Empty;
	}

	// a duration of the local data ("h:m:s") -> "hh:mm:ss"
	public static string TimeSpanToString(string arg_Time)
	{
		return SecToString(StringToSec(arg_Time));
	}
}
