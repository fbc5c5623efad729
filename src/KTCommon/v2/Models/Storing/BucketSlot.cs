namespace KTCommon.v2.Models.Storing
{
	/// <summary>
	/// The cart slot that carries a task's offerings to the storage slots.
	/// </summary>
	public class BucketSlot
	{
		public string Code { get; set; }
	}
}
