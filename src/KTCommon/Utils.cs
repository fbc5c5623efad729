/*
 * Plays feedback sounds, parses numbers and wraps control access so that each property read or
 * write runs on the thread that owns the control's form. Every control helper goes through Invoke,
 * which waits for the action to finish and skips it once the form is disposed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Media;
using System.Windows.Forms;

namespace KTCommon
{
	public enum BeepType
	{
		/// <summary>
		/// Beep has no case for None, so it plays no sound.
		/// </summary>
		None,
		Success,
		Error,
		Scanning
	}

	/// <summary>
	/// Helpers for controls that may be called from any thread: each runs on the control's own thread.
	/// </summary>
	public static class Utils
	{
		internal static void Invoke(Control control, Action action)
		{
			// The form owns the window's thread; a control that is not on a form is used itself.
			Control owner = control.FindForm() ?? control;

			// A skipped action leaves its outputs at their starting values, so GetText then
			// returns null.
			if (owner.IsDisposed || owner.Disposing)
				return;

			if (owner.InvokeRequired)
			{
				try
				{
					owner.Invoke(action);
				}
				catch (ObjectDisposedException)
				{
					// the window was closed meanwhile
				}
			}
			else
				action();
		}

		public static void Beep(BeepType beepType)
		{
			switch (beepType)
			{
				case BeepType.Error:
					SystemSounds.Hand.Play();
					break;
				case BeepType.Success:
					SystemSounds.Asterisk.Play();
					break;
				case BeepType.Scanning:
					SystemSounds.Beep.Play();
					break;
			}
		}

		public static void SetText(Control control)
		{
			SetText(control, null);
		}

		public static void SetText(Control control, object value)
		{
			// Null becomes an empty string; any other value becomes its ToString.
			Invoke(control, () => { control.Text = value == null ? "" : value.ToString(); });
		}

		public static string GetText(Control control)
		{
			string text = null;
			Invoke(control, () => { text = control.Text; });
			return text;
		}

		public static void Focus(Control control)
		{
			Focus(control, false);
		}

		public static void Focus(Control control, bool selectAll)
		{
			Invoke(control, () =>
			{
				control.Focus();

				if (selectAll && control is TextBoxBase)
					((TextBoxBase)control).SelectAll();
			});
		}

		public static void Enable(Control control)
		{
			Enabled(control, true);
		}

		public static void Disable(Control control)
		{
			Enabled(control, false);
		}

		public static void Enabled(Control control, bool enabled)
		{
			Invoke(control, () => { control.Enabled = enabled; });
		}

		public static void SetBackColor(Control control, Color color)
		{
			Invoke(control, () => { control.BackColor = color; });
		}

		public static decimal StrToDecimal(string value)
		{
			return StrToDecimal(value, 0);
		}

		/// <summary>
		/// Reads a number written with either decimal separator; empty or bad text gives orDefault.
		/// </summary>
		public static decimal StrToDecimal(string value, decimal orDefault)
		{
			decimal result;

			// Commas become dots before parsing, so 1,5 reads as 1.5, while 1,234.5 turns into
			// 1.234.5 and gives orDefault; blank text gives orDefault too.
			if (string.IsNullOrEmpty(value) || !decimal.TryParse(value.Trim().Replace(',', '.'),
				NumberStyles.Number, CultureInfo.InvariantCulture, out result))
				return orDefault;

			return result;
		}
	}
}
