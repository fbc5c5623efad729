/*
 * Shows an offering's barcodes as a list over two input boxes and lets the user choose one, add
 * one or change one, all in a private working list. SetOffering loads the list and resets the
 * state, and ShowControl sizes and shows the panel. The key handlers then move between the list
 * and the boxes. selectedIndex marks the chosen row and editIndex the row being changed; both
 * index barcodes and are -1 when unset. OnSave and OnHide hand the list and selectedIndex to the
 * caller, and public members route control work through Utils.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using KTCommon.v2.Models.BarcodeEditor;

namespace KTCommon.Controls
{
	/// <summary>
	/// A hidden panel to edit an offering's barcodes. In the list Enter chooses a barcode and F2 takes it
	/// into the boxes to change it; Enter in the quantifier box adds the typed barcode (or applies the change)
	/// and chooses it; F5 saves (OnSave gets every barcode and the chosen index); Escape hides (OnHide).
	/// </summary>
	public class BarcodeEditor : UserControl
	{
		public delegate void OnSaveEventHandler(object sender, BarcodeEventArgs e);
		public delegate void OnHideEventHandler(object sender, BarcodeEventArgs e);
		public event OnSaveEventHandler OnSave;
		public event OnHideEventHandler OnHide;

		private readonly Label labelOffering = new Label();
		private readonly ListView listView = new ListView();
		private readonly TextBox textBoxCode = new TextBox();
		private readonly TextBox textBoxQuantifier = new TextBox();
		private List<Barcode> barcodes = new List<Barcode>();
		/// <summary>
		/// FillList highlights this row in yellow, and it is reported as SelectedIndex; it stays -1
		/// until Enter in the list or a successful add or change.
		/// </summary>
		private int selectedIndex = -1;
		/// <summary>
		/// Set by F2; while it is not -1, Enter in the quantifier box overwrites that row instead
		/// of appending one.
		/// </summary>
		private int editIndex = -1;
		/// <summary>
		/// ShowControl uses this size only when the control has no Parent.
		/// </summary>
		private Size parentSize;

		public bool IsVisible
		{
			get { return Visible; }
			set { Utils.Invoke(this, () => { Visible = value; }); }
		}

		public bool IsTextBoxFocused
		{
			get
			{
				bool focused = false;
				// Invoke runs the lambda before returning, so focused is already set; if the form
				// is disposed the lambda is skipped and this stays false.
				Utils.Invoke(this, () => { focused = textBoxCode.Focused; });
				return focused;
			}
			set
			{
				if (value)
					Utils.Focus(textBoxCode);
			}
		}

		public BarcodeEditor()
		{
			Label labelKeys = new Label();
			labelKeys.Text = "Enter - додати/вибрати, F2 - змінити, F5 - зберегти, Esc - вихід";
			labelKeys.Dock = DockStyle.Bottom;
			labelKeys.Height = 32;
			textBoxCode.Dock = DockStyle.Bottom;
			textBoxCode.KeyDown += textBoxCode_KeyDown;
			textBoxQuantifier.Dock = DockStyle.Bottom;
			textBoxQuantifier.KeyDown += textBoxQuantifier_KeyDown;
			labelOffering.Dock = DockStyle.Top;
			labelOffering.Height = 36;
			labelOffering.Font = new Font("Tahoma", 9F, FontStyle.Bold);
			listView.Dock = DockStyle.Fill;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.HideSelection = false;
			listView.MultiSelect = false;
			listView.Columns.Add("Штрих-код", 160);
			listView.Columns.Add("Кількість", 70);
			listView.KeyDown += listView_KeyDown;
			Controls.Add(listView);
			Controls.Add(labelOffering);
			Controls.Add(textBoxCode);
			Controls.Add(textBoxQuantifier);
			Controls.Add(labelKeys);
			Padding = new Padding(4);
		}

		public BarcodeEditor SetOffering(BarcodeOffering offering)
		{
			Utils.Invoke(this, () =>
			{
				labelOffering.Text = string.Format("{0} {1}, {2}", offering.Index, offering.Name, offering.Unit);
				// A new list, so adding does not grow offering.Barcodes, but the Barcode objects
				// are shared, and an F2 change alters them in the offering too; a null list gives
				// an empty one.
				barcodes = new List<Barcode>(offering.Barcodes ?? new List<Barcode>());
				selectedIndex = -1;
				editIndex = -1;
				textBoxCode.Text = "";
				textBoxQuantifier.Text = "1";
				FillList();
			});
			return this;
		}

		public void ShowControl()
		{
			Utils.Invoke(this, () =>
			{
				Size parent = Parent != null ? Parent.ClientSize : parentSize;
				// Centres the panel at four fifths of the parent's size: a 240x320 parent gives a
				// top-left corner at 24,32 and a size of 192x256.
				Bounds = new Rectangle(parent.Width / 10, parent.Height / 10, parent.Width * 4 / 5, parent.Height * 4 / 5);
				Visible = true;
				BringToFront();
				// as in GridView: Mono shows the column headers again only when the view is laid out anew
				listView.View = View.List;
				listView.View = View.Details;
				textBoxCode.Focus();
			});
		}

		public void HideControl()
		{
			Utils.Invoke(this, () =>
			{
				// Returning early when hidden keeps a second Escape from raising OnHide again.
				if (!Visible)
					return;

				Visible = false;

				if (OnHide != null)
					OnHide(this, new BarcodeEventArgs(barcodes, selectedIndex));
			});
		}

		/// <summary>
		/// Puts a scanned code into the code box.
		/// </summary>
		public void SetBarcode(string barcode)
		{
			Utils.SetText(textBoxCode, barcode);
			// Selecting all lets the next typed number replace what is in the quantifier box.
			Utils.Focus(textBoxQuantifier, true);
		}

		public void SetParentSize(Size size)
		{
			parentSize = size;
		}

		/// <summary>
		/// ProcessCmdKey sees a key before the focused child does, so F5 and Escape work from the
		/// list and from both boxes; returning true keeps the child from getting them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.F5:
					// OnSave gets a new list holding the same Barcode objects, while OnHide gets
					// the working list itself.
					if (OnSave != null)
						OnSave(this, new BarcodeEventArgs(new List<Barcode>(barcodes), selectedIndex));
					return true;
				case Keys.Escape:
					HideControl();
					return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void FillList()
		{
			// Rebuilding the rows drops the list's row selection, which the Enter handler then
			// restores.
			listView.Items.Clear();

			for (int i = 0; i < barcodes.Count; i++)
			{
				ListViewItem row = new ListViewItem(new string[] { barcodes[i].Code, barcodes[i].Quantifier.ToString() });

				if (i == selectedIndex)
					row.BackColor = Color.Yellow;

				listView.Items.Add(row);
			}
		}

		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
			// With no row selected, Enter and F2 do nothing.
			if (listView.SelectedIndices.Count == 0)
				return;

			int index = listView.SelectedIndices[0];

			switch (e.KeyCode)
			{
				case Keys.Return:
					selectedIndex = index;
					FillList();
					listView.Items[index].Selected = true;
					e.Handled = true;
					break;
				case Keys.F2:
					editIndex = index;
					textBoxCode.Text = barcodes[index].Code;
					textBoxQuantifier.Text = barcodes[index].Quantifier.ToString();
					textBoxCode.Focus();
					e.Handled = true;
					break;
			}
		}

		private void textBoxCode_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
				return;

			e.Handled = true;
			textBoxQuantifier.Focus();
			textBoxQuantifier.SelectAll();
		}

		private void textBoxQuantifier_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
				return;

			e.Handled = true;
			string code = textBoxCode.Text.Trim();
			// Empty or unparsable text reads as 0 and is rejected below; 0,5 and 0.5 both give
			// 0.5.
			decimal quantifier = Utils.StrToDecimal(textBoxQuantifier.Text);

			if (code.Length == 0 || quantifier <= 0)
			{
				// On failure editIndex and both boxes keep their values, so the input can be
				// corrected.
				Utils.Beep(BeepType.Error);
				return;
			}

			if (editIndex >= 0)
			{
				barcodes[editIndex].Code = code;
				barcodes[editIndex].Quantifier = quantifier;
				selectedIndex = editIndex;
			}
			else
			{
				// Barcodes added here get a null ID and a weight of 0.
				barcodes.Add(new Barcode(null, code, quantifier, 0));
				selectedIndex = barcodes.Count - 1;
			}

			editIndex = -1;
			textBoxCode.Text = "";
			textBoxQuantifier.Text = "1";
			FillList();
			textBoxCode.Focus();
		}
	}
}
