/// <summary>
/// Holds the two modes, Open and Save, that LHFileBrowser shows as its title.
/// </summary>
public class FileBrowser
{
	public enum eFileBrowserMode
	{
		Open,
		Save,
	}
}
