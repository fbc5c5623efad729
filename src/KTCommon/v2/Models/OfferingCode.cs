namespace KTCommon.v2.Models
{
	/// <summary>
	/// One barcode of an offering: Quantifier is how many units one scan of it counts.
	/// </summary>
	public class OfferingCode
	{
		public string ID { get; set; }
		public string Code { get; set; }
		public decimal Quantifier { get; set; }
		public decimal Weight { get; set; }
	}
}
