/// <summary>
/// A pair of integer grid coordinates, set together by the constructor.
/// </summary>
public struct LHPoint2D
{
	public int x;
	public int y;

	public LHPoint2D(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
