/*
 * Carries an offering's label data and barcodes into the barcode editor, and carries the editor's
 * results back out through BarcodeEventArgs.
 */
using System;
using System.Collections.Generic;

namespace KTCommon.v2.Models.BarcodeEditor
{
	/// <summary>
	/// The offering whose barcodes the barcode editor shows.
	/// </summary>
	public class BarcodeOffering
	{
		public string Name { get; set; }
		public string Index { get; set; }
		public string Unit { get; set; }
		public List<Barcode> Barcodes { get; set; }
	}

	public class Barcode
	{
		public string ID { get; set; }
		public string Code { get; set; }
		/// <summary>
		/// Shown in the editor's second column; the editor accepts only values above 0.
		/// </summary>
		public decimal Quantifier { get; set; }
		public decimal Weight { get; set; }

		public Barcode(string id, string code, decimal quantifier, decimal weight)
		{
			ID = id;
			Code = code;
			Quantifier = quantifier;
			Weight = weight;
		}
	}

	public class BarcodeEventArgs : EventArgs
	{
		/// <summary>
		/// The editor passes its working list on hide, and a new list of the same objects on save.
		/// </summary>
		public List<Barcode> Barcodes { get; private set; }
		/// <summary>The chosen barcode, -1 when none is chosen.</summary>
		public int SelectedIndex { get; set; }

		public BarcodeEventArgs(List<Barcode> barcodes, int selectedIndex)
		{
			Barcodes = barcodes;
			SelectedIndex = selectedIndex;
		}
	}
}
