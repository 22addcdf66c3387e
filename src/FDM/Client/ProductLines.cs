/*
 * Keeps ProductLine objects in a list that COM clients reach through IProductLines, and gathers
 * the receipt discounts attached to each line into one sorted list. Both grouping methods walk
 * every product line and its discounts, merge matching receipt discounts into new DiscountLine
 * entries and sort them with the nested comparer. Equals, GetHashCode and ToString all work on the
 * DTO list built by GetProductLineListDTO, so two instances are equal when their converted content
 * is equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FDM.JSON;
using FDM.Client.COMInterface;

namespace FDM.Client {
	[ProgId("FDM.Client.ProductLines")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("EA214B66-B687-4CF7-8F0C-E3CC6143313F")]
	[ComVisible(true)]
	public sealed class ProductLines : List<ProductLine>, IProductLines {
		internal ProductLines() {}

		/// <summary>
		/// Builds a new ProductLine from each line of the source in order; a null source leaves the
		/// list empty.
		/// </summary>
		internal ProductLines(ProductLines lines) {
			if(lines != null)
				foreach(ProductLine line in lines)
					this.Add(new ProductLine(line));
		}
		
		/// <summary>
		/// Rebuilt on every call, so Equals, GetHashCode and ToString each pay for a full
		/// conversion of every line.
		/// </summary>
		internal DTO.ProductLineListDTO GetProductLineListDTO() {
			DTO.ProductLineListDTO list = new DTO.ProductLineListDTO();
			foreach(ProductLine productline in this)
				list.Add(productline.GetProductLineDTO());
			return list;
		}
		
		
		/// <summary>
		/// Returns all receipt discounts. Only the amount is summarized for discount lines with the same discount id and discount grouping.
		/// </summary>
		/// <returns>A discount line list with all receipt discounts.</returns>
		public DiscountLines GetGroupedReceiptDiscounts() {
			// Merges by DiscountId plus DiscountGrouping with a linear search of the result, so
			// cost grows with discounts times groups. Example: two lines each carrying receipt
			// discount A in grouping 1, worth 2.00 and 3.00, give one entry A worth 5.00.
			DiscountLines receiptDiscounts = new DiscountLines();
			bool updated;
			foreach(ProductLine productLine in this)
				if(productLine != null && productLine.Discounts != null)
					foreach(DiscountLine discount in productLine.Discounts)
						if(discount != null && discount.DiscountType == DiscountTypes.ReceiptDiscount) {
							updated = false;
							foreach(DiscountLine rd in receiptDiscounts)
								if(rd.DiscountId == discount.DiscountId && rd.DiscountGrouping == discount.DiscountGrouping) {
									// Later matches add into the entry made from the first match;
									// the name comes from the first match that has one.
									rd.DiscountAmount += discount.DiscountAmount;
									if(StringHelper.IsNullOrWhiteSpace(rd.DiscountName) && !StringHelper.IsNullOrWhiteSpace(discount.DiscountName))
										rd.DiscountName = discount.DiscountName;
									updated = true;
									break;
								}
							// The first discount of a key becomes a new DiscountLine built from
							// it, and later amounts are added to that object.
							if(!updated)
								receiptDiscounts.Add(new DiscountLine(discount));
						}
			
			receiptDiscounts.Sort(new DiscountLineComparer());
			
			return receiptDiscounts;
		}

		public DiscountLines GetGroupedReceiptDiscountsWithVatSplit() {
			DiscountLines receiptDiscounts = new DiscountLines();
			string DiscountId;
			bool updated;
			DiscountLine discountLine;
			foreach(ProductLine productLine in this)
				if(productLine != null && productLine.Discounts != null)
					foreach(DiscountLine discount in productLine.Discounts)
						if(discount != null && discount.DiscountType == DiscountTypes.ReceiptDiscount) {
							// The VAT rate id prefix keeps one discount on lines with different
							// rates apart, e.g. rate 1 and discount A give key 1|A, and that
							// prefixed key is the DiscountId of the returned entry.
							DiscountId = productLine.PrintVatRateId + "|" + discount.DiscountId;
							updated = false;
							foreach(DiscountLine rd in receiptDiscounts)
								if(rd.DiscountId == DiscountId && rd.DiscountGrouping == discount.DiscountGrouping) {
									rd.DiscountAmount += discount.DiscountAmount;
									if(StringHelper.IsNullOrWhiteSpace(rd.DiscountName) && !StringHelper.IsNullOrWhiteSpace(discount.DiscountName))
										rd.DiscountName = discount.DiscountName;
									updated = true;
									break;
								}
							if(!updated) {
								discountLine = new DiscountLine(discount);
								discountLine.DiscountId = DiscountId;
								receiptDiscounts.Add(discountLine);
							}
						}
			
			// Within a grouping the prefixed ids compare as strings, so entries are ordered by VAT
			// rate id first.
			receiptDiscounts.Sort(new DiscountLineComparer());
			
			return receiptDiscounts;
		}
		

		#region Misc (GetHashCode, ToString, Equals etc)
		public override bool Equals(object obj) {
			ProductLines casted = obj as ProductLines;
			if(casted == null)
				return false;
			return DTO.DTOHelper.Equals(this.GetProductLineListDTO(), casted.GetProductLineListDTO());
		}
		
		public override int GetHashCode() {
			// Hashes the same encoded text that ToString returns.
			return Encoder.Encode(GetProductLineListDTO()).GetHashCode();
		}
		
		public override string ToString() {
			return Encoder.Encode(GetProductLineListDTO());
		}
		
		public string ToString(bool Formatted) {
			if(!Formatted)
				return ToString();
			return Formatter.Format(this.ToString());
		}
		#endregion Misc (GetHashCode, ToString, Equals, GetEnumerator etc)

		#region COM Interface members
		/// <summary>
		/// COM callers get this explicit range check; Index must be from 0 to Count - 1.
		/// </summary>
		ProductLine IProductLines.Item(int Index) {
			if(Index < 0 || Index >= this.Count)
				throw new ArgumentOutOfRangeException("Index");
			return this[Index];
		}

		void IProductLines.Remove(int Index) {
			if(Index < 0 || Index >= this.Count)
				throw new ArgumentOutOfRangeException("Index");
			this.RemoveAt(Index);
		}

		/// <summary>
		/// Unlike the list's own Add, which takes null, the COM path rejects it; this.Add resolves
		/// to the List&lt;T&gt; method, not back to this one.
		/// </summary>
		void IProductLines.Add(ProductLine Item) {
			if(Item == null)
				throw new ArgumentNullException("Item");
			this.Add(Item);
		}

		int IProductLines.Count {
			get { return this.Count; }
		}

		IEnumerator IProductLines.GetEnumerator() { // Only here to make it compile.
			return GetEnumerator();
		}
		#endregion COM-Interface members

		private class DiscountLineComparer : IComparer<DiscountLine> {
			/// <summary>
			/// Orders null first, then DiscountGrouping ascending, then DiscountId and DiscountName
			/// with culture-aware String.Compare, where a null string sorts before others, and last
			/// DiscountAmount ascending.
			/// </summary>
			public int Compare(DiscountLine x, DiscountLine y) {
				// null instance is always sorted first
				if(x == null && y == null)
					return 0;
				if(x == null || y == null) {
					if(x != null) // the null instance
						return 1;
					return -1;
				}
				
				// Sort after Discount Grouping
				if(x.DiscountGrouping != y.DiscountGrouping) {
					// The groupings differ here, so >= acts as >.
					if(x.DiscountGrouping >= y.DiscountGrouping)
						return 1;
					return -1;
				}
				
				// Sort after Discount Id (VAT rate)
				Int32 comp1 = String.Compare(x.DiscountId, y.DiscountId);
				if(comp1 != 0)
					return comp1;
				
				// Sort after Discount name
				Int32 comp2 = String.Compare(x.DiscountName, y.DiscountName);
				if(comp2 != 0)
					return comp2;
				
				// Sort after discount amount, ascending
				return Decimal.Compare(x.DiscountAmount, y.DiscountAmount);
			}
		}
	}
}
