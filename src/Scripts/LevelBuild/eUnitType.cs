/// <summary>
/// Unit kinds numbered 0 to 8; Scenes compares them by order, so their order matters.
/// </summary>
public enum eUnitType
{
	None = 0,
	Disabled,
	Colorable,
	ColorSpread,
	ColorRay,
	ColorChange,
	MultipleColorSpread,
	Reflector,
	GrowSpread,
}
