namespace SyleRen
{
	/// <summary>
	/// 타입별 해시, 이름 캐시
	/// </summary>
	public static class StaticType<OBJECT_TYPE>
	{
		/// <summary>
		/// Computed once per closed type on first use. Type.GetHashCode is not guaranteed to match
		/// between runs, so it should not be stored.
		/// </summary>
		public static readonly int ObjectDynamicHash = typeof(OBJECT_TYPE).GetHashCode();
		public static readonly string ObjectName = typeof(OBJECT_TYPE).FullName;
	}
}
