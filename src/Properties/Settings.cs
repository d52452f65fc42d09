using System.Configuration;

namespace DXLtoPSTConverter.Properties
{
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[ApplicationScopedSetting]
		[DefaultSettingValue("DXLtoPSTConverter")]
		public string title
		{
			get { return (string)this["title"]; }
		}
	}
}
