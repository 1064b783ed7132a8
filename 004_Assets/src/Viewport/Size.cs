// 타일 단위의 크기 (건물, 맵).
public struct Size
{
	public int Width;
	public int Height;

	public Size(int arg_Width, int arg_Height)
	{
		Width = arg_Width;
		Height = arg_Height;
	}
}
