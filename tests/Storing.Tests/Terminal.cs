using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Storing.Tests
{
	/// <summary>
	/// The program as Program joins it, on its own UI thread, against the server stand-in on the tests'
	/// loopback address. Keys go to the focused control as the window would pass them, scans come in on
	/// the scanner's standard input, and message boxes are caught, read and answered.
	/// </summary>
	public sealed class Terminal : IDisposable
	{
		/// <summary>
		/// Stands in for standard input: ReadLine blocks until a scan is added, and gives null once
		/// adding is completed and nothing is left, which ends the Scanner's read loop.
		/// </summary>
		private sealed class ScanInput : TextReader
		{
			public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

			public override string ReadLine()
			{
				string line;
				return Lines.TryTake(out line, Timeout.Infinite) ? line : null;
			}
		}

		/// <summary>
		/// Every wait here (the window showing, a condition, a message box, the UI thread ending)
		/// gives up after 15 seconds.
		/// </summary>
		private static readonly TimeSpan Patience = TimeSpan.FromSeconds(15);
		private readonly ScanInput scans = new ScanInput();
		/// <summary>
		/// Boxes already answered may still be visible for a moment, so Box must not pick them a
		/// second time.
		/// </summary>
		private readonly HashSet<Form> answered = new HashSet<Form>();
		private readonly Thread ui;
		public StoringServer.Server Server { get; private set; }
		public StoringForm Form { get; private set; }

		static Terminal()
		{
			// the server stand-in shares this process's thread pool with xunit and the program's calls
			ThreadPool.SetMinThreads(64, 64);
		}

		public Terminal()
		{
			StartServer();
			// This must come before the form is built, because a Scanner reads whatever Console.In
			// is at the moment it is constructed.
			Console.SetIn(scans);
			ManualResetEventSlim shown = new ManualResetEventSlim();
			Exception failure = null;
			ui = new Thread(() =>
			{
				try
				{
					Form = new StoringForm();
					Form.Shown += (sender, e) => shown.Set();
					Application.Run(Form);
				}
				catch (Exception ex)
				{
					// Setting shown on failure lets the constructor throw at once instead of
					// waiting out Patience.
					failure = ex;
					shown.Set();
				}
			});
			ui.Start();

			if (!shown.Wait(Patience) || failure != null)
			{
				// Stops the server so that its listener lets go of the address before the
				// constructor throws.
				Server.Stop();
				throw new InvalidOperationException("the window did not show", failure);
			}
		}

		/// <summary>
		/// Each call builds a fresh server from data.json, so a restarted server starts again from
		/// the file's state.
		/// </summary>
		public void StartServer()
		{
			string folder = Path.GetDirectoryName(typeof(Terminal).Assembly.Location);
			Server = new StoringServer.Server(ConfigurationManager.AppSettings["ServerAddress"], Path.Combine(folder, "data.json"));
			Server.Start();
		}

		public T Ui<T>(Func<T> read)
		{
			// Controls may only be read on the UI thread; Invoke runs the read there and blocks
			// until it is done.
			return (T)Form.Invoke(read);
		}

		public T Field<T>(string name)
		{
			// A wrong field name makes GetField give null, so this throws a NullReferenceException
			// instead of returning null.
			return (T)typeof(StoringForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public string Text(string control)
		{
			return Ui(() => Field<Control>(control).Text);
		}

		public string Status()
		{
			// The string indexer searches only the form's direct children.
			return Ui(() => Form.Controls["labelStatus"].Text);
		}

		/// <summary>
		/// The rows of the list in the grid or in the barcode editor.
		/// </summary>
		public ListView List(string control)
		{
			return Ui(() => Field<Control>(control).Controls.OfType<ListView>().First());
		}

		/// <summary>
		/// Waits until the offering's fields are filled and the total box takes the quantity.
		/// </summary>
		public void WaitForOffering(string name)
		{
			WaitFor(() => Field<Control>("labelOffering").Text == name && Field<Control>("textBoxTotalQuantity").Focused, name);
		}

		public string GridTitle()
		{
			return Ui(() => Field<KTCommon.Controls.GridView>("gridView").Title);
		}

		public bool Visible(string control)
		{
			return Ui(() => Field<Control>(control).Visible);
		}

		/// <summary>
		/// Presses a key in the focused control: the message goes the way the window's loop sends it.
		/// </summary>
		public void Key(Keys key)
		{
			Form.BeginInvoke((Action)(() =>
			{
				Control focused = Focused();
				// Only a key-down message is sent and no character message, which is why text is
				// put in with Type.
				Message message = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero);

				// PreProcessMessage gives the form's own key handling the first chance; only a key
				// it leaves unhandled reaches the control's WndProc.
				if (!focused.PreProcessMessage(ref message))
					typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focused, new object[] { message });
			}));
			// Invoke runs after the queued key, so Key returns only once the key has been handled.
			Ui(() => 0);
		}

		/// <summary>
		/// Types text into the focused box, as a worker typing it over the selection.
		/// </summary>
		public void Type(string text)
		{
			// This replaces the whole text at once, so no key handlers run, only those that react
			// to a change of the text.
			Ui(() => Focused().Text = text);
		}

		/// <summary>
		/// Clicks into a box: it takes the focus.
		/// </summary>
		public void Click(string control)
		{
			Ui(() => Field<Control>(control).Focus());
		}

		public void Scan(string code)
		{
			scans.Lines.Add(code);
		}

		public void WaitFor(Func<bool> condition, string what)
		{
			DateTime end = DateTime.Now + Patience;

			while (!Ui(condition))
			{
				// An open message box usually says why the condition never came, so its caption
				// and text are added to the failure.
				Assert.True(DateTime.Now < end, "waited in vain for " + what + string.Concat(OpenBoxes().Select(box => "; box: " + Describe(box))));
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Waits for the next message box, answers it and gives back its caption and text.
		/// </summary>
		public string Box(DialogResult answer = DialogResult.OK)
		{
			DateTime end = DateTime.Now + Patience;
			Form box;

			while ((box = OpenBoxes().FirstOrDefault(form => !answered.Contains(form))) == null)
			{
				Assert.True(DateTime.Now < end, "no message box showed");
				Thread.Sleep(50);
			}

			answered.Add(box);
			// The text is read before answering, while the box is still open.
			string text = Describe(box);
			// Setting DialogResult on the box's own thread closes the modal box with that answer.
			box.BeginInvoke((Action)(() => box.DialogResult = answer));
			WaitFor(() => !box.Visible, "the box to close");
			return text;
		}

		/// <summary>
		/// Takes the first storing task as a worker does: Enter, then Enter on "Сторинг".
		/// </summary>
		public void TakeTask()
		{
			Key(Keys.Return);
			Key(Keys.Return);
			WaitFor(() => Field<Control>("textBoxOfferingCode").Enabled, "the task's bucket slot");
		}

		public void OpenOffering(string code)
		{
			Type(code);
			Key(Keys.Return);
			WaitFor(() => Field<Control>("textBoxTotalQuantity").Focused, "the offering " + code);
		}

		private Control Focused()
		{
			// Follows the ActiveControl chain down to the innermost control that has the focus.
			Control focused = Form;

			while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
				focused = ((ContainerControl)focused).ActiveControl;

			return focused;
		}

		private static string Describe(Form box)
		{
			return box.Text + "\n" + box.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		}

		private static List<Form> OpenBoxes()
		{
			// Reading OpenForms from this thread throws if the UI thread opens or closes a window
			// at the same moment, so the read is tried again.
			while (true)
			{
				try
				{
					return Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToList();
				}
				catch (InvalidOperationException)
				{
					// a window opened or closed meanwhile
				}
			}
		}

		public void Dispose()
		{
			// Completing the scan input ends the Scanner's read thread.
			scans.Lines.CompleteAdding();
			// Open boxes are cancelled first; then disposing the form ends Application.Run on the
			// UI thread.
			OpenBoxes().ForEach(box => box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.Cancel)));
			Form.BeginInvoke((Action)Form.Dispose);
			ui.Join(Patience);
			Server.Stop();
		}
	}
}
