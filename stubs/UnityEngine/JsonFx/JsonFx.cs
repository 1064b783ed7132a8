// Stand-in for JsonFx: the scripts name its namespace JsonFx.Json in their usings and call nothing from it.
// An assembly shows a namespace only through a type in it, hence the empty marker class.
namespace JsonFx.Json
{
	internal static class JsonFxStandIn { }
}
