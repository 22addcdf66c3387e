/*
 * Holds a POS event's payment lines as a List<PaymentLine> that COM clients also reach through
 * IPaymentLines. Equality, hashing and the JSON text all go through GetPaymentLineListDTO, so two
 * collections compare by their content. The COM members are implemented explicitly and check their
 * arguments before forwarding to the list.
 */
using System;
using System.Collections.Generic;
using FDM.JSON;
using FDM.DTO;
using FDM.Client.COMInterface;

namespace FDM.Client
{
    /// <summary>
    /// PaymentLines
    /// </summary>
    [System.Runtime.InteropServices.Guid("2DD010EE-A444-40BF-ABFC-82C8351FF151")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.PaymentLines")]
    public sealed class PaymentLines : List<PaymentLine>, IPaymentLines
    {
        /// <summary>
        /// Constructor (!)
        /// </summary>
        internal PaymentLines() : base() { }

        /// <summary>
        /// Constructor (!)
        /// </summary>
        internal PaymentLines(PaymentLines lines)
            : base()
        {
            // A null source gives an empty list; otherwise each line is rebuilt through the
            // PaymentLine copy constructor, so the two lists share no PaymentLine objects.
            if (null != lines)
            {
                foreach (PaymentLine item in lines)
                    this.Add(new PaymentLine(item));
            }
        }

        /// <summary>
        /// Internal method to convert payment lines to DTO
        /// </summary>
        /// <returns></returns>
        internal PaymentLineListDTO GetPaymentLineListDTO()
        {
            PaymentLineListDTO dto = new PaymentLineListDTO();
            // Lines are converted in list order, and the DTO is rebuilt on every call, including
            // each Equals, GetHashCode and ToString.
            foreach (PaymentLine line in this) dto.Add(line.GetPaymentLineDTO());
            return dto;
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            PaymentLines instance = obj as PaymentLines;
            if (instance == null) return false;
            return DTOHelper.Equals(this.GetPaymentLineListDTO(), instance.GetPaymentLineListDTO());
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from the JSON text of the same DTO list that Equals compares.
            return JSON.Encoder.Encode(this.GetPaymentLineListDTO()).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return JSON.Encoder.Encode(this.GetPaymentLineListDTO());
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }

        #region IPaymentLines

        PaymentLine IPaymentLines.Item(int Index)
        {
            // Valid indexes run from 0 to Count - 1; with two lines, Index 2 throws
            // ArgumentOutOfRangeException naming Index.
            if (0 > Index || Index >= this.Count) throw new ArgumentOutOfRangeException("Index");
            return this[Index];
        }

        void IPaymentLines.Remove(int Index)
        {
            if (0 > Index || Index >= this.Count) throw new ArgumentOutOfRangeException("Index");
            this.RemoveAt(Index);
        }

        void IPaymentLines.Add(PaymentLine Item)
        {
            // COM callers cannot add null here, though the inherited List Add still accepts null
            // from .NET code.
            if (Item == null) throw new ArgumentNullException("Item");
            this.Add(Item);
        }

        int IPaymentLines.Count
        {
            get { return this.Count; }
        }

        System.Collections.IEnumerator IPaymentLines.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
