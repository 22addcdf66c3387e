using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
    /// <summary>
    /// The Vat Split class.
    /// </summary>
    /// <remarks>
    /// Every PosAmountsEvent can contain VATSplit elements. A "vat split" is a
    /// split on VAT where the VAT amounts are made explicit for the Tax authorities.
    /// Every VATSplit has a VatRateId, in actual fact the VatRate (percentage) as
    /// set up in the PoS, a TaxableAmount, that is the amount to which the
    /// VatRate is applied. And the VATAmount, which is the amount of tax which is
    /// added to the taxable amount.
    /// 
    /// A VatRateId can only occur once within a VatSplit list of a PosAmountEvent.
    /// There can be maximum one split for each VATRate. Only the VAT splits that 
    /// are used (non exempt) may be sent to the FDM Client.
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8A431957-4EA6-4ACD-A254-A2EFCE57DEFC")]
    [ComVisible(true)]
    [ProgId("FDM.Client.VATSplit")]
    public class VATSplit : FDM.Client.COMInterface.IVATSplit
    {
        /// <summary>
        /// The DTO passed to Create is held as is, without a clone, and this class exposes no
        /// setters.
        /// </summary>
        private VatSplitLineDTO dto;

        private VATSplit(VatSplitLineDTO DTO)
        {
            dto = DTO;
        }

        public VatRates VatRateId
        {
            // VatRateId is parsed through VatRate.Convert, while PrintVatRateId returns the stored
            // string unchanged.
            get { return VatRate.Convert(dto.VatRateId); }
        }

        public string PrintVatRateId
        {
            get { return dto.VatRateId; }
        }

        public decimal TaxableAmount
        {
            get { return dto.TaxableAmount; }
        }

        public decimal VATAmount
        {
            get { return dto.VatAmount; }
        }

        public float VATRate
        {
            get { return dto.VatRate; }
        }

        /// <summary>
        /// Returns null, not an empty array, when the list is null, empty, or has no used lines, so
        /// callers must check for null.
        /// </summary>
        internal static VATSplit[] Create(VatSplitLineListDTO DTO)
        {
            if (null != DTO && DTO.Count > 0)
            {
                List<VATSplit> splits = new List<VATSplit>();
                foreach (VatSplitLineDTO dtoi in DTO)
                {
                    // Null entries and entries not marked Used are dropped, and the rest keep
                    // their order.
                    if (null != dtoi && dtoi.Used)
                    {
                        splits.Add(new VATSplit(dtoi));
                    }
                }
                if (splits.Count > 0)
                    return splits.ToArray();
            }
            return null;
        }

        public override bool Equals(object obj)
        {
            VATSplit split = obj as VATSplit;
            if (null == split)
                return false;
            // Splits are equal when their DTO contents are equal, whatever their references.
            return DTO.DTOHelper.Equals(this.dto, split.dto);
        }
        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this.dto).GetHashCode();
        }
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.dto);
        }
        public string ToString(bool Formatted)
        {
            if (Formatted)
                return Formatter.Format(ToString());
            return ToString();
        }
    }
}
