/// <summary>
/// Fixed numbers: None 0, then Left, Top, Right and Bottom as 1 to 4, and End 5.
/// </summary>
public enum eUnitDirection
{
	None = 0,
	Left = 1,
	Top = 2,
	Right = 3,
	Bottom = 4,
	End = 5,
}
