/// <summary>
/// Bit flags for the four sides of a cell, combined with bitwise OR and tested with the Has
/// helpers; for example, Up | Left is 5, so HasUp(5) and HasLeft(5) are true and HasDown(5) is
/// false.
/// </summary>
public struct EdgeFlag
{
	public static readonly int None = 0;
	public static readonly int Up = 1 << 0;
	public static readonly int Down = 1 << 1;
	public static readonly int Left = 1 << 2;
	public static readonly int Right = 1 << 3;

	public static bool HasUp(int flag)
	{
		return (flag & Up) != 0;
	}

	public static bool HasDown(int flag)
	{
		return (flag & Down) != 0;
	}

	public static bool HasLeft(int flag)
	{
		return (flag & Left) != 0;
	}

	public static bool HasRight(int flag)
	{
		return (flag & Right) != 0;
	}
}
