using System;
using FDM.JSON;
using FDM.DTO;
using FDM.Client.COMInterface;

namespace FDM.Client
{
    /// <summary>
    /// receipt signature
    /// </summary>
    [System.Runtime.InteropServices.Guid("48B81A56-86EF-48D5-A5C1-BEFC199E519A")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.ReceiptSignature")]
    public sealed class ReceiptSignature : IReceiptSignature
    {
        private HashedAndSignedDTO dto = null;

        /// <summary>
        /// Internal constructor (!)
        /// </summary>
        /// <param name="DTO"></param>
        internal ReceiptSignature(HashedAndSignedDTO DTO)
        {
            // The caller's DTO reference is kept as is, so later changes to that object show
            // through this instance. A null argument gets an initialized DTO instead, so the
            // getters never read a null dto.
            if (null != DTO) { dto = DTO; }
            else { dto = DTOHelper.Init(new HashedAndSignedDTO()); }
        }

        /// <summary>
        /// Internal constructor (for clocking replies)
        /// </summary>
        /// <param name="DTO"></param>
        internal ReceiptSignature(ClockedOnOffDTO DTO)
        {
            dto = DTOHelper.Init(new HashedAndSignedDTO());
            // With a null reply the signature stays as the empty initialized DTO.
            if (null == DTO) return;

            // Fields are copied one by one from the clocking reply; any field of
            // HashedAndSignedDTO not listed here keeps its initialized value.
            dto.EventLabel = DTO.EventLabel;
            dto.EventTicketCounter = DTO.EventTicketCounter;
            dto.FDMSerialNumber = DTO.FDMSerialNumber;
            dto.OperatorId = DTO.OperatorId;
            dto.PluHash = DTO.PluHash;
            dto.POSSerialNumber = DTO.POSSerialNumber;
            dto.Signature = DTO.Signature;
            dto.SignedDateTime = DTO.SignedDateTime;
            dto.TerminalId = DTO.TerminalId;
            dto.TotalTicketCounter = DTO.TotalTicketCounter;
            dto.TransactionDateTime = DTO.TransactionDateTime;
            dto.TransactionNumber = DTO.TransactionNumber;
            dto.VatSplit = DTO.VatSplit;
            dto.VSCIdentificationNumber = DTO.VSCIdentificationNumber;
        }

        /// <summary>
        /// plu hash (short version)
        /// </summary>
        public string PrintPluHash { get { return dto.PluHash.IsNullOrWhiteSpace() ? string.Empty : dto.PluHash.Substring(Math.Max(0, dto.PluHash.Length - 8)); } }

        /// <summary>
        /// plu hash (full version)
        /// </summary>
        public string FullPluHash { get { return dto.PluHash.IsNullOrWhiteSpace() ? string.Empty : dto.PluHash; } }

        /// <summary>
        /// signed date time
        /// </summary>
        public DateTime SignDateTime { get { return dto.SignedDateTime; } }

        /// <summary>
        /// event ticket number
        /// </summary>
        public int TicketNumber { get { return dto.EventTicketCounter; } }

        /// <summary>
        /// "total" ticket number
        /// </summary>
        public int TicketCount { get { return dto.TotalTicketCounter; } }

        /// <summary>
        /// event type ("NS" or "NR" or ...)
        /// </summary>
        public string PrintEventType { get { return dto.EventLabel.IsNullOrWhiteSpace() ? string.Empty : dto.EventLabel; } }

        /// <summary>
        /// event type
        /// </summary>
        public EventTypes EventType { get { return FDM.Client.EventType.Convert(dto.EventLabel); } }

        /// <summary>
        /// fdm serial number
        /// </summary>
        public string FDMSerialNumber { get { return dto.FDMSerialNumber.IsNullOrWhiteSpace() ? string.Empty : dto.FDMSerialNumber; } }

        /// <summary>
        /// vsc id
        /// </summary>
        public string VSCIdentificationNumber { get { return dto.VSCIdentificationNumber.IsNullOrWhiteSpace() ? string.Empty : dto.VSCIdentificationNumber; } }

        /// <summary>
        /// signature string
        /// </summary>
        public string Signature
        {
            get
            {
                // Only NS and NR events expose the signature. Any other value returned by
                // EventType.Convert yields an empty string even when dto.Signature holds text.
                switch (FDM.Client.EventType.Convert(dto.EventLabel))
                {
                    case EventTypes.NS:
                    case EventTypes.NR:
                        return dto.Signature;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            ReceiptSignature instance = obj as ReceiptSignature;
            if (instance == null) return false;
            // Equality is delegated to DTOHelper.Equals on the wrapped DTOs, not reference
            // identity.
            return DTOHelper.Equals(this.dto, instance.dto);
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from the JSON encoding, so it changes if a DTO shared with the caller
            // is changed later.
            return FDM.JSON.Encoder.Encode(this.dto).GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.dto);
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
    }
}
