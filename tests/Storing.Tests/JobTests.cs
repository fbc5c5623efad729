using System.Drawing;
using System.Windows.Forms;
using KTCommon.Controls;
using Xunit;

namespace Storing.Tests
{
	/// <summary>
	/// One test for each job of the storing screen, run as a worker runs it.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void StartShowsTheStartScreen()
		{
			using (Terminal terminal = new Terminal())
			{
				Assert.Equal("На складе", terminal.Ui(() => terminal.Form.Text));
				Assert.Equal("Введите номер задания и нажмите Enter", terminal.Text("textBoxDescription"));
				Assert.Equal("F1\nСправка", terminal.Ui(() => terminal.Form.Controls["labelStatus"].Text));
			}
		}

		[Fact]
		public void F1ShowsTheHelp()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.Key(Keys.F1);
				Assert.Contains("Этот режим выполняет операцию сторинга", terminal.Box());
			}
		}

		[Fact]
		public void EnterTakesATaskOfTheChosenType()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.Key(Keys.Return);
				Assert.True(terminal.Visible("gridView"));
				terminal.TakeTask();
				Assert.Equal("Сторинг :: 000101", terminal.Ui(() => terminal.Form.Text));
				Assert.Equal("K-01", terminal.Text("textBoxBucketSlot"));
			}
		}
	}
}
