// Stand-in for the product's licence server, which this build cannot reach. It is handed a key and
// always refuses: no network, no check of the key, nothing is written anywhere.
namespace Licensing
{
	public static class LicenseServer
	{
		public static bool Activate(string key, out string reply)
		{
			reply = "The licence server is not available; the key was not activated. The program stays in trial mode.";
			return false;
		}
	}
}
