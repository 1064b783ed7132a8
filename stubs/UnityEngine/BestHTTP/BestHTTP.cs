// Stand-in for the Best HTTP plug-in: the scripts only import its namespace (their HTTP goes through WWW), so it holds just the method enum.
namespace BestHTTP
{
	public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }
}
