using System.Windows.Forms;

namespace DXLtoPSTConverter
{
	public class clsFolderList
	{
		public TreeNode TreeNode { get; set; }

		public string type { get; set; }
	}
}
