using System.Collections.Generic;

namespace KTCommon.v2.Models.Storing
{
	/// <summary>
	/// An offering (product) of a storing task with its quantities: in the task, in the bucket slot,
	/// on storage (regular) slots and on the primary slot; Quantity is what goes into the bucket next.
	/// </summary>
	public class StoringOffering
	{
		public string ID { get; set; }
		public string Index { get; set; }
		public string Name { get; set; }
		public string Unit { get; set; }
		public double InTask { get; set; }
		public double OnBucketSlot { get; set; }
		public double OnRegularSlot { get; set; }
		public double OnPrimarySlot { get; set; }
		public double Quantity { get; set; }
		/// <summary>The chosen barcode.</summary>
		public OfferingCode Barcode { get; set; }
		public List<OfferingCode> Barcodes { get; set; }
		/// <summary>Storage slots that already hold this offering.</summary>
		public List<string> StoredSlots { get; set; }
	}
}
