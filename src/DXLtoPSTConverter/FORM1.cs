/*
 * Decides whether the product is licensed and drives the main window's folder loading.
 * ValidateLicense reads two values from a current-user registry key. One is product details as
 * XML, downloaded with WebClient or assembled from lookup strings when absent, then stored back
 * through SaveLicense. The other is an encrypted license that DecryptString and DecompressBase64
 * turn into XML whose STATUS field sets the result. The parsed productInfo and license objects are
 * shared with the activation and browse dialogs and the buy-link handlers, and closing the browse
 * dialog can start a BackgroundWorker that walks rootFolder recursively into folderTree, passing
 * tree changes to the tree's thread with Invoke and recording nodes in folderList.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Win32;
using DXLtoPSTConverter.Properties;

namespace DXLtoPSTConverter
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Returns true only when license.STATUS, normally filled from the decrypted license XML,
		/// equals a fixed lookup string; a missing registry key or an empty decoded license returns
		/// false. As a side effect it fills productInfo and license, and it swallows parse and
		/// network errors, so fields set before a failure keep their values.
		/// </summary>
		private bool ValidateLicense()
		{
			string productTitle = "";
			string fullName = "";
			ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringLookup.Strings.Wy1iNLXR7G(174));
			foreach (ManagementObject instance in managementObjectSearcher.Get())
			{
				instance[StringLookup.Strings.Wy1iNLXR7G(236)].ToString();
			}
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(registryKeyPath);
			// OpenSubKey yields null when the key does not exist, which is the first-run path:
			// product details are still loaded so the dialogs have text and links, but the method
			// reports unlicensed.
			if (registryKey == null)
			{
				// fullName was initialised to empty and nothing above assigns it, so this branch
				// always fetches or builds the product XML.
				if (fullName == "")
				{
					string address = StringLookup.Strings.Wy1iNLXR7G(2212) + productId;
					byte[] data = null;
					try
					{
						WebClient webClient = new WebClient();
						try
						{
							data = webClient.DownloadData(address);
						}
						finally
						{
							if (webClient != null)
							{
								((IDisposable)webClient).Dispose();
							}
						}
					}
					catch
					{
					}
					// Any download failure is swallowed above and leaves data null, so the product
					// XML falls back to the text joined from sixteen lookup strings below.
					if (data != null)
					{
						fullName = Encoding.GetEncoding(StringLookup.Strings.Wy1iNLXR7G(444)).GetString(data);
					}
					else
					{
						fullName = StringLookup.Strings.Wy1iNLXR7G(2334);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2432);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2456);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2568);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2640);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2734);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2830);
						fullName += StringLookup.Strings.Wy1iNLXR7G(2892);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3046);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3130);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3226);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3376);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3542);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3700);
						fullName += StringLookup.Strings.Wy1iNLXR7G(3852);
						fullName += StringLookup.Strings.Wy1iNLXR7G(4020);
					}
					// Persisting the text under the same value name that the registry branch reads
					// into fullName lets later runs skip the download.
					SaveLicense(fullName);
				}
				if (fullName != "")
				{
					try
					{
						// XDocument.Elements returns at most the root, and only when its name
						// matches, so the loop runs zero or one time; a missing child makes
						// Element return null and .Value throw, which the empty catch absorbs
						// after the earlier fields are set.
						XDocument xDocument = XDocument.Parse(fullName);
						if (xDocument != null)
						{
							foreach (XElement item in xDocument.Elements(StringLookup.Strings.Wy1iNLXR7G(4044)))
							{
								productInfo.pd_title = item.Element(StringLookup.Strings.Wy1iNLXR7G(4062)).Value.ToString();
								productInfo.pd_version = item.Element(StringLookup.Strings.Wy1iNLXR7G(4082)).Value.ToString();
								productInfo.pd_buyurl = item.Element(StringLookup.Strings.Wy1iNLXR7G(4106)).Value.ToString();
								productInfo.pd_sales = item.Element(StringLookup.Strings.Wy1iNLXR7G(4128)).Value.ToString();
								productInfo.pd_support = item.Element(StringLookup.Strings.Wy1iNLXR7G(4148)).Value.ToString();
								productInfo.pd_helpurl = item.Element(StringLookup.Strings.Wy1iNLXR7G(4172)).Value.ToString();
								productInfo.pd_support_url = item.Element(StringLookup.Strings.Wy1iNLXR7G(4196)).Value.ToString();
								productInfo.pd_about_url = item.Element(StringLookup.Strings.Wy1iNLXR7G(4228)).Value.ToString();
								productInfo.pd_contact_url = item.Element(StringLookup.Strings.Wy1iNLXR7G(4256)).Value.ToString();
								productInfo.pd_demo_url = item.Element(StringLookup.Strings.Wy1iNLXR7G(4288)).Value.ToString();
							}
						}
					}
					catch
					{
					}
				}
				return false;
			}
			// Only two value names matter; a value that is absent leaves storedLicense with its
			// previous field value and fullName empty.
			string[] valueNames = registryKey.GetValueNames();
			foreach (string text in valueNames)
			{
				object value = registryKey.GetValue(text);
				if (text == StringLookup.Strings.Wy1iNLXR7G(82))
				{
					storedLicense = value.ToString();
				}
				if (text == StringLookup.Strings.Wy1iNLXR7G(4314))
				{
					fullName = value.ToString();
				}
			}
			try
			{
				// If storedLicense is null, DecryptString throws and productTitle stays null, so
				// the parse below is skipped and the result rests on whatever license.STATUS
				// already holds; on a decryption or Base64 error productTitle keeps the raw stored
				// text, which then fails to parse and is ignored.
				productTitle = storedLicense;
				productTitle = DecompressBase64(DecryptString(productTitle));
			}
			catch
			{
			}
			// Same fetch-or-fallback as the first-run path, used when the key exists but holds no
			// product XML.
			if (fullName == "")
			{
				string address2 = StringLookup.Strings.Wy1iNLXR7G(2212) + productId;
				byte[] data2 = null;
				try
				{
					WebClient webClient2 = new WebClient();
					try
					{
						data2 = webClient2.DownloadData(address2);
					}
					finally
					{
						if (webClient2 != null)
						{
							((IDisposable)webClient2).Dispose();
						}
					}
				}
				catch
				{
				}
				if (data2 != null)
				{
					fullName = Encoding.GetEncoding(StringLookup.Strings.Wy1iNLXR7G(444)).GetString(data2);
				}
				else
				{
					fullName = StringLookup.Strings.Wy1iNLXR7G(2334);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2432);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2456);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2568);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2640);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2734);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2830);
					fullName += StringLookup.Strings.Wy1iNLXR7G(2892);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3046);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3130);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3226);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3376);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3542);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3700);
					fullName += StringLookup.Strings.Wy1iNLXR7G(3852);
					fullName += StringLookup.Strings.Wy1iNLXR7G(4020);
				}
				SaveLicense(fullName);
			}
			if (fullName != "")
			{
				try
				{
					XDocument xDocument2 = XDocument.Parse(fullName);
					if (xDocument2 != null)
					{
						foreach (XElement item2 in xDocument2.Elements(StringLookup.Strings.Wy1iNLXR7G(4044)))
						{
							productInfo.pd_title = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4062)).Value.ToString();
							productInfo.pd_version = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4082)).Value.ToString();
							productInfo.pd_buyurl = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4106)).Value.ToString();
							productInfo.pd_sales = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4128)).Value.ToString();
							productInfo.pd_support = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4148)).Value.ToString();
							productInfo.pd_helpurl = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4172)).Value.ToString();
							productInfo.pd_support_url = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4196)).Value.ToString();
							productInfo.pd_about_url = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4228)).Value.ToString();
							productInfo.pd_contact_url = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4256)).Value.ToString();
							productInfo.pd_demo_url = item2.Element(StringLookup.Strings.Wy1iNLXR7G(4288)).Value.ToString();
						}
					}
				}
				catch
				{
				}
			}
			if (productTitle != "")
			{
				if (productTitle != null)
				{
					try
					{
						XDocument xDocument3 = XDocument.Parse(productTitle);
						string text2 = "";
						if (xDocument3 != null)
						{
							// Unlike the product XML, license records are children of the root, so
							// several can match and the last one's fields win.
							foreach (XElement item3 in xDocument3.Root.Elements(StringLookup.Strings.Wy1iNLXR7G(552)))
							{
								license.Product = item3.Element(StringLookup.Strings.Wy1iNLXR7G(570)).Value.ToString();
								license.Plan = item3.Element(StringLookup.Strings.Wy1iNLXR7G(588)).Value.ToString();
								license.email_id = item3.Element(StringLookup.Strings.Wy1iNLXR7G(600)).Value.ToString();
								license.machine_id = item3.Element(StringLookup.Strings.Wy1iNLXR7G(620)).Value.ToString();
								license.serial_no = item3.Element(StringLookup.Strings.Wy1iNLXR7G(644)).Value.ToString();
								license.start_date = item3.Element(StringLookup.Strings.Wy1iNLXR7G(666)).Value.ToString();
								license.expire_date = item3.Element(StringLookup.Strings.Wy1iNLXR7G(690)).Value.ToString();
								license.STATUS = item3.Element(StringLookup.Strings.Wy1iNLXR7G(744)).Value.ToString();
								license.signature = item3.Element(StringLookup.Strings.Wy1iNLXR7G(716)).Value.ToString();
								// The check string wraps Product, serial_no, start_date and
								// expire_date in the same lookup string on both ends, is
								// lowercased, passed through RgZguRklTc and uppercased, giving the
								// value the signature field is checked against.
								text2 = StringLookup.Strings.Wy1iNLXR7G(738) + license.Product + license.serial_no + license.start_date + license.expire_date + StringLookup.Strings.Wy1iNLXR7G(738);
								text2 = text2.ToLower();
								text2 = RgZguRklTc(text2);
								text2 = text2.ToUpper();
								if (license.STATUS == StringLookup.Strings.Wy1iNLXR7G(760))
								{
									_ = license.signature == text2;
								}
							}
						}
					}
					catch
					{
					}
				}
				// The return value depends only on STATUS, read from the parsed license or left
				// from an earlier state of the license object.
				if (license.STATUS == StringLookup.Strings.Wy1iNLXR7G(760))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// CreateSubKey opens the key if it exists or creates it, and SetValue overwrites any
		/// earlier string stored under this value name.
		/// </summary>
		private void SaveLicense(string RegValue)
		{
			string name = registryKeyPath;
            //Creating Registry Key
			RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(name);
			registryKey.SetValue(StringLookup.Strings.Wy1iNLXR7G(4314), (object)RegValue, RegistryValueKind.String);
		}

		/// <summary>
		/// Expects Base64 text whose first four bytes give the decompressed length as an Int32 in
		/// the machine's byte order, followed by GZip data. For example, prefix bytes 05 00 00 00
		/// make a 5-byte buffer; if the stream ends early, the unfilled bytes stay zero and appear
		/// as NUL characters in the UTF-8 result.
		/// </summary>
		private static string DecompressBase64(string compressedText)
		{
			byte[] gzBuffer = Convert.FromBase64String(compressedText);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				int length = BitConverter.ToInt32(gzBuffer, 0);
				memoryStream.Write(gzBuffer, 4, gzBuffer.Length - 4);
				byte[] buffer = new byte[length];
				// Writing leaves the position at the end, so it is rewound here; otherwise
				// GZipStream would read nothing and the buffer would stay zeroed.
				memoryStream.Position = 0L;
				using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
				{
					int offset = 0;
					int read;
					// Read can return fewer bytes than asked, so the loop keeps reading until the
					// buffer is full or Read returns 0.
					while (offset < buffer.Length && (read = zipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
					{
						offset += read;
					}
				}
				return Encoding.UTF8.GetString(buffer);
			}
		}

		/// <summary>
		/// Mirror of DecryptString: both must use the same password lookup, 13-byte salt, UTF-16
		/// text encoding and key-then-IV derivation order, or ciphertext from one will not decrypt
		/// with the other.
		/// </summary>
		private static string EncryptString(string clearText)
		{
			string password = StringLookup.Strings.Wy1iNLXR7G(106);
			byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
			using (Aes aes = Aes.Create())
			{
				Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C });
				aes.Key = deriveBytes.GetBytes(32);
				// The IV is taken from the 16 derived bytes that follow the 32 key bytes, so both
				// depend only on the password and salt.
				aes.IV = deriveBytes.GetBytes(16);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						cryptoStream.Write(clearBytes, 0, clearBytes.Length);
						// Closing the CryptoStream writes the final padded block into
						// memoryStream; calling ToArray before that would miss the tail.
						cryptoStream.Close();
					}
					clearText = Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			return clearText;
		}

		/// <summary>
		/// Replaces every occurrence of one lookup string with another before Base64 decoding;
		/// malformed Base64 or padding that does not check out under the derived key makes
		/// FromBase64String or the decryptor throw, which ValidateLicense catches.
		/// </summary>
		private static string DecryptString(string cipherText)
		{
			string password = StringLookup.Strings.Wy1iNLXR7G(106);
			cipherText = cipherText.Replace(StringLookup.Strings.Wy1iNLXR7G(162), StringLookup.Strings.Wy1iNLXR7G(168));
			byte[] cipherBytes = Convert.FromBase64String(cipherText);
			using (Aes aes = Aes.Create())
			{
				Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C });
				aes.Key = deriveBytes.GetBytes(32);
				aes.IV = deriveBytes.GetBytes(16);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
					{
						cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
						cryptoStream.Close();
					}
					// Decoded as UTF-16 to match the encoding EncryptString uses on the plaintext.
					cipherText = Encoding.Unicode.GetString(memoryStream.ToArray());
				}
			}
			return cipherText;
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			ConfirmExit();
		}

		private void ConfirmExit()
		{
            // The application exits only on Yes; No leaves the window open.
            DialogResult result = MessageBox.Show(StringLookup.Strings.Wy1iNLXR7G(4340), StringLookup.Strings.Wy1iNLXR7G(4386), MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

		/// <summary>
		/// Opens a modal activation dialog that shares the current license and productInfo objects;
		/// ShowDialog blocks until it closes.
		/// </summary>
		private void OpenActivationDialog(object sender, EventArgs e)
		{
			ActivateSoftware activateSoftware = null;
			if (activateSoftware == null)
			{
				activateSoftware = new ActivateSoftware();
				activateSoftware.Owner = this;
				activateSoftware.CurrentLicense = license;
				activateSoftware.ProductInfo = productInfo;
				activateSoftware.StartPosition = FormStartPosition.CenterScreen;
				activateSoftware.FormClosed += delegate
				{
					activateSoftware = null;
				};
				activateSoftware.ShowDialog();
			}
		}

		private void OpenBuyLink(object sender, EventArgs e)
		{
            OpenWebLink(productInfo.pd_buyurl);
		}

		private void OpenBuyLinkOnClick(object sender, EventArgs e)
		{
            OpenWebLink(productInfo.pd_buyurl);
		}

		/// <summary>
		/// Only absolute http or https URIs reach Process.Start; empty text, a value without a
		/// scheme, or any other scheme is ignored without a message.
		/// </summary>
		private static void OpenWebLink(string url)
		{
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				Process.Start(uri.AbsoluteUri);
			}
		}

		private void HandleNoOpClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The FormClosed handler runs before ShowDialog returns: it re-enables the menus and
		/// toolbar, copies ProductDetails back into productInfo, and starts the folder-loading
		/// worker only when Aupsml0sbt is true. Errors while creating or showing the dialog are
		/// shown in a message box.
		/// </summary>
		private void OpenBrowseDialog(object sender, EventArgs e)
		{
			try
			{
				BrowseLoadDialog browseLoadDialog = new BrowseLoadDialog();
				browseLoadDialog.Owner = this;
				browseLoadDialog.ProductDetails = productInfo;
				browseLoadDialog.License = license;
				browseLoadDialog.StartPosition = FormStartPosition.CenterScreen;
				browseLoadDialog.FormClosed += delegate
				{
					menuStrip1.Enabled = true;
					toolStrip4.Enabled = true;
					contextMenuStrip2.Enabled = true;
					productInfo = browseLoadDialog.ProductDetails;
					if (Aupsml0sbt)
					{
						BackgroundWorker backgroundWorker = new BackgroundWorker();
						backgroundWorker.DoWork += Worker_DoWork;
						backgroundWorker.ProgressChanged += Worker_ProgressChanged;
						backgroundWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
						backgroundWorker.WorkerSupportsCancellation = true;
						backgroundWorker.WorkerReportsProgress = true;
						// The worker is passed as its own argument; Worker_DoWork takes it from
						// sender instead.
						backgroundWorker.RunWorkerAsync(backgroundWorker);
					}
				};
				browseLoadDialog.ShowDialog();
				browseLoadDialog.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Runs on the worker thread. folderTree.Invoke waits for the tree's thread, so treeNode is
		/// set before AddRootFolder uses it. Nothing is added when rootFolder does not exist, but
		/// the progress reset, style change and Aupsml0sbt flag still happen.
		/// </summary>
		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			loadWorker = (sender as BackgroundWorker);
			Thread.Sleep(500);
			TreeNode treeNode = null;
			if (Directory.Exists(rootFolder))
			{
				int maxItems = 10;
				MethodInvoker method = delegate
				{
					progressForm.ProgressValue = maxItems;
					treeNode = folderTree.Nodes.Add(rootFolder);
					treeNode.Checked = true;
				};
				if (folderTree.InvokeRequired)
				{
					folderTree.Invoke(method);
				}
				else
				{
					treeNode = folderTree.Nodes.Add(rootFolder);
					treeNode.Checked = true;
				}
				try
				{
					bXTgrYhIWb();
					AddRootFolder(rootFolder, treeNode);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			// treeNode stays null when rootFolder is missing, hence the null check before
			// ExpandAll.
			MethodInvoker method2 = delegate
			{
				progressForm.ProgressValue = 0;
				if (treeNode != null)
				{
					treeNode.ExpandAll();
				}
			};
			if (folderTree.InvokeRequired)
			{
				folderTree.Invoke(method2);
			}
			else
			{
				progressForm.ProgressValue = 0;
				if (treeNode != null)
				{
					treeNode.ExpandAll();
				}
			}
			MethodInvoker method3 = delegate
			{
				progressForm.ProgressStyle = ProgressBarStyle.Blocks;
			};
			if (folderTree.InvokeRequired)
			{
				folderTree.Invoke(method3);
			}
			else
			{
				progressForm.ProgressStyle = ProgressBarStyle.Blocks;
			}
			Aupsml0sbt = true;
		}

		/// <summary>
		/// Adds one checked node per subdirectory of directoryValue under parentNode, depth first.
		/// Each node is recorded in folderList and attached on the tree's thread before recursing,
		/// so its children attach to a node already in the tree.
		/// </summary>
		public void PopulateFolderTreeView(string directoryValue, TreeNode parentNode)
		{
			try
			{
				string[] directories = Directory.GetDirectories(directoryValue);
				if (directories.Length != 0)
				{
					string[] array = directories;
					for (int i = 0; i < array.Length; i++)
					{
						string fd = array[i];
						try
						{
							// Keeps the text after the last separator: for C:\Data\Mail the
							// separator is at index 7, so Substring(8, 12 - 7 - 1) gives Mail.
							string text = fd.Substring(fd.LastIndexOf(Path.DirectorySeparatorChar) + 1, fd.Length - fd.LastIndexOf(Path.DirectorySeparatorChar) - 1);
							TreeNode treeNode = new TreeNode(text);
							treeNode.ImageIndex = 10;
							treeNode.StateImageIndex = 10;
							treeNode.SelectedImageIndex = 10;
							treeNode.Checked = true;
							clsFolderList clsFolderList = new clsFolderList();
							clsFolderList.TreeNode = treeNode;
							clsFolderList.type = StringLookup.Strings.Wy1iNLXR7G(4400);
							folderList.Add(clsFolderList);
							MethodInvoker method = delegate
							{
								progressForm.prStatus = fd;
								parentNode.Nodes.Add(treeNode);
							};
							if (folderTree.InvokeRequired)
							{
								folderTree.Invoke(method);
							}
							else
							{
								progressForm.prStatus = fd;
								parentNode.Nodes.Add(treeNode);
							}
							try
							{
								// Access denial at a deeper level is handled inside that call;
								// other errors from it are dropped here so the remaining siblings
								// are still listed.
								PopulateFolderTreeView(fd, treeNode);
							}
							catch (Exception)
							{
							}
						}
						catch (UnauthorizedAccessException)
						{
							AddDeniedNode(parentNode);
						}
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
				// A directory that cannot be listed gets a single placeholder child instead of
				// subfolders.
				AddDeniedNode(parentNode);
			}
		}

		// The tree is filled from the load worker, so the node is added on the tree's thread.
		private void AddDeniedNode(TreeNode parentNode)
		{
			MethodInvoker method = delegate
			{
				parentNode.Nodes.Add(StringLookup.Strings.Wy1iNLXR7G(4416));
			};
			if (folderTree.InvokeRequired)
			{
				folderTree.Invoke(method);
			}
			else
			{
				// Already on the tree's thread, so the same delegate runs directly.
				method();
			}
		}

		/// <summary>
		/// Registers the root node in folderList without setting its type, shows the path as the
		/// progress status, fills the subtree, then expands and selects the root on the tree's
		/// thread.
		/// </summary>
		private void AddRootFolder(string DirectoryValue, TreeNode PN)
		{
			try
			{
				clsFolderList clsFolderList = new clsFolderList();
				clsFolderList.TreeNode = PN;
				folderList.Add(clsFolderList);
				MethodInvoker method = delegate
				{
					progressForm.prStatus = DirectoryValue;
				};
				progressForm.prStatus = DirectoryValue;
				if (folderTree.InvokeRequired)
				{
					folderTree.Invoke(method);
				}
				else
				{
					progressForm.prStatus = DirectoryValue;
				}
				PopulateFolderTreeView(DirectoryValue, PN);
				MethodInvoker method2 = delegate
				{
					if (PN != null)
					{
						PN.Expand();
						folderTree.SelectedNode = PN;
					}
				};
				if (folderTree.InvokeRequired)
				{
					folderTree.Invoke(method2);
					// Returning here keeps the direct-call branch below from expanding the node a
					// second time.
					return;
				}
				if (PN != null)
				{
					PN.Expand();
					folderTree.SelectedNode = PN;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
