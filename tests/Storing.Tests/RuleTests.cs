using System.Windows.Forms;
using Xunit;

namespace Storing.Tests
{
	/// <summary>
	/// The rules, branches and error paths the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void ATypeWithNoOpenTaskLeftWarns()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.Key(Keys.Return);
				// Down then Enter picks the entry below the one TakeTask picks with its second
				// Enter.
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Form.Text == "000201 :: ТОВ Ромашка", "the complectation task");
				// Escape drops the task, and the title falls back to the start screen's text.
				terminal.Key(Keys.Escape);
				terminal.WaitFor(() => terminal.Form.Text == "На складе", "the task dropped");
				terminal.Key(Keys.Return);
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Return);
				// Box answers the box with OK and returns caption plus text, so Contains matches
				// either.
				Assert.Contains("не найдено", terminal.Box());
			}
		}

		[Fact]
		public void AnUnknownBarcodeIsAnError()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				// Type sets the text of the focused control, the code box TakeTask waited to be
				// enabled.
				terminal.Type("000");
				terminal.Key(Keys.Return);
				Assert.Contains("Предложения с кодом 000 нет в задании 000101", terminal.Box());
			}
		}

		[Fact]
		public void TheQuantityMustBeAboveZeroAndWithinTheNeed()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("4820000000017");
				terminal.Type("0");
				terminal.Key(Keys.Return);
				Assert.Contains("Недопустимое количество", terminal.Box());
				// Click puts the focus back into the total box before each new try.
				terminal.Click("textBoxTotalQuantity");
				terminal.Type("11");
				terminal.Key(Keys.Return);
				Assert.Contains("Недопустимое количество", terminal.Box());
				terminal.Click("textBoxTotalQuantity");
				// 0 and 11 are refused and 10 is accepted, so 10 is the upper bound here.
				terminal.Type("10");
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Field<Control>("splashInputExt").Visible, "the storage slot prompt");
			}
		}

		[Fact]
		public void TheStorageSlotPromptRefusesAnEmptyOrUnknownSlotAndStays()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.OpenOffering("4820000000017");
				terminal.Type("10");
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.Field<Control>("splashInputExt").Visible, "the storage slot prompt");
				terminal.Key(Keys.Return);
				Assert.Contains("Не вказано код комірки", terminal.Box());
				terminal.Type("Z-99");
				terminal.Key(Keys.Return);
				Assert.Contains("Ячейка хранения Z-99 не найдена", terminal.Box());
				// After both refusals the slot prompt is still shown.
				Assert.True(terminal.Visible("splashInputExt"));
			}
		}

		[Fact]
		public void AServerThatIsDownShowsTheErrorAndTheFormStaysUsable()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				// StartServer later makes a new server on the same address from the same data
				// file.
				terminal.Server.Stop();
				terminal.Key(Keys.F3);
				Assert.Contains("Сервер недоступен", terminal.Box());
				terminal.StartServer();
				terminal.Key(Keys.F3);
				terminal.WaitFor(() => terminal.GridTitle() == "Продукты. [1]", "the offerings list");
			}
		}

		[Fact]
		public void TheBarcodeEditorHasNothingToSaveForAnOfferingWithoutBarcodes()
		{
			using (Terminal terminal = new Terminal())
			{
				terminal.TakeTask();
				terminal.Key(Keys.F3);
				terminal.Key(Keys.Down);
				terminal.Key(Keys.Down);
				// Two Downs then Enter open the third row of the offerings list.
				terminal.Key(Keys.Return);
				terminal.WaitFor(() => terminal.GridTitle() == "Штрих-коды", "the empty barcode chooser");
				terminal.Key(Keys.Escape);
				// F4 opens the barcode editor, and F5 tries to save it.
				terminal.Key(Keys.F4);
				Assert.True(terminal.Visible("barcodeEditor"));
				terminal.Key(Keys.F5);
				Assert.Contains("Нет данных для сохранения", terminal.Box());
			}
		}
	}
}
