/*
 * Gives task screens a docked status line, modal message boxes and a way to save and restore
 * keyboard focus, each callable from any thread through Utils. Derived screens override
 * SetDescription when they have a description box, and they add their own controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace KTCommon.Controls
{
	/// <summary>
	/// Base of the task screens: a status line at the bottom, message boxes and focus keeping.
	/// </summary>
	public class TaskCommonForm : Form
	{
		protected Color backColor;
		protected int page = 1;

		private readonly Label labelStatus;
		private Control focusedControl;

		public TaskCommonForm()
		{
			labelStatus = new Label();
			labelStatus.Dock = DockStyle.Bottom;
			labelStatus.Height = 32;
			labelStatus.BorderStyle = BorderStyle.Fixed3D;
			labelStatus.TextAlign = ContentAlignment.MiddleLeft;
			labelStatus.Name = "labelStatus";
			Controls.Add(labelStatus);
		}

		public void SetStatus()
		{
			SetStatus(string.Empty);
		}

		public void SetStatus(string status)
		{
			Utils.SetText(labelStatus, status);
		}

		public void SetDescription()
		{
			SetDescription(null);
		}

		/// <summary>
		/// Screens with a description box show msg there.
		/// </summary>
		protected virtual void SetDescription(object msg)
		{
		}

		public void ShowError(string message)
		{
			Show(message, "Ошибка", MessageBoxIcon.Error);
		}

		public void ShowWarning(string message)
		{
			Show(message, "Внимание", MessageBoxIcon.Warning);
		}

		public void ShowInfo(string message)
		{
			Show(message, "Информация", MessageBoxIcon.Information);
		}

		private void Show(string message, string caption, MessageBoxIcon icon)
		{
			// Utils.Invoke waits for the action, so a call from another thread blocks until the
			// box is closed.
			Utils.Invoke(this, () => { MessageBox.Show(this, message, caption, MessageBoxButtons.OK, icon); });
		}

		public void BackupFocus()
		{
			Utils.Invoke(this, () => { focusedControl = ActiveControl; });
		}

		public void RestoreFocus()
		{
			Utils.Invoke(this, () =>
			{
				// Skips a control that was never saved or that can no longer take focus, such as a
				// hidden one.
				if (focusedControl != null && focusedControl.CanFocus)
					focusedControl.Focus();
			});
		}
	}
}
