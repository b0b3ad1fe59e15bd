/// <summary>
/// A callback delegate that takes no arguments and returns nothing.
/// </summary>
public delegate void CallBackLambda2();
