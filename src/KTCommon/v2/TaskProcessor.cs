/*
 * Gives task processors one shared set of events for a screen to follow: task list, task, status,
 * offering list, single offering, bucket slot and errors. Derived processors call the protected
 * raisers, and each raiser but Error also passes the ResultInfo of the call.
 */
using System.Collections.Generic;
using KTCommon.v2.Models.Storing;

namespace KTCommon.v2
{
	/// <summary>
	/// The events a task screen follows; the processors of each task kind raise them.
	/// </summary>
	public abstract class TaskProcessor<TTask, TOffering>
	{
		public delegate void TaskStatusChangedEventHandler(TaskStatus taskStatus, ResultInfo resultInfo);
		public delegate void OfferingChangedEventHandler(TOffering offering, ResultInfo resultInfo);
		public delegate void StoreTaskListChangedEventHandler(List<TTask> tasks, ResultInfo resultInfo);
		public delegate void OfferingsListChangedEventHandler(List<TOffering> offerings, ResultInfo resultInfo);
		public delegate void OnErrorEventHandler(string message);
		public delegate void StoreTaskChangedEventHandler(TTask storeTask, ResultInfo resultInfo);
		/// <summary>
		/// BucketSlot is the storing model, whatever TTask and TOffering are.
		/// </summary>
		public delegate void BucketSlotChangedEventHandler(BucketSlot bucketSlot, ResultInfo resultInfo);

		public event TaskStatusChangedEventHandler OnTaskStatusChanged;
		public event OfferingChangedEventHandler OnOfferingChanged;
		public event StoreTaskListChangedEventHandler OnStoreTaskListChanged;
		public event OfferingsListChangedEventHandler OnOfferingsListChanged;
		public event OnErrorEventHandler OnError;
		public event StoreTaskChangedEventHandler OnStoreTaskChanged;
		public event BucketSlotChangedEventHandler OnBucketSlotChanged;

		/// <summary>
		/// Each raiser checks for subscribers first, so raising an event with none attached does
		/// nothing; handlers run synchronously on the thread that raises the event.
		/// </summary>
		protected void TaskStatusChanged(TaskStatus taskStatus, ResultInfo resultInfo)
		{
			if (OnTaskStatusChanged != null)
				OnTaskStatusChanged(taskStatus, resultInfo);
		}

		protected void OfferingChanged(TOffering offering, ResultInfo resultInfo)
		{
			if (OnOfferingChanged != null)
				OnOfferingChanged(offering, resultInfo);
		}

		protected void StoreTaskListChanged(List<TTask> tasks, ResultInfo resultInfo)
		{
			if (OnStoreTaskListChanged != null)
				OnStoreTaskListChanged(tasks, resultInfo);
		}

		protected void OfferingsListChanged(List<TOffering> offerings, ResultInfo resultInfo)
		{
			if (OnOfferingsListChanged != null)
				OnOfferingsListChanged(offerings, resultInfo);
		}

		/// <summary>
		/// Errors carry only text, with no ResultInfo.
		/// </summary>
		protected void Error(string message)
		{
			if (OnError != null)
				OnError(message);
		}

		protected void StoreTaskChanged(TTask storeTask, ResultInfo resultInfo)
		{
			if (OnStoreTaskChanged != null)
				OnStoreTaskChanged(storeTask, resultInfo);
		}

		protected void BucketSlotChanged(BucketSlot bucketSlot, ResultInfo resultInfo)
		{
			if (OnBucketSlotChanged != null)
				OnBucketSlotChanged(bucketSlot, resultInfo);
		}
	}
}
