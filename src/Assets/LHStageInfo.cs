/// <summary>
/// Pairs a stage's number with whether it has been cleared.
/// </summary>
public struct LHStageInfo
{
	public int Index;
	public bool IsClear;
}
