namespace VELROVIK.ClientServerPacket
{
	// 응답의 ResultNumber 와 견주는 값
	public static class NetResult
	{
		public const int OK = (int)ErrorNumbers.SUCCESS;
	}
}
