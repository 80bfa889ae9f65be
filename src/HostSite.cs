
/// <summary>
/// The site's base address, ending in '/'; the pages (conn/...) are appended to it.
/// </summary>
public class HostSite
{
	public static string website = "http://localhost:8080/";
}
