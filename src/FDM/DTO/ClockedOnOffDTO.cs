using System;

namespace FDM.DTO
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    internal class ClockedOnOffDTO : DTO
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the POS serial number.
        /// </summary>
        public string POSSerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the terminal identifier.
        /// </summary>
        public string TerminalId
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the operator identifier.
        /// </summary>
        public long OperatorId
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the transaction number.
        /// </summary>
        public int TransactionNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the transaction date and time.
        /// </summary>
        public DateTime TransactionDateTime
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the FDM serial number.
        /// </summary>
        public string FDMSerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the VAT split.
        /// </summary>
        public VatSplitLineListDTO VatSplit
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the VSC identification number.
        /// </summary>
        public string VSCIdentificationNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the signed date and time.
        /// </summary>
        public DateTime SignedDateTime
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the PLU hash.
        /// </summary>
        public string PluHash
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the PLU description.
        /// </summary>
        public string PluDescription
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the PLU VAT rate identifier.
        /// </summary>
        public string PluVatRateId
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the event label.
        /// </summary>
        public string EventLabel
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the event ticket counter.
        /// </summary>
        public int EventTicketCounter
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the total ticket counter.
        /// </summary>
        public int TotalTicketCounter
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the signature.
        /// </summary>
        public string Signature
        {
            get;
            set;
        }
        #endregion
        #region Overriden Methods
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">Object to compare to.</param>
        /// <returns>
        ///   <c>true</c> if the specified Object is equal to the current Object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any other type, so such objects compare unequal.
            return this.Equals(obj as ClockedOnOffDTO);
        }
        /// <summary>
        /// Determines whether the specified <see cref="ClockedOnOffDTO" /> is equal to this instance.
        /// </summary>
        /// <param name="dto">The <see cref="ClockedOnOffDTO" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="ClockedOnOffDTO" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ClockedOnOffDTO dto)
        {
            if (dto == null) return false;

            // The same instance is always equal, so the sixteen comparisons are skipped.
            if (Object.ReferenceEquals(this, dto))
                return true;

            // Every property takes part, so a new property must be added here too, or two objects
            // differing only in it would count as equal. Value-type properties are boxed and
            // compared by value. TransactionDateTime and SignedDateTime compare ticks only,
            // ignoring DateTime Kind. VatSplit is compared through its own Equals.
            return Object.Equals(this.POSSerialNumber, dto.POSSerialNumber) &&
                   Object.Equals(this.TerminalId, dto.TerminalId) &&
                   Object.Equals(this.OperatorId, dto.OperatorId) &&
                   Object.Equals(this.TransactionNumber, dto.TransactionNumber) &&
                   Object.Equals(this.TransactionDateTime, dto.TransactionDateTime) &&
                   Object.Equals(this.FDMSerialNumber, dto.FDMSerialNumber) &&
                   Object.Equals(this.VatSplit, dto.VatSplit) &&
                   Object.Equals(this.VSCIdentificationNumber, dto.VSCIdentificationNumber) &&
                   Object.Equals(this.SignedDateTime, dto.SignedDateTime) &&
                   Object.Equals(this.PluHash, dto.PluHash) &&
                   Object.Equals(this.PluDescription, dto.PluDescription) &&
                   Object.Equals(this.PluVatRateId, dto.PluVatRateId) &&
                   Object.Equals(this.EventLabel, dto.EventLabel) &&
                   Object.Equals(this.EventTicketCounter, dto.EventTicketCounter) &&
                   Object.Equals(this.TotalTicketCounter, dto.TotalTicketCounter) &&
                   Object.Equals(this.Signature, dto.Signature);
        }
        /// <summary>
        /// Gets the hash code of the current Object.
        /// </summary>
        /// <returns>
        /// Hash code of this instance of the object type.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the JSON text of the whole object. Objects that are equal here
            // must encode to the same text, otherwise they would land in different hash buckets.
            return JSON.Encoder.Encode(this).GetHashCode();
        }
        #endregion
    }
}
