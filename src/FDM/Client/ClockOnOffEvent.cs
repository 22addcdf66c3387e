/*
 * Wraps a ClockOnOffDTO in a COM-visible event object for an operator clocking on or off at a
 * point of service terminal, and checks input before it reaches the DTO. Every constructor except
 * the internal copy one chains to the parameterless one. That constructor initialises the DTO and
 * sets the four VAT rates to the VatRate defaults, and the other constructors then check their
 * arguments and write the values into it. Properties and SetVatRate read and write the same dto
 * field. COM callers get a string-based OperatorId and SetVatRates through explicit interface
 * implementations. Equality, hashing and ToString all work on the result of GetClockOnOffDTO, and
 * hashing and text are built from its JSON encoding.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FDM.Client
{
    [Guid("F6EAE870-C562-4AB3-AFB0-D9611287FDF5")]
    [ProgId("FDM.Client.ClockOnOffEvent")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ClockOnOffEvent : COMInterface.IClockOnOffEvent
    {
        #region Properties
        /// <summary>
        /// The only state of the object. Each constructor assigns it before returning, so every
        /// accessor can read it without a null check.
        /// </summary>
        private FDM.DTO.ClockOnOffDTO dto = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Internal copy constructor. A non-null source has its dto passed through DTOHelper.Clone.
        /// A null source gives the same initial state as the parameterless constructor.
        /// </summary>
        internal ClockOnOffEvent(ClockOnOffEvent Event)
        {
            if (null != Event)
            {
                this.dto = FDM.DTO.DTOHelper.Clone(Event.dto);
            }
            else
            {
                this.dto = FDM.DTO.DTOHelper.Init(new FDM.DTO.ClockOnOffDTO());

                // Seeds the four VAT rates with the VatRate defaults. The parameterless
                // constructor repeats these four lines, so a change to the seeding must be made in
                // both places.
                this.dto.VatRateA = VatRate.DefaultVatRateA;
                this.dto.VatRateB = VatRate.DefaultVatRateB;
                this.dto.VatRateC = VatRate.DefaultVatRateC;
                this.dto.VatRateD = VatRate.DefaultVatRateD;
            }
        }

        /// <summary>
        /// Runs first for every public constructor with arguments, so the DTO is initialised and
        /// the VAT defaults are in place before their checks start. If a check throws, no object is
        /// returned.
        /// </summary>
        public ClockOnOffEvent()
        {
            this.dto = FDM.DTO.DTOHelper.Init(new FDM.DTO.ClockOnOffDTO());

            this.dto.VatRateA = VatRate.DefaultVatRateA;
            this.dto.VatRateB = VatRate.DefaultVatRateB;
            this.dto.VatRateC = VatRate.DefaultVatRateC;
            this.dto.VatRateD = VatRate.DefaultVatRateD;
        }

        /// <summary>
        /// Full form with a numeric OperatorId. All null checks run before any content check, so a
        /// null argument raises ArgumentNullException even when another argument is also invalid.
        /// TerminalName is only null-checked, so a blank name is accepted and stored as an empty
        /// string after Trim.
        /// </summary>
        public ClockOnOffEvent(string POSSerialNumber, string TerminalId, string TerminalName,
            long OperatorId, string OperatorName, int TransactionNumber, DateTime TransactionDateTime, ClockingTypes ClockingType)
            : this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }
            if (null == TerminalId) { throw new ArgumentNullException("TerminalId"); }
            if (null == TerminalName) { throw new ArgumentNullException("TerminalName"); }
            if (null == OperatorName) { throw new ArgumentNullException("OperatorName"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
            {
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            }

            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            }

            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
            {
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            }

            // Zero and negative numbers are rejected, so 0 throws and 1 is the lowest accepted
            // value.
            if (0 >= TransactionNumber)
            {
                throw new ArgumentException("Transactions numbers have to start at 1.", "TransactionNumber");
            }

            // Only the two exact extremes are refused. default(DateTime) equals MinValue, so an
            // unset date is caught here; any other value passes.
            if (DateTime.MinValue == TransactionDateTime || DateTime.MaxValue == TransactionDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TransactionDateTime");
            }

            // The enum is checked here and converted with ClockingType.Convert at the end. The DTO
            // therefore holds the converted form, and the ClockingType property converts it back.
            if (!FDM.Client.ClockingType.Validate(ClockingType)) { throw new ArgumentException("ClockingType"); }

            // Serial number, terminal id and terminal name are trimmed. OperatorName is stored
            // exactly as passed, while the OperatorName setter trims.
            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalId = TerminalId.Trim();
            this.dto.TerminalName = TerminalName.Trim();
            this.dto.OperatorId = OperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
            this.dto.ClockingType = FDM.Client.ClockingType.Convert(ClockingType);
        }

        /// <summary>
        /// Same checks as the numeric overload, except that OperatorId arrives as text and goes
        /// through the string overload of Operator.ValidateOperatorId.
        /// </summary>
        public ClockOnOffEvent(string POSSerialNumber, string TerminalId, string TerminalName, 
            string OperatorId, string OperatorName, int TransactionNumber, DateTime TransactionDateTime, ClockingTypes ClockingType)
            : this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }
            if (null == TerminalId) { throw new ArgumentNullException("TerminalId"); }
            if (null == TerminalName) { throw new ArgumentNullException("TerminalName"); }
            if (null == OperatorName) { throw new ArgumentNullException("OperatorName"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
            {
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            }

            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            }

            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
            {
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            }

            if (0 >= TransactionNumber)
            {
                throw new ArgumentException("Transactions numbers have to start at 1.", "TransactionNumber");
            }

            if (DateTime.MinValue == TransactionDateTime || DateTime.MaxValue == TransactionDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TransactionDateTime");
            }

            if (!FDM.Client.ClockingType.Validate(ClockingType)) { throw new ArgumentException("ClockingType"); }

            // Turns the text into the long that the DTO stores. The parse's return value is not
            // checked, so the value stored is whatever the parse wrote to rOperatorId.
            long rOperatorId;
            Operator.TryParseSocialSecurityNumber(OperatorId, out rOperatorId);

            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalId = TerminalId.Trim();
            this.dto.TerminalName = TerminalName.Trim();
            this.dto.OperatorId = rOperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
            this.dto.ClockingType = FDM.Client.ClockingType.Convert(ClockingType);
        }

        /// <summary>
        /// Short form without terminal details. TerminalId and TerminalName keep the values
        /// DTOHelper.Init gave them, and the remaining checks match the full form.
        /// </summary>
        public ClockOnOffEvent(string POSSerialNumber, long OperatorId, string OperatorName, int TransactionNumber, DateTime TransactionDateTime, ClockingTypes ClockingType)
            : this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }
            if (null == OperatorName) { throw new ArgumentNullException("OperatorName"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            }

            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
            {
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            }

            if (0 >= TransactionNumber)
            {
                throw new ArgumentException("Transactions numbers have to start at 1.", "TransactionNumber");
            }

            if (DateTime.MinValue == TransactionDateTime || DateTime.MaxValue == TransactionDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TransactionDateTime");
            }

            if (!FDM.Client.ClockingType.Validate(ClockingType)) { throw new ArgumentException("ClockingType"); }

            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.OperatorId = OperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
            this.dto.ClockingType = FDM.Client.ClockingType.Convert(ClockingType);
        }

        /// <summary>
        /// Short form with a text OperatorId. It takes the reduced argument list of the previous
        /// overload and the parse step of the second constructor.
        /// </summary>
        public ClockOnOffEvent(string POSSerialNumber, string OperatorId, string OperatorName, int TransactionNumber, DateTime TransactionDateTime, ClockingTypes ClockingType)
            : this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }
            if (null == OperatorName) { throw new ArgumentNullException("OperatorName"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");
            }

            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
            {
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            }

            if (0 >= TransactionNumber)
            {
                throw new ArgumentException("Transactions numbers have to start at 1.", "TransactionNumber");
            }

            if (DateTime.MinValue == TransactionDateTime || DateTime.MaxValue == TransactionDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TransactionDateTime");
            }

            if (!FDM.Client.ClockingType.Validate(ClockingType)) { throw new ArgumentException("ClockingType"); }

            long rOperatorId;
            Operator.TryParseSocialSecurityNumber(OperatorId, out rOperatorId);

            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.OperatorId = rOperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
            this.dto.ClockingType = FDM.Client.ClockingType.Convert(ClockingType);
        }
        #endregion

        #region Public Accessors
        /// <summary>
        /// The setter has no separate blank-string check. ValidateSerialNumber returns false for
        /// blank text, so a blank value still ends in an ArgumentException, with this message
        /// instead of the constructors' empty-string one.
        /// </summary>
        public string POSSerialNumber
        {
            get { return this.dto.POSSerialNumber; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                if (!PointOfService.ValidateSerialNumber(value))
                {
                    throw new ArgumentException("This is not a valid serial number for a Point of Service.", "value");
                }
                this.dto.POSSerialNumber = value.Trim();
            }
        }

        /// <summary>
        /// The TerminalId and TerminalName setters reject only null. A blank value is stored as an
        /// empty string, although the full constructor refuses a blank TerminalId.
        /// </summary>
        public string TerminalId
        {
            get { return this.dto.TerminalId; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                this.dto.TerminalId = value.Trim();
            }
        }

        public string TerminalName
        {
            get { return this.dto.TerminalName; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                this.dto.TerminalName = value.Trim();
            }
        }

        /// <summary>
        /// Numeric view for .NET callers. Operator.ValidateOperatorId runs before the DTO is
        /// touched, so a rejected value leaves the previous id in place.
        /// </summary>
        public long OperatorId
        {
            get { return this.dto.OperatorId; }
            set
            {
                if (!Operator.ValidateOperatorId(value))
                {
                    throw new ArgumentException("The operator must be identified with a valid social security number.", "value");
                }
                this.dto.OperatorId = value;
            }
        }

        /// <summary>
        /// Text view of the same dto.OperatorId for COM callers. Reading maps 0 to an empty string
        /// and formats any other value with Operator.FormatOperatorId. Writing parses the text and
        /// throws if the parse fails, so the stored id changes only on a successful parse.
        /// </summary>
        string COMInterface.IClockOnOffEvent.OperatorId
        {
            get { return (0 == this.dto.OperatorId ? string.Empty : Operator.FormatOperatorId(this.dto.OperatorId)); }
            set
            {
                long rOperatorId = 0;
                if (!Operator.TryParseSocialSecurityNumber(value, out rOperatorId))
                {
                    throw new ArgumentException("The operator must be identified with a valid social security number.", "value");
                }
                this.dto.OperatorId = rOperatorId;
            }
        }

        public string OperatorName
        {
            get { return this.dto.OperatorName; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                this.dto.OperatorName = value.Trim();
            }
        }

        /// <summary>
        /// The TransactionNumber and TransactionDateTime setters store any value. They skip the
        /// positive-number and date checks that the constructors apply.
        /// </summary>
        public int TransactionNumber
        {
            get { return this.dto.TransactionNumber; }
            set { this.dto.TransactionNumber = value; }
        }

        public DateTime TransactionDateTime
        {
            get { return this.dto.TransactionDateTime; }
            set { this.dto.TransactionDateTime = value; }
        }

        /// <summary>
        /// Each VAT setter accepts 0.00 through 99.99 inclusive. For example, 21 is stored, while
        /// -0.01 and 100 throw ArgumentOutOfRangeException and keep the old rate. The float is
        /// widened to double for the comparison, and 99.99f is slightly below the double 99.99, so
        /// it is accepted.
        /// </summary>
        public float VatRateA
        {
            get { return this.dto.VatRateA; }
            set
            {
                if (0.0 > value || 99.99 < value) { throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99."); }
                this.dto.VatRateA = value;
            }
        }

        public float VatRateB
        {
            get { return this.dto.VatRateB; }
            set
            {
                if (0.0 > value || 99.99 < value) { throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99."); }
                this.dto.VatRateB = value;
            }
        }

        public float VatRateC
        {
            get { return this.dto.VatRateC; }
            set
            {
                if (0.0 > value || 99.99 < value) { throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99."); }
                this.dto.VatRateC = value;
            }
        }

        public float VatRateD
        {
            get { return this.dto.VatRateD; }
            set
            {
                if (0.0 > value || 99.99 < value) { throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99."); }
                this.dto.VatRateD = value;
            }
        }

        /// <summary>
        /// The range check runs before the switch. An out-of-range rate therefore throws for Rate
        /// even when VAT is also undefined. An undefined VAT with a valid rate throws for VAT and
        /// changes nothing.
        /// </summary>
        public void SetVatRate(VatRates VAT, float Rate)
        {
            if (0.0 > Rate || 99.99 < Rate) { throw new ArgumentOutOfRangeException("Rate", "The VAT rate must be in the range 0.00 to 99.99."); }

            switch (VAT)
            {
                case VatRates.VatRateA:
                    this.dto.VatRateA = Rate;
                    break;
                case VatRates.VatRateB:
                    this.dto.VatRateB = Rate;
                    break;
                case VatRates.VatRateC:
                    this.dto.VatRateC = Rate;
                    break;
                case VatRates.VatRateD:
                    this.dto.VatRateD = Rate;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("VAT");
            }
        }

        /// <summary>
        /// All four rates are checked before any is written, so one bad value throws and leaves
        /// every stored rate unchanged. Writing inside each check would instead leave the earlier
        /// rates updated and the later ones not.
        /// </summary>
        public void SetVatRate(float VatRateA, float VatRateB, float VatRateC, float VatRateD)
        {
            if (0.0 > VatRateA || 99.99 < VatRateA) { throw new ArgumentOutOfRangeException("VatRateA", "The VAT rate must be in the range 0.00 to 99.99."); }
            if (0.0 > VatRateB || 99.99 < VatRateB) { throw new ArgumentOutOfRangeException("VatRateB", "The VAT rate must be in the range 0.00 to 99.99."); }
            if (0.0 > VatRateC || 99.99 < VatRateC) { throw new ArgumentOutOfRangeException("VatRateC", "The VAT rate must be in the range 0.00 to 99.99."); }
            if (0.0 > VatRateD || 99.99 < VatRateD) { throw new ArgumentOutOfRangeException("VatRateD", "The VAT rate must be in the range 0.00 to 99.99."); }

            this.dto.VatRateA = VatRateA;
            this.dto.VatRateB = VatRateB;
            this.dto.VatRateC = VatRateC;
            this.dto.VatRateD = VatRateD;
        }

        /// <summary>
        /// COM entry point under its own name. It forwards to the four-rate SetVatRate so both
        /// paths share the same range checks.
        /// </summary>
        void COMInterface.IClockOnOffEvent.SetVatRates(float VatRateA, float VatRateB, float VatRateC, float VatRateD)
        {
            this.SetVatRate(VatRateA, VatRateB, VatRateC, VatRateD);
        }

        /// <summary>
        /// Returns the rate for one slot. An undefined VatRates value throws instead of returning a
        /// default.
        /// </summary>
        public float GetVatRate(VatRates VAT)
        {
            switch (VAT)
            {
                case VatRates.VatRateA:
                    return this.dto.VatRateA;
                case VatRates.VatRateB:
                    return this.dto.VatRateB;
                case VatRates.VatRateC:
                    return this.dto.VatRateC;
                case VatRates.VatRateD:
                    return this.dto.VatRateD;
                default:
                    throw new ArgumentOutOfRangeException("VAT");
            }
        }

        /// <summary>
        /// The DTO keeps the converted form, so reading and writing both go through
        /// ClockingType.Convert. Unlike the constructors, the setter does not call
        /// ClockingType.Validate first.
        /// </summary>
        public ClockingTypes ClockingType
        {
            get { return FDM.Client.ClockingType.Convert(this.dto.ClockingType); }
            set { this.dto.ClockingType = FDM.Client.ClockingType.Convert(value); }
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Hands out the dto after passing it through DTOHelper.Clone instead of returning the
        /// field. Equals, GetHashCode and ToString all read the DTO through this method.
        /// </summary>
        internal FDM.DTO.ClockOnOffDTO GetClockOnOffDTO()
        {
            return FDM.DTO.DTOHelper.Clone(this.dto);
        }

        /// <summary>
        /// Two events are equal when DTOHelper.Equals accepts their DTOs. Null or any object that
        /// is not a ClockOnOffEvent gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClockOnOffEvent rEvent = obj as ClockOnOffEvent;
            if (null == rEvent) { return false; }

            return FDM.DTO.DTOHelper.Equals(this.GetClockOnOffDTO(), rEvent.GetClockOnOffDTO());
        }

        /// <summary>
        /// Hashes the JSON text of the DTO, so the hash follows every field the encoder writes and
        /// changes whenever one of them is set.
        /// </summary>
        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this.GetClockOnOffDTO()).GetHashCode();
        }

        /// <summary>
        /// Compact JSON encoding of the DTO. ToString(true) lays out this same string.
        /// </summary>
        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.GetClockOnOffDTO());
        }

        /// <summary>
        /// With false the result is exactly ToString(). With true the compact JSON is passed
        /// through FDM.JSON.Formatter.Format for layout.
        /// </summary>
        public string ToString(bool Formatted)
        {
            if (!Formatted)
            {
                return this.ToString();
            }

            return FDM.JSON.Formatter.Format(this.ToString());
        }
        #endregion
    }
}
