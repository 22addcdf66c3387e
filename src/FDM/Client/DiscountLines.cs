/*
 * A list of discount lines that COM clients can use in place of a DiscountLine array, and that
 * converts to DTO.DiscountLineListDTO for the rest of the client. Equality, hashing and text all
 * go through GetDiscountLineListDTO. It turns each line into its DTO, and the resulting list is
 * then compared with DTOHelper.Equals or encoded to JSON. The explicit IDiscountLines members give
 * COM an index-checked view of the same List storage, so lines added through COM or through the
 * List methods are seen by both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using FDM.JSON;

namespace FDM.Client
{
    /// <summary>
    /// Representation of a list of DiscountLines.
    /// </summary>
    /// <remarks>
    /// This class represents a collection of DiscountLines. It is used to pass
    /// DiscountLine[] over the FDM Client Interface when using COM.
    /// 
    /// Basically this class implements FDM.DTO.DiscountLineListDTO for COM
    /// interoperability.
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("33CC5B5C-6489-4807-8402-8D966A2776BD")]
    [ComVisible(true)]
    [ProgId("FDM.Client.DiscountLines")]
    public sealed class DiscountLines : List<DiscountLine>, FDM.Client.COMInterface.IDiscountLines
    {
        internal DiscountLines() : base() { }

        /// <summary>
        /// Copy constructor. Note that this constructor always performs a deep copy.
        /// </summary>
        /// <param name="lines">Either null or a DiscountLines instance.</param>
        internal DiscountLines(DiscountLines lines) : this()
        {
            // A null source gives an empty list, not an exception.
            if (null != lines)
            {
                foreach (DiscountLine line in lines)
                {
                    // A new DiscountLine is built from each source line instead of sharing the
                    // reference, so the two lists hold distinct DiscountLine objects.
                    this.Add(new DiscountLine(line));
                }
            }
        }

        /// <summary>
        /// Builds a fresh DTO list on every call, with one DTO per line in list order; an empty
        /// collection gives an empty DTO list.
        /// </summary>
        internal DTO.DiscountLineListDTO GetDiscountLineListDTO()
        {
            DTO.DiscountLineListDTO dtos = new DTO.DiscountLineListDTO();
            foreach (DiscountLine item in this)
            {
                dtos.Add(item.GetDiscountLineDTO());
            }
            return dtos;
        }

        public override bool Equals(object obj)
        {
            DiscountLines dl = obj as DiscountLines;
            if (null == dl)
                return false;
            // Compares content, not identity: two distinct collections whose line DTOs compare
            // equal under DTOHelper.Equals are equal.
            return DTO.DTOHelper.Equals(GetDiscountLineListDTO(), dl.GetDiscountLineListDTO());
        }
        public override int GetHashCode()
        {
            // Hashes the JSON text, so collections that encode to the same JSON get the same hash;
            // the whole encoding is rebuilt on every call.
            return FDM.JSON.Encoder.Encode(GetDiscountLineListDTO()).GetHashCode();
        }
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(GetDiscountLineListDTO());
        }
        public string ToString(bool Formatted)
        {
            if (Formatted)
                return Formatter.Format(ToString());
            return ToString();
        }


        #region IDiscountLines implementations for COM
        DiscountLine FDM.Client.COMInterface.IDiscountLines.item(int Index)
        {
            // With 3 lines, an Index of -1 or 3 is rejected here, and COM callers get an
            // ArgumentOutOfRangeException that names Index.
            if (0 > Index || Index >= this.Count)
                throw new ArgumentOutOfRangeException("Index");
            return this[Index];
        }
        void FDM.Client.COMInterface.IDiscountLines.Remove(int Index)
        {
            if (0 > Index || Index >= this.Count)
                throw new ArgumentOutOfRangeException("Index");
            this.RemoveAt(Index);
        }
        void FDM.Client.COMInterface.IDiscountLines.Add(DiscountLine Item)
        {
            // Null items are refused on this COM path; the inherited List.Add is not guarded this
            // way.
            if (null == Item)
                throw new ArgumentNullException("Item");
            // this.Add resolves to the inherited List<DiscountLine>.Add, not back to this explicit
            // interface member, so there is no recursion.
            this.Add(Item);
        }
        int FDM.Client.COMInterface.IDiscountLines.Count
        {
            get { return this.Count; }
        }
        System.Collections.IEnumerator FDM.Client.COMInterface.IDiscountLines.GetEnumerator()
        {
            // The List enumerator is boxed as the non-generic IEnumerator that COM iteration uses.
            return (System.Collections.IEnumerator)this.GetEnumerator();
        }
        #endregion IDiscountLines Members
    }
}
