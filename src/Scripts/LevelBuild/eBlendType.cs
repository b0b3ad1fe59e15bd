/// <summary>
/// Declares a single value, None.
/// </summary>
public enum eBlendType
{
	None,
}
