/// <summary>
/// Unit colours numbered 0 to 14; the material cache is indexed by these numbers.
/// </summary>
public enum eUnitColor
{
	None = 0,
	Red,
	Green,
	Blue,
	Yellow,
	Purple,
	Orange,
	Emerald,
	Lime,
	Magenta,
	Marine,
	White,
	Gray,
	Black,
	Transparent,
}
