// 맵 위의 타일 좌표.
public struct Point
{
	public int X;
	public int Y;

	public Point(int arg_X, int arg_Y)
	{
		X = arg_X;
		Y = arg_Y;
	}
}
