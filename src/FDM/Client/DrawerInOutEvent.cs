/*
 * A cash drawer in/out event that a point of sale fills in. All of its values live in one private
 * DrawerInOutDTO, and the properties are thin, partly validated views over it. The constructors
 * check their arguments in a fixed order, null checks first and then blank or invalid values, and
 * they throw before any DTO field is written. The operator id arrives either as a number or as a
 * social security number string; the string is parsed to a long before it is stored.
 * GetDrawerInOutDTO hands out a clone, and Equals, GetHashCode and ToString all work on such
 * clones.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
    /// <summary>
    /// Drawer In/Out event class.
    /// </summary>
    /// <remarks>
    /// The DrawerInOutEvent is considered sealed.
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A0F8DD73-677D-4599-AF70-A320E88A7C66")]
    [ComVisible(true)]
    [ProgId("FDM.Client.DrawerInOutEvent")]
    public sealed class DrawerInOutEvent : FDM.Client.COMInterface.IDrawerInOutEvent
    {
        /// <summary>
        /// The event's only state. Every constructor assigns it, either directly or through the
        /// chained parameterless constructor.
        /// </summary>
        private DrawerInOutDTO dto;

        /// <summary>
        /// This is the copy constructor, which always performs a deep copy.
        /// </summary>
        /// <param name="Event">An DrawerInOutEvent instance</param>
        internal DrawerInOutEvent(DrawerInOutEvent Event)
        {
            // A null source gives a freshly initialised DTO, the same state the parameterless
            // constructor produces.
            if (null != Event)
            {
                // The source's DTO goes through DTOHelper.Clone instead of being shared by
                // reference.
                dto = DTOHelper.Clone(Event.dto);
            }
            else
            {
                dto = DTOHelper.Init(new DrawerInOutDTO());
            }
        }
        /// <summary>
        /// This constructor is used internally by the FDMClient for COM interoperability reasons.
        /// </summary>
        public DrawerInOutEvent()
        {
            // Init prepares the DTO; the other public constructors chain here first and then
            // overwrite the fields they were given.
            dto = DTOHelper.Init(new DrawerInOutDTO());
        }
        /// <summary>
        /// Full form with a numeric operator id. TerminalName must not be null, but unlike
        /// TerminalId it may be blank.
        /// </summary>
        public DrawerInOutEvent(string POSSerialNumber, string TerminalId, string TerminalName, DateTime TerminalDateTime, long OperatorId, string OperatorName) : this()
        {
            if (null == POSSerialNumber)
                throw new ArgumentNullException("POSSerialNumber");
            if (null == TerminalId)
                throw new ArgumentNullException("TerminalId");
            if (null == TerminalName)
                throw new ArgumentNullException("TerminalName");
            if (null == OperatorName)
                throw new ArgumentNullException("OperatorName");

            // Blank serial numbers are caught before ValidateSerialNumber runs, so they get the
            // more specific message.
            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            // Only the two DateTime extremes are refused; any other value passes, including one in
            // the future.
            if (DateTime.MinValue == TerminalDateTime || DateTime.MaxValue == TerminalDateTime)
                throw new ArgumentException("Invalid date or time specified", "TerminalDateTime");
            if (!Operator.ValidateOperatorId(OperatorId))
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

            // Ids and the terminal name are trimmed. OperatorName is stored as given here, whereas
            // the OperatorName setter trims it.
            dto.POSSerialNumber = POSSerialNumber.Trim();
            dto.TerminalId = TerminalId.Trim();
            dto.TerminalName = TerminalName.Trim();
            dto.TerminalDateTime = TerminalDateTime;
            dto.OperatorId = OperatorId;
            dto.OperatorName = OperatorName;
        }
        /// <summary>
        /// Same checks as the numeric overload, but the operator id comes in as a string.
        /// </summary>
        public DrawerInOutEvent(string POSSerialNumber, string TerminalId, string TerminalName, DateTime TerminalDateTime, string OperatorId, string OperatorName) : this()
        {
            if (null == POSSerialNumber)
                throw new ArgumentNullException("POSSerialNumber");
            if (null == TerminalId)
                throw new ArgumentNullException("TerminalId");
            if (null == TerminalName)
                throw new ArgumentNullException("TerminalName");
            if (null == OperatorName)
                throw new ArgumentNullException("OperatorName");

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            if (DateTime.MinValue == TerminalDateTime || DateTime.MaxValue == TerminalDateTime)
                throw new ArgumentException("Invalid date or time specified", "TerminalDateTime");
            if (!Operator.ValidateOperatorId(OperatorId))
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            long ssn;
            // Converts the already validated string to the numeric form the DTO stores. The
            // boolean result is not checked, so ssn holds whatever TryParse writes.
            Operator.TryParseSocialSecurityNumber(OperatorId, out ssn);

            dto.POSSerialNumber = POSSerialNumber.Trim();
            dto.TerminalId = TerminalId.Trim();
            dto.TerminalName = TerminalName.Trim();
            dto.TerminalDateTime = TerminalDateTime;
            dto.OperatorId = ssn;
            dto.OperatorName = OperatorName;
        }

        /// <summary>
        /// Short form with no terminal id or name. Those DTO fields keep what Init gave them, and
        /// POSDateTime is stored as TerminalDateTime.
        /// </summary>
        public DrawerInOutEvent(string POSSerialNumber, DateTime POSDateTime, long OperatorId, string OperatorName) : this()
        {
            if (null == POSSerialNumber)
                throw new ArgumentNullException("POSSerialNumber");
            if (null == OperatorName)
                throw new ArgumentNullException("OperatorName");

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            if (DateTime.MinValue == POSDateTime || DateTime.MaxValue == POSDateTime)
                throw new ArgumentException("Invalid date or time specified", "POSDateTime");
            if (!Operator.ValidateOperatorId(OperatorId))
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

            dto.POSSerialNumber = POSSerialNumber.Trim();
            dto.TerminalDateTime = POSDateTime;
            dto.OperatorId = OperatorId;
            dto.OperatorName = OperatorName;
        }
        /// <summary>
        /// String operator id version of the short form; the id is parsed as in the long string
        /// overload.
        /// </summary>
        public DrawerInOutEvent(string POSSerialNumber, DateTime POSDateTime, string OperatorId, string OperatorName) : this()
        {
            if (null == POSSerialNumber)
                throw new ArgumentNullException("POSSerialNumber");
            if (null == OperatorName)
                throw new ArgumentNullException("OperatorName");

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            if (DateTime.MinValue == POSDateTime || DateTime.MaxValue == POSDateTime)
                throw new ArgumentException("Invalid date or time specified", "POSDateTime");
            if (!Operator.ValidateOperatorId(OperatorId))
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            long ssn;
            Operator.TryParseSocialSecurityNumber(OperatorId, out ssn);

            dto.POSSerialNumber = POSSerialNumber.Trim();
            dto.TerminalDateTime = POSDateTime;
            dto.OperatorId = ssn;
            dto.OperatorName = OperatorName;
        }

        /// <summary>
        /// The serial number of the Point of Service.
        /// </summary>
        public string POSSerialNumber
        {
            get { return dto.POSSerialNumber; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // There is no separate blank check here, only ValidateSerialNumber. The untrimmed
                // value is validated, and the trimmed value is stored.
                if (!PointOfService.ValidateSerialNumber(value))
                    throw new ArgumentException("This is not a valid serial number for a Point of Service.", "value");
                dto.POSSerialNumber = value.Trim();
            }
        }
        /// <summary>
        /// The POS device's identification.
        /// </summary>
        public string TerminalId
        {
            get { return dto.TerminalId; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // Only null is refused. An empty or blank id is accepted here, although the long
                // constructors reject it.
                dto.TerminalId = value.Trim();
            }
        }
        /// <summary>
        /// The POS device's name.
        /// </summary>
        public string TerminalName
        {
            get { return dto.TerminalName; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                dto.TerminalName = value.Trim();
            }
        }
        /// <summary>
        /// The POS device's date.
        /// </summary>
        public DateTime TerminalDateTime
        {
            get { return dto.TerminalDateTime; }
            set
            {
                // No range check: DateTime.MinValue or MaxValue, which the constructors reject,
                // can be set through this property.
                dto.TerminalDateTime = value;
            }
        }
        /// <summary>
        /// The operator's social securiy number.
        /// </summary>
        public long OperatorId
        {
            get { return dto.OperatorId; }
            set
            {
                // Uses the same ValidateOperatorId check as the constructors.
                if (!Operator.ValidateOperatorId(value))
                    throw new ArgumentException("The operator must be identified with a valid social security number.", "value");

                dto.OperatorId = value;
            }
        }
        /// <summary>
        /// The operator's social security number as a formatted string, for COM.
        /// </summary>
        string FDM.Client.COMInterface.IDrawerInOutEvent.OperatorId
        {
            get
            {
                // A zero id comes back to COM as an empty string and is not passed to
                // FormatOperatorId.
                if (0 == dto.OperatorId)
                    return string.Empty;

                return Operator.FormatOperatorId(dto.OperatorId);
            }
            set
            {
                long ssn = 0;
                // This path does not call ValidateOperatorId; the TryParse result alone decides
                // whether the string is accepted.
                if (!Operator.TryParseSocialSecurityNumber(value, out ssn))
                    throw new ArgumentException("The operator must be identified with a valid social security number.", "value");

                dto.OperatorId = ssn;
            }
        }
        /// <summary>
        /// The operator's name.
        /// </summary>
        public string OperatorName
        {
            get { return dto.OperatorName; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // Unlike the constructors, this setter trims the operator name.
                dto.OperatorName = value.Trim();
            }
        }
        /// <summary>
        /// The cash drawer's identification.
        /// </summary>
        public string DrawerId
        {
            get { return dto.DrawerId; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // Drawer id and name are stored untrimmed and may be blank; only null is refused.
                dto.DrawerId = value;
            }
        }
        /// <summary>
        /// The cash drawer's name.
        /// </summary>
        public string DrawerName
        {
            get { return dto.DrawerName; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                dto.DrawerName = value;
            }
        }
        /// <summary>
        /// The payment id. Payment refers to the method by which it is paid. For
        /// Example; Cash or VISA, passed by the PoS.
        /// </summary>
        public string PaymentId
        {
            get { return dto.PaymentId; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // Payment id and name must contain text, and they are trimmed before they are
                // stored.
                if (StringHelper.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("PaymentId can not be an empty string.", "value");
                dto.PaymentId = value.Trim();
            }
        }
        /// <summary>
        /// The payment name.
        /// </summary>
        public string PaymentName
        {
            get { return dto.PaymentName; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                if (StringHelper.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("PaymentName can not be an empty string.", "value");
                dto.PaymentName = value.Trim();
            }
        }
        /// <summary>
        /// The cache amount (monetary value) of the transaction. For example €25,35.
        /// </summary>
        public decimal Amount
        {
            get { return dto.Amount; }
            set
            {
                // Any decimal is accepted, including zero and negative amounts.
                dto.Amount = value;
            }
        }
        /// <summary>
        /// The given foreign currency amount (monetary value) of the transaction.
        /// </summary>
        public decimal ForeignCurrencyAmount
        {
            get { return dto.ForeignCurrencyAmount; }
            set
            {
                dto.ForeignCurrencyAmount = value;
            }
        }
        /// <summary>
        /// The foreign currency ISO identification. If no foreign currency was given, it
        /// should be null.
        /// </summary>
        public string ForeignCurrencyISO
        {
            get { return dto.ForeignCurrencyISO; }
            set
            {
                // Null is accepted and stored as is.
                dto.ForeignCurrencyISO = value;
            }
        }
        /// <summary>
        /// Indicates whether the client should replace the current (frozen) drawer in/out
        /// event with the new values in case of a collision.
        /// </summary>
        public bool IsOverwrite
        {
            get { return dto.IsOverwrite; }
            set
            {
                dto.IsOverwrite = value;
            }
        }
        /// <summary>
        /// Copy the internal state to a DTO.
        /// </summary>
        /// <returns>A deep copy of the internal DTO.</returns>
        internal DrawerInOutDTO GetDrawerInOutDTO()
        {
            // Returns a new DTOHelper.Clone result on each call, not the field itself.
            return DTOHelper.Clone(dto);
        }

        public override bool Equals(object obj)
        {
            DrawerInOutEvent di = obj as DrawerInOutEvent;

            if (null == di)
                return false;

            // Compares DTO contents, so two separately built events with the same field values are
            // equal.
            return DTOHelper.Equals(GetDrawerInOutDTO(), di.GetDrawerInOutDTO());
        }
        public override int GetHashCode()
        {
            // Hashes the JSON text, so events that encode identically get the same hash.
            return FDM.JSON.Encoder.Encode(GetDrawerInOutDTO()).GetHashCode();
        }
        /// <summary>
        /// Return the event as JSON unformatted.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(GetDrawerInOutDTO());
        }
        /// <summary>
        /// Return the event as JSON formatted or unformatted.
        /// </summary>
        /// <param name="Formatted">Indicates whether to return the JSON formatted or unformatted.</param>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            // Formatter.Format re-lays the compact JSON that ToString produces.
            if (Formatted)
                return Formatter.Format(ToString());
            return ToString();
        }
    }
}
