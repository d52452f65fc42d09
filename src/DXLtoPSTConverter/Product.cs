namespace DXLtoPSTConverter
{
	public class Product
	{
		public string pd_title { get; set; }

		public string pd_version { get; set; }

		public string pd_buyurl { get; set; }

		public string pd_sales { get; set; }

		public string pd_support { get; set; }

		public string pd_helpurl { get; set; }

		public string pd_support_url { get; set; }

		public string pd_about_url { get; set; }

		public string pd_contact_url { get; set; }

		public string pd_demo_url { get; set; }
	}
}
