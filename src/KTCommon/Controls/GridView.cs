/*
 * A pop-up row chooser that callers set up by chaining Reset, the Set overloads, the handler
 * setters and ShowControl, each of which returns the same GridView. Key handling on the list then
 * finishes the exchange. UI changes go through Utils.Invoke, while the handler fields are set
 * directly. Column widths are percentages of the list's client width and are recomputed whenever
 * the list resizes or new headers are set. Each row's Tag holds its item's index in the whole
 * items list, so filtering by SearchText does not change the index the select handler receives.
 * Hiding runs the close handler, then focuses CurrentControl, then raises OnHide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace KTCommon.Controls
{
	public class ListHeader
	{
		public string Text { get; private set; }
		/// <summary>Share of the list's width; 0 hides the column.</summary>
		public int WidthPercent { get; private set; }

		public ListHeader(string text, int widthPercent)
		{
			Text = text;
			WidthPercent = widthPercent;
		}
	}

	/// <summary>
	/// Values become the row's cells in order, and the first one's text is the id given to the
	/// select-id handler.
	/// </summary>
	public class ListItem
	{
		public List<object> Values { get; private set; }
		public Color ForeColor { get; private set; }

		public ListItem(List<object> values) : this(values, Color.Black)
		{
		}

		public ListItem(List<object> values, Color foreColor)
		{
			Values = values;
			ForeColor = foreColor;
		}
	}

	/// <summary>
	/// A hidden panel with a title and a list. Enter on a row hides it and calls the select handlers
	/// with the row's id (its first column) and its index in the items set; Escape hides it; other keys go
	/// to the key handler.
	/// </summary>
	public class GridView : UserControl
	{
		public delegate void OnHideEventHandler(object source);
		public event OnHideEventHandler OnHide;

		private readonly Label labelTitle = new Label();
		private readonly ListView listView = new ListView();
		private List<ListHeader> headers = new List<ListHeader>();
		private Action<string> selectIdHandler;
		private Action<int> selectIndexHandler;
		private KeyEventHandler keyDownHandler;
		private Action closeHandler;
		/// <summary>
		/// Gives the size for ShowControl() only when the grid has no Parent; it stays Size.Empty
		/// until SetParentSize is called.
		/// </summary>
		private Size parentSize;

		public string Title
		{
			get { return labelTitle.Text; }
			set { labelTitle.Text = value; }
		}

		/// <summary>When set, only the rows that contain SearchText are listed.</summary>
		public bool HasSearch { get; set; }
		public string SearchText { get; set; }
		/// <summary>The control that gets the focus when the grid hides.</summary>
		public Control CurrentControl { get; set; }

		public GridView()
		{
			labelTitle.Dock = DockStyle.Top;
			labelTitle.Height = 24;
			labelTitle.TextAlign = ContentAlignment.MiddleCenter;
			labelTitle.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			listView.Dock = DockStyle.Fill;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.HideSelection = false;
			listView.MultiSelect = false;
			listView.KeyDown += listView_KeyDown;
			// Widths are percentages, so they must be recomputed each time the list's width
			// changes.
			listView.Resize += (sender, e) => SetColumnWidths();
			// The Fill list is added before the Top title so that the title docks first and the
			// list takes only the space left below it.
			Controls.Add(listView);
			Controls.Add(labelTitle);
		}

		public GridView Reset()
		{
			Utils.Invoke(this, () =>
			{
				Title = "";
				headers = new List<ListHeader>();
				listView.Columns.Clear();
				listView.Items.Clear();
			});
			// Clearing the handlers keeps a handler from an earlier use of the grid from running
			// on the next Enter, Escape or key press.
			selectIdHandler = null;
			selectIndexHandler = null;
			keyDownHandler = null;
			closeHandler = null;
			return this;
		}

		public GridView Set(string title)
		{
			Utils.Invoke(this, () => { Title = title; });
			return this;
		}

		public GridView Set(List<ListHeader> headers)
		{
			Utils.Invoke(this, () =>
			{
				this.headers = headers;
				listView.Columns.Clear();
				headers.ForEach(header => listView.Columns.Add(header.Text));
				SetColumnWidths();
			});
			return this;
		}

		public GridView Set(List<ListItem> items)
		{
			Utils.Invoke(this, () =>
			{
				listView.Items.Clear();

				foreach (ListItem item in items)
				{
					// A null value shows as an empty cell.
					string[] texts = item.Values.Select(value => value == null ? "" : value.ToString()).ToArray();

					// Rows are dropped only when HasSearch is set and SearchText is not empty. The
					// match is case-sensitive, and any one cell that contains the text keeps the
					// row.
					if (HasSearch && !string.IsNullOrEmpty(SearchText) && !texts.Any(text => text.Contains(SearchText)))
						continue;

					ListViewItem row = new ListViewItem(texts);
					row.ForeColor = item.ForeColor;
					// Example: with three items and the first filtered out, the two rows shown get
					// Tags 1 and 2, so Enter on the top row passes 1 to the select-index handler.
					// IndexOf finds the first equal item, so one ListItem listed twice gets its
					// first index in both rows.
					row.Tag = items.IndexOf(item);
					listView.Items.Add(row);
				}
			});
			return this;
		}

		public GridView ShowControl()
		{
			// Without a Parent, the grid is placed at the origin with the size given to
			// SetParentSize.
			Utils.Invoke(this, () => { Bounds = new Rectangle(Point.Empty, Parent != null ? Parent.ClientSize : parentSize); });
			return Display();
		}

		public GridView ShowControl(Point location, Size size)
		{
			Utils.Invoke(this, () => { Bounds = new Rectangle(location, size); });
			return Display();
		}

		private GridView Display()
		{
			Utils.Invoke(this, () =>
			{
				Visible = true;
				BringToFront();
				// Mono leaves the column headers blank once the list was hidden: laying the view out anew shows them
				listView.View = View.List;
				listView.View = View.Details;

				// Selecting and focusing the first row lets Enter choose it at once. An empty list
				// leaves nothing selected, and Enter then does nothing.
				if (listView.Items.Count > 0)
				{
					listView.Items[0].Selected = true;
					listView.Items[0].Focused = true;
				}

				listView.Focus();
			});
			return this;
		}

		public GridView SetSelectIdHandler(Action<string> handler)
		{
			selectIdHandler = handler;
			return this;
		}

		public GridView SetSelectIndexHandler(Action<int> handler)
		{
			selectIndexHandler = handler;
			return this;
		}

		public GridView SetKeyDownHandler(KeyEventHandler handler)
		{
			keyDownHandler = handler;
			return this;
		}

		public GridView SetOnCloseHandler(Action handler)
		{
			closeHandler = handler;
			return this;
		}

		public void SetParentSize(Size size)
		{
			parentSize = size;
		}

		private void HideControl()
		{
			Action onClose = closeHandler;
			Visible = false;

			if (onClose != null)
				onClose();

			if (CurrentControl != null)
				CurrentControl.Focus();

			if (OnHide != null)
				OnHide(this);
		}

		private void SetColumnWidths()
		{
			// Example: a 250-pixel list with headers of 33 and 66 percent gets columns of 82 and
			// 165 pixels, because integer division rounds down.
			int width = listView.ClientSize.Width;

			// Columns beyond the header count keep their width, and headers beyond the column
			// count are ignored.
			for (int i = 0; i < listView.Columns.Count && i < headers.Count; i++)
				listView.Columns[i].Width = width * headers[i].WidthPercent / 100;
		}

		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					// With no row selected, Enter is left unhandled and the grid stays shown.
					if (listView.SelectedIndices.Count == 0)
						break;

					int index = (int)listView.SelectedItems[0].Tag;
					string id = listView.SelectedItems[0].Text;
					// The id, index and both handlers are read before HideControl. A close handler
					// or OnHide subscriber that calls Reset or sets other handlers therefore does
					// not change what this Enter reports, and the select handlers run after the
					// grid is already hidden.
					Action<string> onSelectId = selectIdHandler;
					Action<int> onSelectIndex = selectIndexHandler;
					HideControl();

					if (onSelectId != null)
						onSelectId(id);

					if (onSelectIndex != null)
						onSelectIndex(index);
					e.Handled = true;
					break;
				case Keys.Escape:
					HideControl();
					e.Handled = true;
					break;
				default:
					if (keyDownHandler != null)
						keyDownHandler(this, e);
					break;
			}
		}
	}
}
