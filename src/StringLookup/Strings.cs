// The program's own string table is hidden from a reader, and by the project's rule it stays
// hidden: nothing here decodes, rebuilds or replaces it with plain text. Each call answers a
// placeholder made from the id alone ("s" + id): never empty, the same for the same id, and
// usable as a piece of a file name, a regex and an XML name. Get and Wy1iNLXR7G are one table
// under two names.
namespace StringLookup
{
	public static class Strings
	{
		public static string Get(int id)
		{
			return "s" + id;
		}

		public static string Wy1iNLXR7G(int id)
		{
			return Get(id);
		}
	}
}
