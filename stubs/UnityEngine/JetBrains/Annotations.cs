// Stand-in for JetBrains.Annotations: the marker attribute the scripts put on members called only from the editor or by reflection.
using System;

namespace JetBrains.Annotations
{
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public sealed class UsedImplicitlyAttribute : Attribute { }
}
