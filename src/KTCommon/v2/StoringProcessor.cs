using System;
using System.Collections.Generic;
using KTCommon.v2.Models;
using KTCommon.v2.Models.BarcodeEditor;
using KTCommon.v2.Models.Storing;

namespace KTCommon.v2
{
	/// <summary>
	/// State of the storing screen and its calls to the server. A call with a callback answers through it;
	/// one without raises its event, or OnError when it fails. Setting StoreTask, Offering or BucketSlot
	/// raises its changed event; a call that returns the task with another status raises OnTaskStatusChanged.
	/// </summary>
	public class StoringProcessor : TaskProcessor<StoringTask, StoringOffering>
	{
		/// <summary>
		/// The answer of the calls that may change the task's status.
		/// </summary>
		private class TaskAnswer
		{
			public StoringTask Task { get; set; }
			public StoringOffering Offering { get; set; }
			public BucketSlot BucketSlot { get; set; }
		}

		private class TasksPage
		{
			public List<StoringTask> Tasks { get; set; }
			public int PagesCount { get; set; }
		}

		private StoringTask storeTask;
		private StoringOffering offering;
		private BucketSlot bucketSlot;

		public Scanner Scanner { get; private set; }
		public DataFetcher DataFetcher { get; private set; }
		/// <summary>True while a call to the server runs.</summary>
		public bool DataProcessing { get; private set; }
		/// <summary>How the last call ended.</summary>
		public ResultInfo ResultInfo { get; private set; }
		/// <summary>The slot the open offering is taken from.</summary>
		public string SourceSlot { get; set; }
		/// <summary>How many pages the last tasks list has.</summary>
		public int TasksPagesCount { get; private set; }

		public StoringProcessor()
		{
			Scanner = new Scanner();
			DataFetcher = new DataFetcher();
			ResultInfo = new ResultInfo(true, "");
		}

		public StoringTask StoreTask
		{
			get { return storeTask; }
			set
			{
				storeTask = value;
				// A new task drops the offering and the bucket slot without raising their changed
				// events.
				offering = null;
				bucketSlot = null;
				StoreTaskChanged(value, ResultInfo);
			}
		}

		public StoringOffering Offering
		{
			get { return offering; }
			set
			{
				offering = value;
				OfferingChanged(value, ResultInfo);
			}
		}

		public BucketSlot BucketSlot
		{
			get { return bucketSlot; }
			private set
			{
				bucketSlot = value;
				BucketSlotChanged(value, ResultInfo);
			}
		}

		private string TaskID
		{
			// This is null when there is no task, and the calls below send it as it is.
			get { return storeTask == null ? null : storeTask.ID; }
		}

		private string OfferingID
		{
			get { return offering == null ? null : offering.ID; }
		}

		public void GetTask(TaskType type, Action<StoringTask, ResultInfo> callback)
		{
			StoringTask task;

			if (Fetch("GetTask", new { Type = type.ToString() }, out task))
				StoreTask = task;

			// The callback runs on failure too, with whatever Fetch left in task, so check
			// ResultInfo first.
			callback(task, ResultInfo);
		}

		public void GetTaskByID(string id)
		{
			StoringTask task;

			if (Fetch("GetTaskByID", new { TaskID = id }, out task))
				StoreTask = task;
			else
				Error(ResultInfo.Message);
		}

		/// <summary>
		/// Raises OnStoreTaskListChanged with the tasks of as many pages as pages says, from the page given.
		/// </summary>
		public void GetTasksList(int page, int pages = 1)
		{
			TasksPage tasksPage;

			if (Fetch("GetTasksList", new { Page = page, Pages = pages }, out tasksPage))
			{
				// When this call fails, the count from the last list that loaded is kept.
				TasksPagesCount = tasksPage.PagesCount;
				StoreTaskListChanged(tasksPage.Tasks, ResultInfo);
			}
			else
				Error(ResultInfo.Message);
		}

		/// <summary>
		/// Gets the task's bucket slot; a task that gets one is being processed from then on.
		/// </summary>
		public void GetBucketSlot()
		{
			TaskAnswer answer;

			if (Fetch("GetBucketSlot", new { TaskID }, out answer))
			{
				// The status is updated first, so OnTaskStatusChanged comes before the bucket
				// slot's event.
				UpdateTaskStatus(answer.Task);
				BucketSlot = answer.BucketSlot;
			}
			else
				Error(ResultInfo.Message);
		}

		public void GetOfferingsList(int page = 1, Action<List<StoringOffering>, ResultInfo> callback = null)
		{
			List<StoringOffering> offerings;
			bool success = Fetch("GetOfferingsList", new { TaskID, Page = page }, out offerings);

			// With a callback, the list is passed even when the call failed, and Error is not
			// raised.
			if (callback != null)
				callback(offerings, ResultInfo);
			else if (success)
				OfferingsListChanged(offerings, ResultInfo);
			else
				Error(ResultInfo.Message);
		}

		public void GetOfferingByID(string id, Action<StoringOffering, ResultInfo> callback)
		{
			StoringOffering found;

			if (Fetch("GetOfferingByID", new { TaskID, OfferingID = id }, out found))
				Offering = found;

			callback(found, ResultInfo);
		}

		public void GetOfferingByCode(string code, Action<StoringOffering, ResultInfo> callback)
		{
			StoringOffering found;

			if (Fetch("GetOfferingByCode", new { TaskID, Code = code }, out found))
				Offering = found;

			callback(found, ResultInfo);
		}

		/// <summary>
		/// Opens the first offering still needed, after the open one when next is set.
		/// </summary>
		public void GetOfferingNext(bool next, Action<ResultInfo> callback)
		{
			StoringOffering found;

			if (Fetch("GetOfferingNext", new { TaskID, OfferingID, Next = next }, out found))
				Offering = found;

			callback(ResultInfo);
		}

		/// <summary>
		/// Puts the open offering's Quantity into the bucket slot.
		/// </summary>
		public void AddOfferingToBucketSlot(Action<ResultInfo> callback = null)
		{
			TaskAnswer answer;
			// This needs an open offering, because its Quantity is read before the call is made.
			bool success = Fetch("AddOfferingToBucketSlot", new { TaskID, OfferingID, offering.Quantity }, out answer);

			if (success)
				UpdateTaskStatus(answer.Task);

			if (callback != null)
				callback(ResultInfo);
			else if (!success)
				Error(ResultInfo.Message);
		}

		/// <summary>
		/// Puts the open offering's Quantity into the bucket slot, then opens the offering of the code.
		/// </summary>
		public void GetOfferingWithAddToBucketSlot(string code, Action<ResultInfo> callback)
		{
			TaskAnswer answer;

			// This needs an open offering, for its Quantity. Offering is replaced only on success,
			// and the callback runs either way.
			if (Fetch("GetOfferingWithAddToBucketSlot", new { TaskID, OfferingID, offering.Quantity, Code = code }, out answer))
			{
				UpdateTaskStatus(answer.Task);
				Offering = answer.Offering;
			}

			callback(ResultInfo);
		}

		/// <summary>
		/// Moves everything in the bucket slot to the storage slot of the code.
		/// </summary>
		public void MoveOfferingsToRegularSlot(string slotCode, Action<bool> callback)
		{
			TaskAnswer answer;
			bool success = Fetch("MoveOfferingsToRegularSlot", new { TaskID, SlotCode = slotCode }, out answer);

			if (success)
				UpdateTaskStatus(answer.Task);

			// Only the outcome is passed; the message is in ResultInfo.
			callback(success);
		}

		/// <summary>
		/// The storage slots that hold goods of the task's customer.
		/// </summary>
		public string GetCustomerSlotsByStoreTaskID()
		{
			string slots;

			if (!Fetch("GetCustomerSlotsByStoreTaskID", new { TaskID }, out slots))
				Error(ResultInfo.Message);

			// This is returned after Error too, so the caller gets whatever Fetch left.
			return slots;
		}

		/// <summary>
		/// Saves the offering's barcodes and gives them back as stored, new ones with their ids.
		/// </summary>
		public List<OfferingCode> SaveOfferingBarcodes(string offeringId, List<Barcode> barcodes)
		{
			List<OfferingCode> saved;

			if (!Fetch("SaveOfferingBarcodes", new { OfferingID = offeringId, Barcodes = barcodes }, out saved))
				Error(ResultInfo.Message);

			return saved;
		}

		public void PrintStoringLabel()
		{
			object printed;

			if (!Fetch("PrintStoringLabel", new { TaskID }, out printed))
				Error(ResultInfo.Message);
		}

		private void UpdateTaskStatus(StoringTask task)
		{
			// Without a current task, or with the same status, nothing changes and the old task
			// object is kept.
			if (task == null || storeTask == null || task.Status == storeTask.Status)
				return;

			// The field is set rather than StoreTask, so the open offering and bucket slot survive
			// a status change and StoreTaskChanged is not raised.
			storeTask = task;
			TaskStatusChanged(task.Status, ResultInfo);
		}

		private bool Fetch<T>(string method, object args, out T data)
		{
			// finally clears the flag even when the fetch throws. ResultInfo then keeps the last
			// call's outcome.
			DataProcessing = true;

			try
			{
				ResultInfo = DataFetcher.Fetch(method, args, out data);
			}
			finally
			{
				DataProcessing = false;
			}

			return ResultInfo.Success;
		}
	}
}
