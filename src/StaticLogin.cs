
/// <summary>
/// The credentials typed on the login screen, kept across scenes so that Login logs in again when
/// the menu is loaded.
/// </summary>
public class StaticLogin
{
	public static string login;
	public static string senha;
}
