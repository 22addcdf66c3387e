using System;
using JSON = FDM.JSON;


namespace FDM.DTO {
    #region Class
    /// <summary>
    /// Signed result, read by Decoder either alone or as the Data of RestHashAndSignReplyDTO.
    /// Equality is by value over every property.
    /// </summary>
    internal class HashedAndSignedDTO : DTO {
        #region Properties
        /// <summary>POS serial number</summary>
        public string POSSerialNumber { get; set; }
        /// <summary>CE TIN</summary>
        public string TerminalId { get; set; }
        /// <summary>CE user's ID</summary>
        public Int64 OperatorId { get; set; }
        /// <summary>fiscal event ID (DM only)</summary>
        public Int32 TransactionNumber { get; set; }
        /// <summary>date/time of the event</summary>
        public DateTime TransactionDateTime { get; set; }
        /// <summary>FDM serial number</summary>
        public string FDMSerialNumber { get; set; }
        /// <summary>list of vat rates and amount (DM only)</summary>
        public VatSplitLineListDTO VatSplit { get; set; }
        /// <summary>VSC serial number (DM only)</summary>
        public string VSCIdentificationNumber { get; set; }
        /// <summary>date/time of the signature generatiion</summary>
        public DateTime SignedDateTime { get; set; }
        /// <summary>hash on PLU structure</summary>
        public string PluHash { get; set; }
        /// <summary>event name (DM only)</summary>
        public string EventLabel { get; set; }
        /// <summary>fiscal counter (DM only)</summary>
        public Int32 EventTicketCounter { get; set; }
        /// <summary>non fiscal counter</summary>
        public Int32 TotalTicketCounter { get; set; }
        /// <summary>PEM signature</summary>
        public string Signature { get; set; }
        #endregion Properties

        #region Methods
        public override bool Equals(object obj) {
            // as gives null for other types, which the typed overload treats as not equal.
            return Equals(obj as HashedAndSignedDTO);
        } //Equals

        public bool Equals(HashedAndSignedDTO dto) {
            if (dto == null) {
                return false;
            }

            if (object.ReferenceEquals(this, dto)) {
                return true;
            }

            // Strings compare ordinally, with null equal only to null. TransactionDateTime and
            // SignedDateTime compare ticks only, so values with the same ticks but different Kind
            // are equal. VatSplit is compared through its list type's Equals.
            return object.Equals(POSSerialNumber, dto.POSSerialNumber) && object.Equals(TerminalId, dto.TerminalId) && object.Equals(OperatorId, dto.OperatorId) && object.Equals(TransactionNumber, dto.TransactionNumber) && object.Equals(TransactionDateTime, dto.TransactionDateTime) && object.Equals(FDMSerialNumber, dto.FDMSerialNumber) && object.Equals(VatSplit, dto.VatSplit) && object.Equals(VSCIdentificationNumber, dto.VSCIdentificationNumber) && object.Equals(SignedDateTime, dto.SignedDateTime) && object.Equals(PluHash, dto.PluHash) && object.Equals(EventLabel, dto.EventLabel) && object.Equals(EventTicketCounter, dto.EventTicketCounter) && object.Equals(TotalTicketCounter, dto.TotalTicketCounter) && object.Equals(Signature, dto.Signature);
        } //Equals

        /// <summary>
        /// Hash of the encoded JSON text, so mutating any encoded property changes it. Do not
        /// mutate an instance while it is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode() {
            return JSON.Encoder.Encode(this).GetHashCode();
        } //GetHashCode
        #endregion Methods
    } //HashedAndSignedDTO class
    #endregion

}
