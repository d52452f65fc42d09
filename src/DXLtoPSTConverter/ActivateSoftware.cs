/*
 * Shows the product and licence details that the caller set before opening the dialog, and sends
 * the typed key to LicenseServer.Activate.
 */
using System;
using System.Windows.Forms;
using Licensing;

namespace DXLtoPSTConverter
{
	public partial class ActivateSoftware : Form
	{
		public Lisense CurrentLicense { get; set; }

		public Product ProductInfo { get; set; }

		public ActivateSoftware()
		{
			InitializeComponent();
		}

		private void OnDialogLoad(object sender, EventArgs e)
		{
			// If the caller set neither property, the fresh objects let the dialog open with blank
			// fields instead of throwing on load.
			Lisense license = CurrentLicense ?? new Lisense();
			Product product = ProductInfo ?? new Product();
			productLabel.Text = "Product: " + product.pd_title + " " + product.pd_version;
			licenseLabel.Text = "Licence: " + license.Product + " " + license.Plan + " " + license.serial_no;
			statusLabel.Text = "Status: " + license.STATUS + " " + license.expire_date;
		}

		/// <summary>
		/// The key goes to the licence server; its refusal is shown and nothing is stored.
		/// </summary>
		private void OnActivateClick(object sender, EventArgs e)
		{
			string reply;
			if (!LicenseServer.Activate(keyTextBox.Text, out reply))
			{
				MessageBox.Show(reply, Text);
			}
		}
	}
}
