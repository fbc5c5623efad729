/*
 * Drives a warehouse storing task screen: it picks a task, a bucket slot and an offering, moves
 * scanned quantities into the bucket, then sends them to a regular slot. A single StoringProcessor
 * holds all shared state (task, bucket slot, current offering, scanner, data fetcher). The form
 * calls its methods and reacts to the events it raises in the constructor. Those events feed the
 * description box, status line, quantity fields and overlay controls: the grid list, the barcode
 * editor and the slot input splash. Keyboard and scanner input are routed by which overlay is
 * visible and which box has focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KTCommon;
using KTCommon.Controls;
using KTCommon.v2;
using KTCommon.v2.Models;
using KTCommon.v2.Models.BarcodeEditor;
using KTCommon.v2.Models.Storing;
using Storing.Properties;

namespace Storing
{
    public partial class StoringForm : TaskCommonForm
	{
		#region Properties

		/// <summary>
		/// The current offering lives on the processor, so the form and the processor always see
		/// the same object; setting it to null here clears it for both.
		/// </summary>
		private StoringOffering Offering
		{
			get { return processor.Offering; }
			set { processor.Offering = value; }
		}

		/// <summary>
		/// True when everything still owed by the task is already in the bucket. Example: InTask
		/// 10, OnRegularSlot 4, OnBucketSlot 6 gives 10 - 4 = 6, so it is full. An offering with
		/// nothing in the bucket (OnBucketSlot 0) never counts as full, even if InTask equals
		/// OnRegularSlot.
		/// </summary>
		private bool IsFullOffering
		{
			get
			{
				return Offering != null && Offering.OnBucketSlot > 0 &&
					(Offering.InTask - Offering.OnRegularSlot) == Offering.OnBucketSlot;
			}
		}

		/// <summary>
		/// Delegates to the processor. Setting it to null is how Escape and a closed task drop the
		/// current task.
		/// </summary>
		private StoringTask StoreTask
		{
			get { return processor.StoreTask; }
			set { processor.StoreTask = value; }
		}

		private BucketSlot BucketSlot
		{
			get { return processor.BucketSlot; }
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Created with the form and never replaced, so the event subscriptions made in the
		/// constructor stay valid for the form's lifetime.
		/// </summary>
		StoringProcessor processor = new StoringProcessor();

		/// <summary>
		/// Stores the designer back colour in backColor before any processing event can paint the
		/// form red. processor_OnDataProcessing restores that stored colour afterwards.
		/// </summary>
		public StoringForm()
		{
			InitializeComponent();
			backColor = this.BackColor;
			textBoxDescription.BackColor = SystemColors.Info;

			// Every processor event is routed to a handler below. From here on, the form's state
			// changes mostly arrive through these callbacks and not through return values.
			processor.OnTaskStatusChanged += new TaskProcessor<StoringTask, StoringOffering>.TaskStatusChangedEventHandler(processor_OnTaskStatusChanged);
			processor.OnOfferingChanged += new TaskProcessor<StoringTask, StoringOffering>.OfferingChangedEventHandler(processor_OnOfferingChanged);
            processor.OnStoreTaskListChanged += new TaskProcessor<StoringTask, StoringOffering>.StoreTaskListChangedEventHandler(processor_OnStoreTaskListChanged);
            processor.OnOfferingsListChanged += new TaskProcessor<StoringTask, StoringOffering>.OfferingsListChangedEventHandler(processor_OnOfferingsListChanged);
            processor.Scanner.OnScanCode += new Scanner.OnScanCodeHandler(scanner_OnScanCode);
            processor.OnError += new TaskProcessor<StoringTask, StoringOffering>.OnErrorEventHandler(processor_OnError);
            processor.DataFetcher.OnProcessing += new DataFetcher.OnProcessingHandler(processor_OnDataProcessing);
			processor.OnStoreTaskChanged += new TaskProcessor<StoringTask, StoringOffering>.StoreTaskChangedEventHandler(processor_OnStoreTaskChanged);
			processor.OnBucketSlotChanged += new TaskProcessor<StoringTask, StoringOffering>.BucketSlotChangedEventHandler(processor_OnBucketSlotChanged);
		}

        #endregion

        #region Events handlers

        /// <summary>
        /// Scans are ignored with an error beep while a request is in flight. Otherwise they go to
        /// the first matching target: the main offering flow if no overlay needs input, then the
        /// slot splash, then the barcode editor's focused text box.
        /// </summary>
        private void scanner_OnScanCode(string barcode)
        {
            if (processor.DataProcessing)
            {
                Utils.Beep(BeepType.Error);
                return;
            }

            if (!splashInputExt.IsVisible && !(barcodeEditor.IsVisible && barcodeEditor.IsTextBoxFocused))
            {
                // With an offering already loaded, the scan first tries to commit the typed
                // quantity to the bucket before looking up the new code. Without one, the code is
                // just looked up.
                if (Offering != null)
                    GetOfferingWithAddToBucketSlot(barcode);
                else
                    GetOfferingByCode(barcode);
            }
            else if (splashInputExt.IsVisible)
            {
                // A scan while the slot splash is shown is taken as the target regular slot code
                // and submitted at once.
                splashInputExt.SetValue(barcode);
                MoveOfferingsToRegularSlot(barcode);
            }
            else if (barcodeEditor.IsVisible && barcodeEditor.IsTextBoxFocused)
            {
                barcodeEditor.SetBarcode(barcode);
            }
        }

        private void processor_OnError(string message)
        {
            ShowError(message);
        }

        /// <summary>
        /// Paints the form red while data is loading and back to the saved colour when done.
        /// Utils.SetBackColor is invoked from a new thread.
        /// </summary>
        private void processor_OnDataProcessing(bool loading)
        {
            new Thread(() => { Utils.SetBackColor(this, loading ? Color.Red : backColor); }).Start();
        }

        /// <summary>
        /// The splash is cleared and hidden first, so a slot prompt from the previous task can
        /// never stay on screen after the task changes.
        /// </summary>
        private void processor_OnStoreTaskChanged(StoringTask storeTask, ResultInfo resultInfo)
        {
            splashInputExt.SetValue(string.Empty);
            splashInputExt.HideControl();

            // No task: reset title, bucket box and prompts, and stop the scanner so scans are not
            // processed until a task is chosen again.
            if (storeTask == null)
            {
                SetDescription(Resources.EnterSelectTask);
                Utils.SetText(this, Resources.Title);
                Utils.SetText(textBoxBucketSlot);
                SetStatus(Resources.F1Info);
                Utils.Focus(this);
                processor.Scanner.Stop();
            }
            else
            {
                // The splash title and the window title both depend on whether the task is a
                // storing or a complectation task. The title is built as "type :: number".
                splashInputExt.Title = storeTask.Type == TaskType.Storing ? Resources.StoringSlot : Resources.ComplectSlot;
                string type = storeTask.Type == TaskType.Storing ? Resources.Storing : Resources.ReserveAllocation;
                string title = string.Format("{0} :: {1}", type, storeTask.Number);

                switch (storeTask.Status)
                {
                    // A task already in Storing status goes straight to the regular slot prompt
                    // with the scanner running.
                    case TaskStatus.Storing:
                        Utils.SetText(this, title);
                        processor.Scanner.Start();
                        ShowHideControlsForRegularSlot(true);
                        SetDescription(Resources.ScanOrEnterRegularSlot);
                        SetStatus(Resources.ScanOrEnterRegularSlot);
                        break;
                    // A closed task is shown read-only: both entry boxes are disabled and focus
                    // goes to the form.
                    case TaskStatus.Closed:
                        Utils.SetText(this, title);
                        SetDescription();
                        SetStatus("F1- Справка");
                        Utils.Enabled(textBoxBucketSlot, false);
                        Utils.Enabled(textBoxOfferingCode, false);
                        Utils.Focus(this);
                        ShowWarning(Resources.TaskClosedMsg);
                        break;
                    // Any other status asks the processor for the bucket slot. Its answer arrives
                    // through processor_OnBucketSlotChanged.
                    default:
                        Utils.SetText(this, title);
                        Utils.Focus(textBoxBucketSlot);
                        GetBucketSlot();
                        break;
                }
            }
        }

        /// <summary>
        /// A null slot re-enables manual entry in the bucket box so the user can type or scan one.
        /// A found slot locks that box and moves input on to the offering code with the scanner
        /// started.
        /// </summary>
        private void processor_OnBucketSlotChanged(BucketSlot bucketSlot, ResultInfo resultInfo)
        {
            if (bucketSlot == null)
            {
                Utils.SetText(textBoxBucketSlot);
                Utils.Enable(textBoxBucketSlot);
                Utils.Focus(textBoxBucketSlot);
                Utils.Beep(BeepType.Error);
            }
            else
            {
                Utils.SetText(textBoxBucketSlot, bucketSlot.Code);
                Utils.Disable(textBoxBucketSlot);
                Utils.Enable(textBoxOfferingCode);
                Utils.Focus(textBoxOfferingCode);

                processor.Scanner.Start();

                Utils.Beep(BeepType.Success);
            }
        }

        /// <summary>
        /// Branches on the processor's current task status, not on the taskStatus argument.
        /// </summary>
        private void processor_OnTaskStatusChanged(TaskStatus taskStatus, ResultInfo resultInfo)
        {
            switch (StoreTask.Status)
            {
                case TaskStatus.Storing:
                    ShowHideControlsForRegularSlot(true);
                    break;
                // Clearing StoreTask here leaves the screen in the same "select a task" state as
                // at start-up.
                case TaskStatus.Closed:
                    ShowInfo(Resources.TaskClosedMsg);
                    StoreTask = null;
                    SetStatus(Resources.F1Info);
                    SetDescription(Resources.EnterSelectTask);
                    Utils.Disable(textBoxBucketSlot);
                    Utils.Disable(textBoxOfferingCode);
                    Utils.Focus(this);
                    break;
                default:
                    string title = string.Format("{0} :: {1}", StoreTask.Number, StoreTask.AccountName);
                    Utils.SetText(this, title);
					SetDescription("Выберите корзину...");
					SetStatus(String.Format("Задание на склад :: {0}", StoreTask.Number));
					Utils.Enabled(textBoxBucketSlot, true);
					Utils.Focus(textBoxBucketSlot);
					processor.Scanner.Start();

					// Only a Processing task asks for the bucket slot automatically; other
					// statuses wait in the bucket box for input.
					if (StoreTask.Status == TaskStatus.Processing)
						GetBucketSlot();

					break;
            }
		}

		/// <summary>
		/// A null offering clears the fields and prompts for a scan. A fully bucketed offering is
		/// shown as done and opens the slot prompt. Otherwise the barcode is resolved: an existing
		/// one is used, a single candidate is picked at once, and several candidates open a picker.
		/// </summary>
		private void processor_OnOfferingChanged(StoringOffering offering, ResultInfo resultInfo)
		{
			if (offering == null)
			{
				Utils.Beep(BeepType.Error);
				SetStatus("Продукт :: відсутній");
				SetDescription("Відскануйте продукт!\r\nF10 - продукт з черги");
				FillControlsByOffering(offering);
				return;
			}

			Utils.Beep(BeepType.Success);

			// Same test as IsFullOffering, applied to the incoming offering. The local variable is
			// nulled so FillControlsByOffering clears the fields, but the processor's Offering is
			// left as is.
			if (offering.OnBucketSlot > 0 && ((offering.InTask - offering.OnRegularSlot) == offering.OnBucketSlot))
			{
				offering = null;
				SetStatus("Продукт :: оброблено");
				SetDescription("Продукт оброблено!\r\nF7 - на складську комірку");
				FillControlsByOffering(offering);
				ShowHideControlsForRegularSlot(true);
				return;
			}

            if (offering.Barcode != null)
            {
                FillControlsByOffering(offering);
                return;
            }

            if (offering.Barcodes != null)
            {
                if (offering.Barcodes.Count == 1)
                {
                    offering.Barcode = offering.Barcodes[0];
                    FillControlsByOffering(offering);
                    return;
                }

                // The ID column has width 0, so it is hidden but still carries the value returned
                // to the select handler.
                List<ListHeader> headers = new List<ListHeader>();
                List<ListItem> items = new List<ListItem>();

                headers.Add(new ListHeader("ID", 0));
                headers.Add(new ListHeader("Штрих-код", 60));
                headers.Add(new ListHeader("Кількість", 40));

                foreach (OfferingCode barcode in offering.Barcodes)
                {
                    List<object> buffer = new List<object>();
                    buffer.Add(barcode.ID);
                    buffer.Add(barcode.Code);
                    buffer.Add(barcode.Quantifier);
                    items.Add(new ListItem(buffer));
                }

                // The picker is centred at one fifth of the form size. Example: a 640x455 form
                // gives position (128, 91) and size 384x182. Selection looks the code up by ID in
                // the processor's current offering, not in the local offering argument.
                gridView.Reset().Set("Штрих-коды").Set(headers).Set(items)
                    .ShowControl(new Point(Size.Width / 5, Size.Height / 5), new Size(Size.Width / 5 * 3, Size.Height / 5 * 2))
                    .SetSelectIdHandler((string id) =>
                    {
                        OfferingCode barcode = Offering.Barcodes.Find(code => code.ID == id);
                        if (barcode != null)
                        {
                            Offering.Barcode = barcode;
                            FillControlsByOffering(Offering);
                        }
                    })
                    .SetOnCloseHandler(() =>
                    {
                        Utils.Focus(textBoxTotalQuantity);
                    });
            }
		}

		/// <summary>
		/// On an empty page the counter steps back one, with a floor of 1, so paging past the last
		/// page leaves the counter on the last page that had data.
		/// </summary>
		private void processor_OnStoreTaskListChanged(List<StoringTask> tasks, ResultInfo resultInfo)
		{
			if (!resultInfo.Success)
			{
				ShowError(resultInfo.Message);
				return;
			}

			if (tasks == null || tasks.Count == 0)
            {
                --page;

				if (page < 1)
					page = 1;

				MessageBox.Show(Resources.NoOfferingsToDisplay);
			}
			else
				ShowTasksList(tasks);
		}

		/// <summary>
		/// Same paging rollback as the task list. Here the empty result is reported as a warning
		/// instead of a plain message box.
		/// </summary>
		private void processor_OnOfferingsListChanged(List<StoringOffering> offerings, ResultInfo resultInfo)
		{
			if (!resultInfo.Success)
			{
				ShowError(resultInfo.Message);
				return;
			}

			if (offerings == null || offerings.Count == 0)
            {
                --page;

				if (page < 1)
					page = 1;

				ShowWarning(Resources.NoOfferingsToDisplay);
			}
			else
				ShowOfferingsList(offerings);
		}
		#endregion

        #region Функции для работы с практикой на сервере
        /// <summary>
        /// Only reports a missing task here; a found task reaches the screen through
        /// processor_OnStoreTaskChanged.
        /// </summary>
        public void GetTask(TaskType taskType)
		{
            processor.GetTask(taskType, (StoringTask task, ResultInfo resultInfo) =>
            {
                if (task == null)
                {
                    ShowWarning(Resources.TaskIsNotFound);
                }
            });
		}

        private void GetBucketSlot()
        {
            processor.GetBucketSlot();
        }

        private void GetOfferingNext()
		{
            GetOfferingNext(false);
		}

        /// <summary>
        /// Only failures are handled here; a loaded offering is expected to reach the screen
        /// through processor_OnOfferingChanged.
        /// </summary>
        private void GetOfferingNext(bool next)
        {
            processor.GetOfferingNext(next, (ResultInfo resultInfo) =>
            {
                if (!resultInfo.Success)
                {
                    ShowError(resultInfo.Message);
                }
            });
        }

        private void GetTasksList()
        {
            processor.GetTasksList(page);
            MessageBox.Show("Check :: GetTasksList()");
        }

        /// <summary>
        /// Requests the current page. The callback applies the same empty-page rollback and error
        /// status as the list events.
        /// </summary>
        private void GetOfferingsList()
        {
            processor.GetOfferingsList(page, (List<StoringOffering> offerings, ResultInfo resultInfo) =>
            {
                if (!resultInfo.Success)
                {
                    ShowError(resultInfo.Message);
                    SetStatus(Resources.OfferingsListError);
                    return;
                }

                if (offerings == null || offerings.Count == 0)
                {
                    --page;

                    if (page < 1)
                        page = 1;

                    MessageBox.Show(Resources.NoOfferingsToDisplay);
                }
                else
                    ShowOfferingsList(offerings);
            });
        }

        private void MoveOfferingToBucketSlot()
        {

        }

        /// <summary>
        /// Total equals packs times the pack quantifier; an empty or bad quantifier counts as 1.
        /// Example: 3 packs of 12 gives 36. The total must lie in (0, need]. If it equals need
        /// exactly, the offering is complete and the slot prompt is opened after the add.
        /// </summary>
        private void AddOfferingToBucketSlot()
		{
            if (Offering == null)
            {
                Utils.Beep(BeepType.Error);
                MessageBox.Show(Resources.NoOffering);
                return;
            }

            bool isFullOffering = false;
			decimal totalQuantity = Utils.StrToDecimal(textBoxQuantity.Text) *
                Utils.StrToDecimal(textBoxQuantifier.Text, 1);
            decimal needQuantity = Utils.StrToDecimal(labelNeedQuantity.Text);

			isFullOffering = (totalQuantity == needQuantity);

            if (totalQuantity <= 0 || totalQuantity > needQuantity)
            {
                Utils.Beep(BeepType.Error);
                MessageBox.Show(
                    String.Format("Значение должно быть больше 0 и меньше/равно {0}",
                    needQuantity), "Недопустимое количество");
                return;
            }

            Offering.Quantity = (double)totalQuantity;
            processor.AddOfferingToBucketSlot();
            // The current offering is dropped right after the add request. The next scan therefore
            // starts a fresh lookup instead of reusing this one.
            Offering = null;

            if (isFullOffering)
            {
                ShowHideControlsForRegularSlot(true);
            }
		}

        /// <summary>
        /// Called on a scan while an offering is loaded. The typed quantity is validated and stored
        /// on the offering first.
        /// </summary>
        private void GetOfferingWithAddToBucketSlot(string offeringBarcode)
		{
            bool isFullOffering = false;

            if (Offering != null)
            {
                decimal totalQuantity = Utils.StrToDecimal(textBoxQuantity.Text) *
                    Utils.StrToDecimal(textBoxQuantifier.Text, 1);
                decimal needQuantity = Utils.StrToDecimal(labelNeedQuantity.Text);
                isFullOffering = (totalQuantity == needQuantity);

                if (totalQuantity <= 0 || totalQuantity > needQuantity)
                {
                    Utils.Beep(BeepType.Error);
                    MessageBox.Show(string.Format("Значение должно быть больше 0 и меньше/равно {0}",
                        needQuantity), "Недопустимое количество");
                    return;
                }

                Offering.Quantity = (double)totalQuantity;
            }

            // A complete offering is added to the bucket on its own, and the scanned code is not
            // looked up. On success the regular slot prompt opens; on failure the error is shown.
            // The current offering is cleared in both cases.
            if (isFullOffering)
            {
                processor.AddOfferingToBucketSlot((ResultInfo resultInfo) =>
                {
                    Offering = null;

                    if (!resultInfo.Success)
                    {
                        ShowError(resultInfo.Message);
                    }
                    else
                    {
                        ShowHideControlsForRegularSlot(true);
                    }
                });

                return;
            }

            // Partial quantities are sent together with the new barcode, so the processor can add
            // the pending amount and load the next offering in one call.
            processor.GetOfferingWithAddToBucketSlot(offeringBarcode, (ResultInfo resultInfo) =>
            {
                if (!resultInfo.Success)
                {
                    ShowError(resultInfo.Message);
                }
                else if (Offering == null)
                {
                    ShowError(Resources.OfferingIsNotFound);
                }
            });
		}

		private void GetOfferingByID(string id)
		{
			processor.GetOfferingByID(id, (StoringOffering offering, ResultInfo resultInfo) =>
			{
				if (!resultInfo.Success)
				{
					ShowError(resultInfo.Message);
					return;
				}

				if (offering == null)
				{
					ShowError(Resources.OfferingIsNotFound);
					return;
				}
			});
		}

		/// <summary>
		/// An empty code is rejected before any request is made. A found offering is displayed
		/// through processor_OnOfferingChanged, so the callback only reports failures.
		/// </summary>
		private void GetOfferingByCode(string barcode)
		{
            if (string.IsNullOrEmpty(barcode))
            {
                ShowError("Не вказано код продукту");
                return;
            }

			processor.GetOfferingByCode(barcode, (StoringOffering offering, ResultInfo resultInfo) =>
			{
				if (!resultInfo.Success)
				{
					ShowError(resultInfo.Message);
					return;
				}

				if (offering == null)
				{
					ShowError(Resources.OfferingIsNotFound);
					return;
				}
			});
		}

		/// <summary>
		/// Feeds the customer slot list into the splash description. Text longer than 25 characters
		/// gets two lines, otherwise one. Example: 30 characters gives 2, 12 gives 1. The string is
		/// non-empty at that point, so the 0 branch is not reached.
		/// </summary>
		private void GetCustomerSlotsByStoreTaskID()
		{
			string customerSlots = processor.GetCustomerSlotsByStoreTaskID();
			if(!string.IsNullOrEmpty(customerSlots))
			{
				splashInputExt.Description = customerSlots;
				splashInputExt.DescriptionLines = (customerSlots.Length > 25 ? (ushort)2 : (customerSlots.Length > 0 ? (ushort)1 : (ushort)0));
			}
		}

		/// <summary>
		/// On failure the splash is cleared and refocused so the slot can be rescanned immediately.
		/// On success the splash is hidden.
		/// </summary>
		private void MoveOfferingsToRegularSlot(string barcode)
		{
            if (string.IsNullOrEmpty(barcode))
            {
                ShowError("Не вказано код комірки");
                return;
            }

			processor.MoveOfferingsToRegularSlot(barcode, (bool success) =>
			{
				if (!success)
				{
					ShowError(processor.ResultInfo.Message);
                    splashInputExt.SetValue("");
                    Utils.Focus(splashInputExt);
					return;
				}

				ShowHideControlsForRegularSlot(false);
			});
		}
        #endregion

        #region Show Dialog
        /// <summary>
        /// Rows are added Storing first, then reserve allocation. Index 1 therefore maps to
        /// Complectation and any other index to Storing.
        /// </summary>
        private void ShowTaskTypeSelector()
        {
            List<ListHeader> headers = new List<ListHeader>();
            List<ListItem> items = new List<ListItem>();

            headers.Add(new ListHeader("Тип", 90));

            List<object> buffer = new List<object>();
            buffer.Add(Resources.Storing);
            items.Add(new ListItem(buffer));

            buffer = new List<object>();
            buffer.Add(Resources.ReserveAllocation);
            items.Add(new ListItem(buffer));

            gridView.Reset().Set("Тип завдання").Set(headers).Set(items)
                .ShowControl(new Point(Size.Width / 5, Size.Height / 5), new Size(Size.Width / 5 * 3, Size.Height / 5 * 2))
                .SetSelectIndexHandler((int index) => { GetTask(index == 1 ? TaskType.Complectation : TaskType.Storing); })
                .SetOnCloseHandler(() => { Utils.Focus(this); });

        }

		/// <summary>
		/// Rows are coloured by status: Processing blue, Layouting or Allocation sky blue, Storing
		/// green, anything else black.
		/// </summary>
		private void ShowTasksList(List<StoringTask> tasksList)
		{
			try
			{
				SetStatus(string.Format(Resources.TasksPageNo, page, processor.TasksPagesCount));
				List<ListHeader> headers = new List<ListHeader>();
				List<ListItem> items = new List<ListItem>();

				headers.Add(new ListHeader("ID", 0));
				headers.Add(new ListHeader("№", 17));
				headers.Add(new ListHeader("Контрагент", 60));

				Color foreColor = Color.Black;

				foreach (StoringTask task in tasksList)
				{
					List<object> buffer = new List<object>();
					buffer.Add(task.ID);
					buffer.Add(task.Number);
					buffer.Add(task.AccountName);

					switch (task.Status)
					{
						case TaskStatus.Processing:
							foreColor = Color.Blue;
							break;
						case TaskStatus.Layouting:
						case TaskStatus.Allocation:
							foreColor = Color.SkyBlue;
							break;
						case TaskStatus.Storing:
							foreColor = Color.Green;
							break;
						default:
							foreColor = Color.Black;
							break;
					}

					items.Add(new ListItem(buffer, foreColor));
				}

				// Left/F9 and Right/F10 page through tasks while the grid is open. Key presses are
				// ignored during a request. The previous page is never requested below 1. The next
				// page is requested without an upper check; an empty result rolls the counter back
				// in processor_OnStoreTaskListChanged.
				gridView.Reset().Set(headers).Set(items).Set(String.Format("Задания. [Стр. {0}]", page))
					.ShowControl()
					.SetKeyDownHandler((object sender, KeyEventArgs e) =>
					{
						if (processor.DataProcessing)
							return;

						switch (e.KeyCode)
						{
							case Keys.Left:
							case Keys.F9:
								--page;

								if (page < 1)
								{
									page = 1;
									break;
								}

								processor.GetTasksList(page);
								break;
							case Keys.Right:
							case Keys.F10:
								processor.GetTasksList(++page);
								break;
							case Keys.Up:
								break;
							default:
								break;
						}
					}).
					SetSelectIdHandler((string id) =>
					{
						processor.GetTaskByID(id);
					})
					.SetOnCloseHandler(() =>
					{
						SetStatus();
						Utils.Focus(this);
					});
			}
			catch (Exception e)
			{
				ShowError(e.Message);
			}
		}

		/// <summary>
		/// Columns are task quantity, bucket quantity and regular slot quantity, after a hidden ID
		/// and the index and name.
		/// </summary>
		private void ShowOfferingsList(List<StoringOffering> offeringsList)
		{
			try
			{
				List<ListHeader> headers = new List<ListHeader>();
				List<ListItem> items = new List<ListItem>();

				headers.Add(new ListHeader("ID", 0));
				headers.Add(new ListHeader("Індекс", 15));
				headers.Add(new ListHeader("Назва", 40));
                headers.Add(new ListHeader("Завд.", 15));
                headers.Add(new ListHeader("Корз.", 15));
                headers.Add(new ListHeader("Яч. хран.", 15));

				Color foreColor = Color.Black;

				foreach (StoringOffering offering in offeringsList)
				{
					List<object> buffer = new List<object>();
					buffer.Add(offering.ID);
					buffer.Add(offering.Index);
					buffer.Add(offering.Name);
					buffer.Add(offering.InTask);
                    buffer.Add(offering.OnBucketSlot);
					buffer.Add(offering.OnRegularSlot);

					// Colours are tested in this order, and the first match wins. Green means all
					// of InTask is on regular slots. Violet means regular plus bucket covers it
					// (InTask 10, regular 4, bucket 6). Blue means some has moved. Red means the
					// primary slot holds less than the remainder (InTask 10, nothing moved,
					// primary 7, so 7 < 10).
					if (offering.InTask == offering.OnRegularSlot)
						foreColor = Color.Green;
					else if (offering.InTask == offering.OnRegularSlot + offering.OnBucketSlot)
						foreColor = Color.Violet;
					else if (offering.OnBucketSlot > 0 || offering.OnRegularSlot > 0)
						foreColor = Color.Blue;
					else if (offering.OnPrimarySlot < (offering.InTask - offering.OnRegularSlot - offering.OnBucketSlot))
						foreColor = Color.Red;
					else
						foreColor = Color.Black;

					items.Add(new ListItem(buffer, foreColor));
				}

				// Paging works like the task list but without the in-flight request guard.
				// Selecting a row loads that offering by ID.
				gridView.Reset().Set(headers).Set(items).Set(String.Format("Продукты. [{0}]", page))
					.ShowControl()
					.SetKeyDownHandler((object sender, KeyEventArgs e) =>
					{
						switch (e.KeyCode)
						{
							case Keys.Left:
							case Keys.F9:
								--page;

								if (page < 1)
								{
									page = 1;
									break;
								}

                                processor.GetOfferingsList(page);
								break;
							case Keys.Right:
							case Keys.F10:
                                processor.GetOfferingsList(++page);
								break;
							case Keys.Up:
								break;
							default:
								break;
						}
					}).
					SetSelectIdHandler((string id) =>
					{
						GetOfferingByID(id);
					})
					.SetOnCloseHandler(() =>
					{
						Utils.Focus(textBoxOfferingCode);
					});
			}
			catch (Exception e)
			{
				ShowError(e.Message);
			}
		}

		/// <summary>
		/// Showing the prompt refreshes the customer slot description first, so the splash opens
		/// with current text. The focus is saved and the value cleared in both directions.
		/// </summary>
		private void ShowHideControlsForRegularSlot(bool isVisible)
		{
			if (isVisible)
			{
				GetCustomerSlotsByStoreTaskID();
			}

			splashInputExt.SetValue("");
			BackupFocus();

			if (isVisible)
			{
				splashInputExt.ShowControl();
				Utils.Focus(splashInputExt);
				Utils.Beep(BeepType.Scanning);
			}
			else
			{
				splashInputExt.HideControl();
				Utils.Beep(BeepType.None);
			}
		}
		#endregion

		#region Data fill

		/// <summary>
		/// The needed quantity is what is still neither in the bucket nor on a regular slot.
		/// Example: InTask 10, bucket 3, regular 2 gives 5. Stored slot codes, when present, are
		/// listed one per line in the description.
		/// </summary>
		private void FillControlsByOffering(StoringOffering offering)
		{
			SetDescription();

			if (offering == null)
			{
				Utils.SetText(labelOffering);
				Utils.SetText(labelTotalQuantity);
				Utils.SetText(labelOnSlot);
				Utils.SetText(labelNeedQuantity);
				FillControlsByOfferingCode(null);
				return;
			}

			decimal needQuantity = (decimal)(offering.InTask - offering.OnBucketSlot - offering.OnRegularSlot);
			Utils.SetText(labelOffering, offering.Name);
			Utils.SetText(labelTotalQuantity, offering.InTask);
			Utils.SetText(labelOnSlot, offering.OnBucketSlot);
			Utils.SetText(labelNeedQuantity, needQuantity);

			if (offering.StoredSlots != null && offering.StoredSlots.Count > 0)
				SetDescription(string.Join("\r\n", offering.StoredSlots.ToArray()));

			// With no chosen barcode the user may open the editor. If they do, the method returns
			// early and the quantity fields keep their previous contents until a barcode is saved.
			// If they decline, the fields are reset as for a null code.
			if (offering.Barcode == null)
			{
				SetStatus("Продукт :: Відсутній штрих-код");

				if (MessageBox.Show(Resources.WishYouAddNewBarcode, Resources.NoOfferingCodes,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					EditOfferingBarcodes();
					return;
				}
			}

			FillControlsByOfferingCode(offering.Barcode);
		}

		/// <summary>
		/// A null code resets to quantifier 1 and quantity 0, locks the quantity boxes and reopens
		/// code entry. A real code starts at one pack, so the total equals the quantifier, and
		/// focus goes to the total box.
		/// </summary>
		private void FillControlsByOfferingCode(OfferingCode barcode)
		{
			if (barcode == null)
			{
				Utils.SetText(textBoxOfferingCode);
				Utils.SetText(textBoxQuantifier, 1);
				Utils.SetText(textBoxQuantity, 0);
				Utils.SetText(textBoxTotalQuantity, 0);
				Utils.Disable(textBoxQuantity);
				Utils.Disable(textBoxTotalQuantity);
				Utils.Enable(textBoxOfferingCode);
				Utils.Focus(textBoxOfferingCode);
				return;
			}

			Utils.SetText(textBoxOfferingCode, barcode.Code);
			Utils.SetText(textBoxQuantifier, barcode.Quantifier);
			Utils.SetText(textBoxQuantity, 1);
			Utils.SetText(textBoxTotalQuantity, 1 * barcode.Quantifier);
			Utils.Disable(textBoxOfferingCode);
			Utils.Enable(textBoxQuantity);
			Utils.Enable(textBoxTotalQuantity);
			Utils.Focus(textBoxTotalQuantity, true);
		}

		/// <summary>
		/// An empty code matches every barcode of the offering. A specific code keeps only exact
		/// matches. No match clears the code box. One match is applied directly, and several open
		/// the picker.
		/// </summary>
		private void SelectBarcodeByCode(string code)
		{
			if (Offering == null)
			{
				ShowError(Resources.OfferingIsNotFound);
				return;
			}

			if (Offering.Barcodes == null)
			{
				EditOfferingBarcodes();
				return;
			}

			List<OfferingCode> barcodes = Offering.Barcodes.FindAll((OfferingCode a) =>
			{
				return string.IsNullOrEmpty(code) || a.Code == code;
			});

			if (barcodes.Count == 0)
			{
				ShowError(Resources.OfferingCodeIsNotFound);
				Utils.SetText(textBoxOfferingCode);
				Utils.Focus(textBoxOfferingCode);
				return;
			}

			if (1 == barcodes.Count)
			{
				Offering.Barcode = barcodes[0];

				Utils.SetText(textBoxOfferingCode, barcodes[0].Code);
				Utils.SetText(textBoxQuantifier, barcodes[0].Quantifier);
				Utils.SetText(textBoxQuantity, 1);
				Utils.SetText(textBoxTotalQuantity, barcodes[0].Quantifier);
				Utils.Enable(textBoxQuantity);
				Utils.Enable(textBoxTotalQuantity);
				Utils.Focus(textBoxQuantity, true);
				return;
			}

			ShowBarcodesList(barcodes);
		}

		/// <summary>
		/// The select handler indexes into the same barcodes list used to build the rows, so the
		/// row order must stay equal to the list order.
		/// </summary>
		private void ShowBarcodesList(List<OfferingCode> barcodes)
		{
			List<ListHeader> headers = new List<ListHeader>();
			List<ListItem> items = new List<ListItem>();

			headers.Add(new ListHeader("ID", 0));
			headers.Add(new ListHeader("Штрих-код", 60));
			headers.Add(new ListHeader("Количество", 40));

			barcodes.ForEach((OfferingCode barcode) =>
			{
				List<object> buffer = new List<object>();
				buffer.Add(barcode.ID);
				buffer.Add(barcode.Code);
				buffer.Add(barcode.Quantifier);
				items.Add(new ListItem(buffer));
			});

			gridView.Reset().Set("Штрих-коды").Set(headers).Set(items)
				.ShowControl(new Point(Size.Width / 5, Size.Height / 5), new Size(Size.Width / 5 * 3, Size.Height / 5 * 2))
				.SetSelectIndexHandler((int i) =>
				{
					Offering.Barcode = barcodes[i];

					Utils.SetText(textBoxOfferingCode, barcodes[i].Code);
					Utils.SetText(textBoxQuantifier, barcodes[i].Quantifier);
					Utils.SetText(textBoxQuantity, 1);
					Utils.SetText(textBoxTotalQuantity, barcodes[i].Quantifier);
					Utils.Enable(textBoxQuantity);
					Utils.Enable(textBoxTotalQuantity);
					Utils.Focus(textBoxQuantity, true);
				})
				.SetOnCloseHandler(() =>
				{
					Utils.Focus(textBoxQuantity, true);
				});
		}

		/// <summary>
		/// Copies the current offering's name, index, unit and barcodes into a separate
		/// BarcodeOffering for the editor. Edits reach the offering only through
		/// barcodeEditor_OnSave.
		/// </summary>
		private void EditOfferingBarcodes()
		{
			if (Offering == null)
				return;

            BarcodeOffering offering = new BarcodeOffering();
			offering.Name = Offering.Name;
			offering.Index = Offering.Index;
			offering.Unit = Offering.Unit;
            offering.Barcodes = new List<Barcode>();

			if (Offering.Barcodes != null && Offering.Barcodes.Count > 0)
			{
				Offering.Barcodes.ForEach((OfferingCode barcode) =>
				{
					offering.Barcodes.Add(new Barcode(barcode.ID, barcode.Code, barcode.Quantifier, barcode.Weight));
				});
			}

			barcodeEditor.SetOffering(offering).ShowControl();
		}

		/// <summary>
		/// Saved barcodes are reloaded from the processor and replace the offering's list. If no
		/// barcode was chosen yet, the first one is taken and the selection is forced to index 0. A
		/// negative selection leaves the editor open without filling the fields. Any exception is
		/// shown in a message box.
		/// </summary>
		private void barcodeEditor_OnSave(object sender, BarcodeEventArgs e)
		{
			try
			{
                if (e.Barcodes == null || e.Barcodes.Count == 0)
                {
                    MessageBox.Show(Resources.NoDataToSave);
                    return;
                }

                List<OfferingCode> barcodes = processor.SaveOfferingBarcodes(Offering.ID, e.Barcodes);

                if (barcodes == null || barcodes.Count == 0)
                {
                    MessageBox.Show(Resources.FailedToLoadSavedBarcodes);
                    return;
                }

                Offering.Barcodes = barcodes;

                if (Offering.Barcode == null)
                {
                    // processor.Offering and Offering are the same object, so this reads the list
                    // just assigned above.
                    Offering.Barcode = processor.Offering.Barcodes[0];
                    e.SelectedIndex = 0;
                }

                if (e.SelectedIndex < 0)
                    return;

                Offering.Barcode = Offering.Barcodes[e.SelectedIndex];
                FillControlsByOfferingCode(Offering.Barcode);
                SetStatus("Продукт :: ОК");
                barcodeEditor.HideControl();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void barcodeEditor_OnHide(object sender, BarcodeEventArgs e)
		{
			RestoreFocus();
		}
		#endregion

		#region On Key Handlers

		/// <summary>
		/// Keys are ignored while a request is running. Focus is saved before each key so overlays
		/// can give it back through RestoreFocus when they close.
		/// </summary>
		private void control_KeyDown(object sender, KeyEventArgs e)
		{
			if (processor.DataProcessing)
				return;

			BackupFocus();

			switch (e.KeyCode)
			{
				case Keys.Return:
					// With no task loaded, Enter on any control opens the task type selector.
					if (processor.StoreTask == null)
					{
						ShowTaskTypeSelector();
						break;
					}
					else if (textBoxOfferingCode.Equals(sender))
					{
                        // An empty code box with no offering lists the task's offerings. With an
                        // offering loaded, Enter only opens the slot prompt when it is fully
                        // bucketed. Otherwise the typed code is looked up on a new thread.
                        if (Offering == null && string.IsNullOrEmpty(Utils.GetText(textBoxOfferingCode)))
						{
							GetOfferingsList();
							break;
						}
                        else if (Offering != null)
                        {
                            if (IsFullOffering)
                            {
                                SetStatus("Продукт :: оброблено");
                                SetDescription("Продукт оброблено!\r\nF7 - на складську комірку");
                                ShowHideControlsForRegularSlot(true);
                            }
                            break;
                        }

                        new Thread(() => { GetOfferingByCode(Utils.GetText(textBoxOfferingCode)); }).Start();
					}
					
					// Enter in either quantity box commits the amount to the bucket, but only when
					// both boxes have text.
					if(textBoxQuantity.Equals(sender) || textBoxTotalQuantity.Equals(sender))
					{
						if (!string.IsNullOrEmpty(Utils.GetText(textBoxQuantity)) &&
							!string.IsNullOrEmpty(Utils.GetText(textBoxTotalQuantity)))
						{
							AddOfferingToBucketSlot();
						}
					}

					// StoreTask is non-null here, because the null-task case already broke out
					// above.
					if (textBoxDescription.Equals(sender) && (IsFullOffering || processor.StoreTask.Status.Equals(TaskStatus.Storing)))
					{
						ShowHideControlsForRegularSlot(true);
						break;
					}

					break;
				// Escape on the form, or on an empty text box, steps back one level: first the
				// offering (together with the source slot), then the task, then the form itself.
				// Escape on a non-empty box only clears that box. The sender is cast to TextBox in
				// both branches.
				case Keys.Escape:
					if (this.Equals(sender) ||
						string.IsNullOrEmpty(Utils.GetText((TextBox)sender)))
					{
						if (Offering != null)
						{
							Offering = null;
							processor.SourceSlot = null;
							break;
						}
						else if (StoreTask != null)
						{
							StoreTask = null;
							break;
						}
						else
						{
							Close();
							break;
						}
					}

					Utils.SetText((TextBox)sender, "");

					break;
				// The page is reset to 1. With no task it requests tasks, otherwise the offering
				// list; results arrive through the list-changed events.
				case Keys.F3:
					BackupFocus();
					page = 1;

					if (processor.StoreTask == null)
						processor.GetTasksList(1, 1);
					else
						processor.GetOfferingsList();

					break;
				// The barcode editor opens only when an offering is loaded.
				case Keys.F4:
					if (processor.Offering == null)
						break;

					BackupFocus();
					EditOfferingBarcodes();
					break;
				case Keys.F7:
					ShowHideControlsForRegularSlot(true);
					break;
				case Keys.F8:
					if (MessageBox.Show(Resources.DoYouWantPrintLabel, Resources.Confirmation,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
						break;
                    processor.PrintStoringLabel();
					break;
				case Keys.F10:
					GetOfferingNext(true);
					break;
				case Keys.F1:
					MessageBox.Show(Resources.HelpMessage);
					break;
				case Keys.F2:
				case Keys.F5:
				case Keys.F6:
				case Keys.F9:
				default:
					break;
			}
		}

		private void gridView_OnCustomKeyDown(object sender, KeyEventArgs e)
		{

		}

		private void gridView_OnSelectionChanged(int selectedIndex)
		{

		}

		private void gridView_OnSelect(int index, string id)
		{

		}

		/// <summary>
		/// Closing the grid resets the page counter and grid contents, so the next list opens on
		/// page 1, then gives focus back to the saved control.
		/// </summary>
		private void gridView_OnHide(object source)
		{
			page = 1;
			gridView.Reset();
			RestoreFocus();
		}

		private void textBoxTotalQuantity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// The box turns red when the total is more than the needed amount. The pack count is
		/// recomputed only while the user is typing here. Example: total 24 with quantifier 12
		/// gives 2 packs. The focus check prevents the two quantity handlers from updating each
		/// other in a loop.
		/// </summary>
		private void textBoxTotalQuantity_TextChanged(object sender, EventArgs e)
		{
			decimal totalQuantity = Utils.StrToDecimal(textBoxTotalQuantity.Text);
			Color color = totalQuantity > Utils.StrToDecimal(labelNeedQuantity.Text) ? Color.Red : Color.White;
			Utils.SetBackColor(textBoxTotalQuantity, color);

			if (!textBoxTotalQuantity.Focused || Offering == null)
				return;

            Utils.SetText(textBoxQuantity, totalQuantity / Utils.StrToDecimal(textBoxQuantifier.Text, 1));
			Offering.Quantity = (double)totalQuantity;
		}

		/// <summary>
		/// Typing a pack count recomputes the total as packs times quantifier and stores it on the
		/// offering. The total box is not focused then, so its handler only recolours it.
		/// </summary>
		private void textBoxQuantity_TextChanged(object sender, EventArgs e)
		{
			if (!textBoxQuantity.Focused || Offering == null)
				return;

			decimal totalQuantity = Utils.StrToDecimal(textBoxQuantity.Text) *
				Utils.StrToDecimal(textBoxQuantifier.Text, 1);
			Utils.SetText(textBoxTotalQuantity, totalQuantity);
			Offering.Quantity = (double)totalQuantity;
		}

		private void Form_Load(object sender, EventArgs e)
		{
            SetDescription(Resources.EnterSelectTask);
			SetStatus(Resources.F1Info);
		}

		/// <summary>
		/// The exit question defaults to No. Only a Yes lets the form close, and it shuts down the
		/// scanner first.
		/// </summary>
		private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (DialogResult.Yes != MessageBox.Show(Resources.AreYouSureToExit, Resources.Confirmation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
				{
					e.Cancel = true;
				}
                else
                {
                    processor.Scanner.Terminate();
                }
			}
			catch (NullReferenceException ex)
			{
				MessageBox.Show(ex.Message);
			}
			catch (InvalidCastException ex)
			{
				MessageBox.Show(ex.Message);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Passes the new form size to each overlay.
		/// </summary>
		private void Form_Resize(object sender, EventArgs e)
		{
			gridView.SetParentSize(Size);
			barcodeEditor.SetParentSize(Size);
			splashInputExt.ParentSize = Size;
		}

		/// <summary>
		/// After the slot prompt closes, focus goes to the offering code box if it is enabled,
		/// otherwise to the description box.
		/// </summary>
		private void splashInputExt_OnHide(object sender, EventArgs e)
		{
            if(textBoxOfferingCode.Enabled)
                Utils.Focus(textBoxOfferingCode);
            else
                Utils.Focus(textBoxDescription);
		}

		private void splashInputExt_OnValueChanged(object sender, EventArgs e)
		{
			MoveOfferingsToRegularSlot(Utils.GetText((Control)sender));
		}

		#endregion

		/// <summary>
		/// A null message clears the description box instead of showing text.
		/// </summary>
		protected override void SetDescription(object msg)
		{
            Utils.SetText(textBoxDescription, msg == null ? "" : msg.ToString());
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
