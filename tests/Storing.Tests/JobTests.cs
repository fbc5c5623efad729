/*
 * Acceptance tests that drive the storing screen through a Terminal object using key presses,
 * typed text, clicks and scans, then read back the form title, field contents, list rows and
 * message boxes. Each test opens its own Terminal inside a using block, so it is disposed when the
 * test ends. The expected names, codes and quantities are fixed values of the warehouse data
 * behind the server, not values computed here.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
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
				// The form title holds the task number and customer once a task is taken, and it
				// returns to this text when no task is open.
				Assert.Equal("На складе", terminal.Ui(() => terminal.Form.Text));
				Assert.Equal("Введите номер задания и нажмите Enter", terminal.Text("textBoxDescription"));
				Assert.Equal("F1\nСправка", terminal.Status());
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
				Assert.Equal("000101 :: ТОВ Ромашка", terminal.Ui(() => terminal.Form.Text));
				// K-01 is the bucket slot the server gives the taken task.
				Assert.Equal("K-01", terminal.Text("textBoxBucketSlot"));
			}
		}

		[Fact]
		public void F3ListsTheTasksByPagesAndEnterTakesOne()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.Key(Keys.F3);
				// The status shows the current page and the page count the server reported for the
				// tasks list.
				Assert.Equal("Задания: страница 1 из 2", terminal.Status());
				ListView list = terminal.List("gridView");
				// The first page shows five rows, and each row's colour is checked in list order.
				Assert.Equal(new[] { Color.SkyBlue, Color.SkyBlue, Color.Blue, Color.Green, Color.Black },
					terminal.Ui(() => list.Items.Cast<ListViewItem>().Select(row => row.ForeColor).ToArray()));
				// Right moves to the next page, and Left goes back to the first page before a row
				// is chosen.
				terminal.Key(Keys.Right);
				Assert.Equal("Задания. [Стр. 2]", terminal.GridTitle());
				terminal.Key(Keys.Left);
				// The grid selects its first row when shown, so one Down chooses the second task.
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Form.Text == "000102 :: ФОП Петренко", "the second task");
			}
		}

		[Fact]
		public void AScannedBarcodeOpensItsOffering()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.Scan("4820000000017");
				terminal.WaitForOffering("Молоко 2,5% 1 л");
				Assert.Equal("10", terminal.Text("labelNeedQuantity"));
				Assert.Equal("A-01-01", terminal.Text("textBoxDescription"));
			}
		}

		[Fact]
		public void F3ListsTheOfferingsAndEnterOpensOneWithTheChosenBarcode()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.Key(Keys.F3);
				Assert.Equal(Color.Red, terminal.Ui(() => terminal.List("gridView").Items[1].ForeColor));
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				// Choosing an offering from the list opens a second grid for its barcodes, and
				// Down picks the second barcode.
				terminal.WaitFor(() => terminal.GridTitle() == "Штрих-коды", "the barcode chooser");
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				// The chosen barcode's quantifier, 6, is filled in, while the need stays that of
				// the offering.
				terminal.WaitFor(() => terminal.Field<Control>("textBoxQuantifier").Text == "6", "the box barcode");
				Assert.Equal("Вода мінеральна 0,5 л", terminal.Text("labelOffering"));
				Assert.Equal("12", terminal.Text("labelNeedQuantity"));
			}
		}

		[Fact]
		public void F10OpensTheNextOfferingStillNeeded()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.Key(Keys.F10);
				terminal.WaitForOffering("Молоко 2,5% 1 л");
			}
		}

		[Fact]
		public void AQuantityGoesIntoTheBucketAndTheWholeNeedAsksForAStorageSlot()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("14820000000021");
				// The typed 13 leaves the total field red. Typing 2 into the quantity field then
				// gives a total of 12, and Enter with that total asks for a storage slot.
				terminal.Type("13");
				Assert.Equal(Color.Red, terminal.Ui(() => terminal.Field<Control>("textBoxTotalQuantity").BackColor));
				terminal.Click("textBoxQuantity");
				terminal.Type("2");
				Assert.Equal("12", terminal.Text("textBoxTotalQuantity"));
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Field<Control>("splashInputExt").Visible, "the storage slot prompt");
				// The prompt lists the customer's storage slots as one text joined with commas.
				Assert.Contains("A-01-01, A-02-01", terminal.Ui(() => terminal.Field<Control>("splashInputExt").Controls[1].Text));
			}
		}

		[Fact]
		public void ScanningAnotherBarcodePutsTheOpenOfferingIntoTheBucket()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("4820000000017");
				terminal.Type("4");
				// Scanning another barcode while 4 is typed puts those 4 units into the bucket
				// before the scanned offering opens, and the offerings list then shows 4 for the
				// first offering.
				terminal.Scan("4820000000024");
				terminal.WaitForOffering("Вода мінеральна 0,5 л");
				terminal.Key(Keys.F3);
				terminal.WaitFor(() => terminal.GridTitle() == "Продукты. [1]", "the offerings list");
				Assert.Equal("4", terminal.Ui(() => terminal.List("gridView").Items[0].SubItems[4].Text));
			}
		}

		[Fact]
		public void TheLastGoodsMovedToAStorageSlotCloseTheTask()
		{
			using (Terminal terminal = new Terminal())
			{
				// No task is taken first. Because the grid selects its first row when shown, three
				// Downs and Enter take the fourth task of the list, which leads to the storage
				// slot prompt.
				terminal.Key(Keys.F3);
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Field<Control>("splashInputExt").Visible, "the storage slot prompt");
				terminal.Type("A-01-02");
				terminal.Key(Keys.Return);
				// The closing message is checked before the screen returns to its start state.
				Assert.Contains("Задание {0} закрыто", terminal.Box());
				terminal.WaitFor(() => terminal.Form.Text == "На складе", "the start screen");
			}
		}

		[Fact]
		public void F4EditsTheBarcodesAndTheSavedOneIsFilledIn()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("4820000000017");
				terminal.Key(Keys.F4);
				Assert.True(terminal.Visible("barcodeEditor"));
				// Typed text and Enter add a barcode, then 12 and Enter set its quantifier.
				terminal.Type("4820000000099");
				terminal.Key(Keys.Return);
				terminal.Type("12");
				terminal.Key(Keys.Return);
				// A scan inside the editor adds that code with quantifier 1 and focuses its field,
				// and the typed 6 then replaces the 1.
				terminal.Scan("4820000000088");
				terminal.WaitFor(() => terminal.Field<Control>("barcodeEditor").Controls.OfType<TextBox>().Any(box => box.Focused && box.Text == "1"), "the scanned barcode");
				terminal.Type("6");
				terminal.Key(Keys.Return);
				// F5 saves the barcodes and hides the editor, and the last saved barcode becomes
				// the chosen one along with its quantifier.
				terminal.Key(Keys.F5);
				terminal.WaitFor(() => !terminal.Field<Control>("barcodeEditor").Visible, "the saved barcodes");
				Assert.Equal("4820000000088", terminal.Text("textBoxOfferingCode"));
				Assert.Equal("6", terminal.Text("textBoxQuantifier"));
				// As in the Escape test, the first Escape clears a field and the second drops the
				// offering. Opening the offering by the first new barcode then checks that it was
				// saved.
				terminal.Key(Keys.Escape);
				terminal.Key(Keys.Escape);
				terminal.OpenOffering("4820000000099");
				Assert.Equal("Молоко 2,5% 1 л", terminal.Text("labelOffering"));
			}
		}

		[Fact]
		public void F8PrintsTheStoringLabel()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.Key(Keys.F8);
				// Box answers the print question with Yes.
				Assert.Contains("Хотите распечатать ярлык?", terminal.Box(DialogResult.Yes));
				terminal.WaitFor(() => terminal.Server.Labels.Count == 1, "the label");
				// The label carries the task number and the bucket slot.
				Assert.Contains("000101", terminal.Server.Labels[0]);
				Assert.Contains("K-01", terminal.Server.Labels[0]);
			}
		}

		[Fact]
		public void EscapeClearsTheFieldThenDropsTheOfferingThenTheTaskThenAsksToExit()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("4820000000017");
				terminal.Key(Keys.Escape);
				Assert.Equal("", terminal.Text("textBoxTotalQuantity"));
				terminal.Key(Keys.Escape);
				terminal.WaitFor(() => terminal.Field<Control>("labelOffering").Text == "", "the offering dropped");
				terminal.Key(Keys.Escape);
				terminal.WaitFor(() => terminal.Form.Text == "На складе", "the task dropped");
				terminal.Key(Keys.Escape);
				// Answering No to the exit question keeps the form open.
				Assert.Contains("Вы действительно хотите выйти?", terminal.Box(DialogResult.No));
				Assert.True(terminal.Ui(() => terminal.Form.Visible));
			}
		}
	}
}
