namespace DXLtoPSTConverter
{
	/// <summary>
	/// One row of the export log lists; the columns show these properties by name.
	/// </summary>
	public class savingLogProgress
	{
		public string folder_path { get; set; }

		public long loaded_message_count { get; set; }

		public long saved_message_count { get; set; }
	}
}
