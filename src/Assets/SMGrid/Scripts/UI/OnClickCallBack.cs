/// <summary>
/// A callback delegate that receives one boolean flag.
/// </summary>
public delegate void OnClickCallBack(bool flag);
