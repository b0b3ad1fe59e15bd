/// <summary>
/// Four input modes numbered 0 to 3, followed by eMax.
/// </summary>
public enum eInputMode
{
	eCreateUnit,
	eSelectUnit,
	eBlocked,
	eInGame,
	eMax,
}
