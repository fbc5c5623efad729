/*
 * Shows a centred prompt panel with a title, an optional description and one input box, and
 * reports the typed value on Enter. Callers set Title, Description and DescriptionLines and call
 * ShowControl. They then read the value through ValAsStr, ValAsInt or ValAsDecimal in the
 * OnValueChanged handler. The panel's height is computed from its children, so a description shows
 * only after DescriptionLines is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KTCommon.Controls
{
	/// <summary>
	/// A hidden panel that asks for one value: a title, a few lines of description and an input box.
	/// Enter raises OnValueChanged with the input box as sender; Escape or HideControl hides it and raises OnHide.
	/// </summary>
	public class SplashInputExt : UserControl
	{
		private const int LineHeight = 18;

		public event EventHandler OnValueChanged;
		public event EventHandler OnHide;

		private readonly Label labelTitle = new Label();
		private readonly Label labelDescription = new Label();
		private readonly TextBox textBoxValue = new TextBox();
		private ushort descriptionLines;
		private Size parentSize;

		public string Title
		{
			get { return labelTitle.Text; }
			set { Utils.SetText(labelTitle, value); }
		}

		public string Description
		{
			get { return labelDescription.Text; }
			set { Utils.SetText(labelDescription, value); }
		}

		public ushort DescriptionLines
		{
			get { return descriptionLines; }
			set
			{
				descriptionLines = value;
				// Each line adds 18 pixels, so 3 lines make the label 54 high; Center reads this
				// height on the next ShowControl or ParentSize change.
				Utils.Invoke(this, () => { labelDescription.Height = value * LineHeight; });
			}
		}

		public bool IsCloseOnEnter { get; set; }

		public bool IsVisible
		{
			get { return Visible; }
			set { Utils.Invoke(this, () => { Visible = value; }); }
		}

		public string ValAsStr
		{
			get { return Utils.GetText(textBoxValue); }
			set { SetValue(value); }
		}

		public int ValAsInt
		{
			// The cast truncates toward zero, so 2,9 gives 2; a value too large for int throws
			// OverflowException.
			get { return (int)Utils.StrToDecimal(ValAsStr); }
			set { SetValue(value.ToString()); }
		}

		public decimal ValAsDecimal
		{
			get { return Utils.StrToDecimal(ValAsStr); }
			set { SetValue(value.ToString()); }
		}

		public Size ParentSize
		{
			get { return parentSize; }
			set
			{
				parentSize = value;
				// Recentres at once, using this size only when there is no Parent.
				Utils.Invoke(this, Center);
			}
		}

		public SplashInputExt()
		{
			labelTitle.Dock = DockStyle.Top;
			labelTitle.Height = 24;
			labelTitle.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			labelDescription.Dock = DockStyle.Top;
			// Starting at 0 hides the description until DescriptionLines is set.
			labelDescription.Height = 0;
			textBoxValue.Dock = DockStyle.Top;
			textBoxValue.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			textBoxValue.KeyDown += textBoxValue_KeyDown;
			// Added in the reverse of their top-to-bottom order, because docking lays out the last
			// added control first.
			Controls.Add(textBoxValue);
			Controls.Add(labelDescription);
			Controls.Add(labelTitle);
			Padding = new Padding(6);
		}

		public void SetValue(string value)
		{
			Utils.SetText(textBoxValue, value);
		}

		public void ShowControl()
		{
			Utils.Invoke(this, () =>
			{
				Center();
				Visible = true;
				BringToFront();
				textBoxValue.Focus();
			});
		}

		public void HideControl()
		{
			Utils.Invoke(this, () =>
			{
				if (!Visible)
					return;

				Visible = false;

				if (OnHide != null)
					OnHide(this, EventArgs.Empty);
			});
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Passes focus on to the input box, so focusing the panel lands in it.
			textBoxValue.Focus();
		}

		private void Center()
		{
			Size parent = Parent != null ? Parent.ClientSize : parentSize;
			// With no description the height is 24 + 0 + the box height + 12 of padding; the width
			// is four fifths of the parent, centred both ways.
			int height = labelTitle.Height + labelDescription.Height + textBoxValue.Height + Padding.Vertical;
			int width = parent.Width * 4 / 5;
			Bounds = new Rectangle((parent.Width - width) / 2, (parent.Height - height) / 2, width, height);
		}

		private void textBoxValue_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					e.Handled = true;

					// The sender is the input box, not this panel, and the handler runs while the
					// panel is still visible, before any close.
					if (OnValueChanged != null)
						OnValueChanged(textBoxValue, EventArgs.Empty);

					if (IsCloseOnEnter)
						HideControl();
					break;
				case Keys.Escape:
					e.Handled = true;
					HideControl();
					break;
			}
		}
	}
}
