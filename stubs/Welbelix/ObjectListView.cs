// Stand-in for the ObjectListView list control, which this program's source names under the
// namespace Welbelix: the real library is not served here. Written from the two designers and the
// callers in ExportOption*.cs and ExportToOffice365.cs only. Each row is an object; each column
// shows the row object's property named by the column's AspectName (empty when there is none).
// The list works in virtual mode (the designers turn it on) and in normal mode.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Welbelix
{
	public class OLVColumn : ColumnHeader
	{
		/// <summary>
		/// The name of the row object's property that this column shows.
		/// </summary>
		public string AspectName { get; set; }

		/// <summary>
		/// The column takes the width the other columns leave free.
		/// </summary>
		public bool FillsFreeSpace { get; set; }
	}

	public class ObjectListView : ListView, ISupportInitialize
	{
		public enum ColumnSelectBehaviour
		{
			Submenu
		}

		private readonly List<object> rows = new List<object>();

		public ObjectListView()
		{
			AllColumns = new List<OLVColumn>();
			RetrieveVirtualItem += OnRetrieveVirtualItem;
		}

		public List<OLVColumn> AllColumns { get; private set; }

		// Settings the designers make; they are kept and change nothing here.
		public bool CellEditUseWholeCell { get; set; }

		public bool HeaderUsesThemes { get; set; }

		public bool HeaderWordWrap { get; set; }

		public Color HighlightBackgroundColor { get; set; }

		public Color HighlightForegroundColor { get; set; }

		public bool IncludeColumnHeadersInCopy { get; set; }

		public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

		public bool ShowImagesOnSubItems { get; set; }

		public bool UseExplorerTheme { get; set; }

		public bool UseFiltering { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			FillFreeSpace();
		}

		/// <summary>
		/// Adds the object as the last row.
		/// </summary>
		public void AddObject(object row)
		{
			rows.Add(row);
			if (VirtualMode)
			{
				VirtualListSize = rows.Count;
			}
			else
			{
				Items.Add(MakeItem(row));
			}
		}

		public int GetItemCount()
		{
			return rows.Count;
		}

		/// <summary>
		/// Shows the current property values of the object's rows again.
		/// </summary>
		public void RefreshObject(object row)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				if (Equals(rows[i], row))
				{
					RedrawRow(i);
				}
			}
		}

		/// <summary>
		/// Shows the current property values of all rows again, then repaints.
		/// </summary>
		public override void Refresh()
		{
			if (VirtualMode)
			{
				if (rows.Count > 0 && IsHandleCreated)
				{
					RedrawItems(0, rows.Count - 1, false);
				}
			}
			else
			{
				for (int i = 0; i < rows.Count; i++)
				{
					RedrawRow(i);
				}
			}
			base.Refresh();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			FillFreeSpace();
		}

		private void RedrawRow(int index)
		{
			if (VirtualMode)
			{
				if (IsHandleCreated)
				{
					RedrawItems(index, index, false);
				}
				return;
			}
			ListViewItem fresh = MakeItem(rows[index]);
			ListViewItem item = Items[index];
			for (int c = 0; c < fresh.SubItems.Count; c++)
			{
				if (c < item.SubItems.Count)
				{
					item.SubItems[c].Text = fresh.SubItems[c].Text;
				}
				else
				{
					item.SubItems.Add(fresh.SubItems[c].Text);
				}
			}
		}

		private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			e.Item = MakeItem(e.ItemIndex >= 0 && e.ItemIndex < rows.Count ? rows[e.ItemIndex] : null);
		}

		/// <summary>
		/// One item for the row: its texts are the row's aspects in column order.
		/// </summary>
		private ListViewItem MakeItem(object row)
		{
			ListViewItem item = new ListViewItem(AspectText(row, 0));
			for (int c = 1; c < Columns.Count; c++)
			{
				item.SubItems.Add(AspectText(row, c));
			}
			item.Tag = row;
			return item;
		}

		private string AspectText(object row, int columnIndex)
		{
			OLVColumn column = columnIndex < Columns.Count ? Columns[columnIndex] as OLVColumn : null;
			if (row == null || column == null || string.IsNullOrEmpty(column.AspectName))
			{
				return "";
			}
			PropertyInfo property = row.GetType().GetProperty(column.AspectName, BindingFlags.Public | BindingFlags.Instance);
			if (property == null || property.GetIndexParameters().Length > 0)
			{
				return "";
			}
			object value = property.GetValue(row, null);
			return value == null ? "" : value.ToString();
		}

		private void FillFreeSpace()
		{
			int used = 0;
			OLVColumn filler = null;
			foreach (ColumnHeader column in Columns)
			{
				OLVColumn olvColumn = column as OLVColumn;
				if (filler == null && olvColumn != null && olvColumn.FillsFreeSpace)
				{
					filler = olvColumn;
				}
				else
				{
					used += column.Width;
				}
			}
			if (filler != null)
			{
				int free = ClientSize.Width - used;
				if (free > 30)
				{
					filler.Width = free;
				}
			}
		}
	}

	public class FastObjectListView : ObjectListView
	{
	}
}
