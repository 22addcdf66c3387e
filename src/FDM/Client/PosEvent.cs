/*
 * Holds one point-of-sale event as a HashAndSignDTO plus separate ProductLines and PaymentLines
 * collections, for .NET and COM callers. Constructors and setters check input before writing it
 * into the DTO: the serial number through PointOfService, the operator identifier through
 * Operator, and VAT rates against a fixed range. The four VAT rates start from VatRate defaults.
 * The line collections stay outside the DTO until GetHashAndSignDTO copies their list DTOs into it
 * and returns a clone. Equals, GetHashCode and ToString all go through that method, so they
 * reflect the lines at the moment of the call.
 */
using System;
using System.Runtime.InteropServices;

namespace FDM.Client
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("8224ECB9-B4F2-4584-A9BD-5C8BBA456ED3")]
    [ProgId("FDM.Client.PosEvent")]
    public sealed class PosEvent : COMInterface.IPosEvent
    {
        /// <summary>
        /// Holds every scalar field of the event; the product and payment lists inside it are
        /// refreshed only by GetHashAndSignDTO.
        /// </summary>
        private FDM.DTO.HashAndSignDTO dto;
        /// <summary>
        /// Product and payment lines are kept in their own collection objects and merged into dto
        /// on demand.
        /// </summary>
        private ProductLines products;
        private PaymentLines payments;

        /// <summary>
        /// Copy constructor for use inside the assembly. The DTO goes through DTOHelper.Clone, and
        /// the line collections are rebuilt with their copy constructors.
        /// </summary>
        internal PosEvent(PosEvent Event)
        {
            if (null != Event)
            {
                this.dto = DTO.DTOHelper.Clone(Event.dto);
                this.products = new ProductLines(Event.products);
                this.payments = new PaymentLines(Event.payments);
            }
            else
            {
                this.dto = DTO.DTOHelper.Init(new DTO.HashAndSignDTO());
                // A null source gets the same defaults as the parameterless constructor, set here
                // because this constructor does not chain to it.
                this.dto.VatRateA = VatRate.DefaultVatRateA;
                this.dto.VatRateB = VatRate.DefaultVatRateB;
                this.dto.VatRateC = VatRate.DefaultVatRateC;
                this.dto.VatRateD = VatRate.DefaultVatRateD;
                this.products = new ProductLines();
                this.payments = new PaymentLines();
            }
        }

        /// <summary>
        /// Starts from an initialised DTO with the four default VAT rates and empty product and
        /// payment collections; each other public constructor runs this first.
        /// </summary>
        public PosEvent()
        {
            this.dto = DTO.DTOHelper.Init(new DTO.HashAndSignDTO());
            this.dto.VatRateA = VatRate.DefaultVatRateA;
            this.dto.VatRateB = VatRate.DefaultVatRateB;
            this.dto.VatRateC = VatRate.DefaultVatRateC;
            this.dto.VatRateD = VatRate.DefaultVatRateD;
            this.products = new ProductLines();
            this.payments = new PaymentLines();
        }

        /// <summary>
        /// Example of usage:
        /// PosEvent posEvent = new PosEvent("FDM´999999999", "POS-1", "First register", 8112312399, "Chef", 1, DateTime.Now);
        /// </summary>
        /// <param name="POSSerialNumber"></param>
        /// <param name="TerminalId"></param>
        /// <param name="TerminalName"></param>
        /// <param name="OperatorId"></param>
        /// <param name="OperatorName"></param>
        /// <param name="TransactionNumber"></param>
        /// <param name="TransactionDateTime"></param>
        public PosEvent(
            string POSSerialNumber,
            string TerminalId,
            string TerminalName,
            long OperatorId,
            string OperatorName,
            int TransactionNumber,
            DateTime TransactionDateTime)
            : this()
        {
            // All four text arguments are checked for null before any content check, so a null
            // surfaces as ArgumentNullException whatever else is wrong with the other arguments.
            if (null == POSSerialNumber)
            {
                throw new ArgumentNullException("POSSerialNumber");
            }
            if (null == TerminalId)
            {
                throw new ArgumentNullException("TerminalId");
            }
            if (null == TerminalName)
            {
                throw new ArgumentNullException("TerminalName");
            }
            if (null == OperatorName)
            {
                throw new ArgumentNullException("OperatorName");
            }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }
            // After the blank check, the serial number must also pass
            // PointOfService.ValidateSerialNumber.
            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
            {
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            }

            // OperatorId must pass the modulo-97 check in Operator.ValidateOperatorId(long).
            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException(
                    "The operator must be identified with a valid social security number.", "OperatorId");
            }

            if (StringHelper.IsNullOrWhiteSpace(OperatorName))
            {
                throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");
            }

            // Transaction numbers must be 1 or greater, so 0 and negative numbers are rejected.
            if (0 >= TransactionNumber)
            {
                throw new ArgumentException("Transactions numbers have to start at 1.", "TransactionNumber");
            }

            // Refuses DateTime.MinValue and DateTime.MaxValue. Because default(DateTime) equals
            // MinValue, an unset date is rejected too.
            if (DateTime.MinValue == TransactionDateTime || DateTime.MaxValue == TransactionDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TransactionDateTime");
            }

            // Serial number, terminal id and terminal name are trimmed. The operator name is
            // stored as given, although the OperatorName setter trims.
            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalId = TerminalId.Trim();
            this.dto.TerminalName = TerminalName.Trim();
            this.dto.OperatorId = OperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
        }

        /// <summary>
        /// Example of usage:
        /// PosEvent posEvent = new PosEvent("FDM´999999999", "POS-1", "First register", "81.12.31", "Chef", 1, DateTime.Now);
        /// or
        /// PosEvent posEvent = new PosEvent("FDM´999999999", "POS-1", "First register", "8112312399", "Chef", 1, DateTime.Now);
        /// </summary>
        /// <param name="POSSerialNumber"></param>
        /// <param name="TerminalId"></param>
        /// <param name="TerminalName"></param>
        /// <param name="OperatorId"></param>
        /// <param name="OperatorName"></param>
        /// <param name="TransactionNumber"></param>
        /// <param name="TransactionDateTime"></param>
        public PosEvent(
            string POSSerialNumber,
            string TerminalId,
            string TerminalName,
            string OperatorId,
            string OperatorName,
            int TransactionNumber,
            DateTime TransactionDateTime)
            : this()
        {
            // Runs the same checks as the long overload, but OperatorId arrives as text in any
            // layout TryParseSocialSecurityNumber accepts, such as '12.34.56-789.58' or
            // '12345678958'.
            long socialSecurityNumber;

            if (null == POSSerialNumber)
            {
                throw new ArgumentNullException("POSSerialNumber");
            }
            if (null == TerminalId)
            {
                throw new ArgumentNullException("TerminalId");
            }
            if (null == TerminalName)
            {
                throw new ArgumentNullException("TerminalName");
            }
            if (null == OperatorName)
            {
                throw new ArgumentNullException("OperatorName");
            }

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

            // Validates the text form; the parsed number is obtained separately below.
            if (!Operator.ValidateOperatorId(OperatorId))
            {
                throw new ArgumentException(
                    "The operator must be identified with a valid social security number.", "OperatorId");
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

            // The text already passed validation, so this second parse succeeds and fills
            // socialSecurityNumber, and its return value is not needed.
            Operator.TryParseSocialSecurityNumber(OperatorId, out socialSecurityNumber);
            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalId = TerminalId.Trim();
            this.dto.TerminalName = TerminalName.Trim();
            this.dto.OperatorId = socialSecurityNumber;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
        }

        /// <summary>
        /// Example of usage:
        /// PosEvent posEvent = new PosEvent("FDM´999999999", 8112312399, "Chef", 1, DateTime.Now);
        /// </summary>
        /// <param name="POSSerialNumber"></param>
        /// <param name="OperatorId"></param>
        /// <param name="OperatorName"></param>
        /// <param name="TransactionNumber"></param>
        /// <param name="TransactionDateTime"></param>
        public PosEvent(
            string POSSerialNumber,
            long OperatorId,
            string OperatorName,
            int TransactionNumber,
            DateTime TransactionDateTime)
            : this()
        {
            // This overload has no terminal data, so TerminalId and TerminalName keep whatever
            // DTOHelper.Init gave them.
            if (null == POSSerialNumber)
            {
                throw new ArgumentNullException("POSSerialNumber");
            }
            if (null == OperatorName)
            {
                throw new ArgumentNullException("OperatorName");
            }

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
                throw new ArgumentException(
                    "The operator must be identified with a valid social security number.", "OperatorId");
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

            // Follows the storage rules of the terminal overloads: the serial number is trimmed
            // and the operator name is kept as given.
            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.OperatorId = OperatorId;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
        }

        /// <summary>
        /// Example of usage:
        /// PosEvent posEvent = new PosEvent("FDM´999999999", "81.12.31" "Chef", 1, DateTime.Now);
        /// or
        /// PosEvent posEvent = new PosEvent("FDM´999999999", "8112312399", "Chef", 1, DateTime.Now);
        /// </summary>
        /// <param name="POSSerialNumber"></param>
        /// <param name="OperatorId"></param>
        /// <param name="OperatorName"></param>
        /// <param name="TransactionNumber"></param>
        /// <param name="TransactionDateTime"></param>
        public PosEvent(
            string POSSerialNumber,
            string OperatorId,
            string OperatorName,
            int TransactionNumber,
            DateTime TransactionDateTime)
            : this()
        {
            // Text-operator form of the overload without terminal data. It validates the text and
            // then parses it again to get the number stored in the DTO.
            long socialSecurityNumber;

            if (null == POSSerialNumber)
            {
                throw new ArgumentNullException("POSSerialNumber");
            }
            if (null == OperatorName)
            {
                throw new ArgumentNullException("OperatorName");
            }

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
                throw new ArgumentException(
                    "The operator must be identified with a valid social security number.", "OperatorId");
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

            // Validation above guarantees this parse fills socialSecurityNumber.
            Operator.TryParseSocialSecurityNumber(OperatorId, out socialSecurityNumber);
            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.OperatorId = socialSecurityNumber;
            this.dto.OperatorName = OperatorName;
            this.dto.TransactionNumber = TransactionNumber;
            this.dto.TransactionDateTime = TransactionDateTime;
        }



        public string POSSerialNumber
        {
            get { return this.dto.POSSerialNumber; }
            // Checks for null, then runs PointOfService.ValidateSerialNumber on the untrimmed text
            // and stores the trimmed value. Unlike the constructors, this setter has no separate
            // blank check.
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                if (!PointOfService.ValidateSerialNumber(value))
                {
                    throw new ArgumentException("This is not a valid serial number for a Point of Service.", "value");
                }

                this.dto.POSSerialNumber = value.Trim();
            }
        }

        
        public string TerminalId
        {
            get { return this.dto.TerminalId; }
            // Only null is refused. An empty or whitespace id is accepted and stored as an empty
            // string after trimming, although the constructors reject it.
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                this.dto.TerminalId = value.Trim();
            }
        }

        
        public string TerminalName
        {
            get { return this.dto.TerminalName; }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                this.dto.TerminalName = value.Trim();
            }
        }

        
        public long OperatorId
        {
            get { return this.dto.OperatorId; }
            // Stores only values that pass Operator.ValidateOperatorId(long); on failure the
            // stored id is left unchanged.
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
        /// COM callers see the operator id as text. An id of 0 reads as an empty string, and any
        /// other id is laid out as yy.mm.dd-nnn.cc, so 12345678958 reads as 12.34.56-789.58.
        /// </summary>
        string COMInterface.IPosEvent.OperatorId
        {
            get
            {
                if (0 == this.dto.OperatorId)
                {
                    return string.Empty;
                }
                return Operator.FormatOperatorId(this.dto.OperatorId);
            }
            // Accepts any layout TryParseSocialSecurityNumber understands and stores the parsed
            // number. Null or invalid text throws ArgumentException rather than
            // ArgumentNullException.
            set
            {
                long socialSecurityNumber = 0;
                if (!Operator.TryParseSocialSecurityNumber(value, out socialSecurityNumber))
                {
                    throw new ArgumentException("The operator must be identified with a valid social security number.", "value");
                }
                this.dto.OperatorId = socialSecurityNumber;
            }
        }

        
        public string OperatorName
        {
            get { return this.dto.OperatorName; }
            // Trims the name, whereas the constructors store it untrimmed.
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                
                this.dto.OperatorName = value.Trim();
            }
        }

        
        public int TransactionNumber
        {
            get { return this.dto.TransactionNumber; }
            // Stores any value; the rule that numbers start at 1 is enforced only by the
            // constructors.
            set { this.dto.TransactionNumber = value; }
        }

        
        public DateTime TransactionDateTime
        {
            get { return this.dto.TransactionDateTime; }
            // No check is made here, so MinValue or MaxValue can be set after construction.
            set { this.dto.TransactionDateTime = value; }
        }

        /// <summary>
        /// Reference, invoice number and the flag properties below pass straight through to the DTO
        /// without checks.
        /// </summary>
        public string Reference
        {
            get { return this.dto.Reference; }
            set { this.dto.Reference = value; }
        }

        public string InvoiceNumber
        {
            get { return this.dto.InvoiceNumber; }
            set { this.dto.InvoiceNumber = value; }
        }

        public bool IsSimplifiedReceipt
        {
            get { return this.dto.IsSimplifiedReceipt; }
            set { this.dto.IsSimplifiedReceipt = value; }
        }

        
        public bool IsTrainingMode
        {
            get { return this.dto.IsTrainingMode; }
            set { this.dto.IsTrainingMode = value; }
        }

        
        public bool IsFinalized
        {
            get { return this.dto.IsFinalized; }
            set { this.dto.IsFinalized = value; }
        }

        
        public bool IsRefund
        {
            get { return this.dto.IsRefund; }
            set { this.dto.IsRefund = value; }
        }

        public bool DrawerOpen
        {
            get { return this.dto.DrawerOpen; }
            set { this.dto.DrawerOpen = value; }
        }


        /// <summary>
        /// Drawer id and name refuse null, but unlike most text setters here they are stored
        /// untrimmed.
        /// </summary>
        public string DrawerId
        {
            get { return this.dto.DrawerId; }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                this.dto.DrawerId = value;
            }
        }


        public string DrawerName
        {
            get { return this.dto.DrawerName; }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                this.dto.DrawerName = value;
            }
        }
        

        /// <summary>
        /// Each rate setter accepts floats from 0.00 through 99.99 inclusive. For example, 21.0
        /// passes, while 100 or -0.5 throws ArgumentOutOfRangeException and leaves the rate
        /// unchanged.
        /// </summary>
        public float VatRateA
        {
            get { return this.dto.VatRateA; }
            set
            {
                if (0.0f > value || 99.99f < value)
                {
                    throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99.");
                }
                this.dto.VatRateA = value;
            }
        }

        
        public float VatRateB
        {
            get { return this.dto.VatRateB; }
            set
            {
                if (0.0f > value || 99.99f < value)
                {
                    throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99.");
                }
                this.dto.VatRateB = value;
            }
        }

        
        public float VatRateC
        {
            get { return this.dto.VatRateC; }
            set
            {
                if (0.0f > value || 99.99f < value)
                {
                    throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99.");
                }
                this.dto.VatRateC = value;
            }
        }

        
        public float VatRateD
        {
            get { return this.dto.VatRateD; }
            set
            {
                if (0.0f > value || 99.99f < value)
                {
                    throw new ArgumentOutOfRangeException("value", "The VAT rate must be in the range 0.00 to 99.99.");
                }
                this.dto.VatRateD = value;
            }
        }


        /// <summary>
        /// Sets the single rate chosen by VAT. The range is tested before the enum, so an
        /// out-of-range Rate is reported even when VAT is also invalid.
        /// </summary>
        public void SetVatRate(VatRates VAT, float Rate)
        {
            if (0.0f > Rate || 99.99f < Rate)
            {
                throw new ArgumentOutOfRangeException("Rate", "The VAT rate must be in the range 0.00 to 99.99.");
            }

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
        /// All four rates are checked before any is assigned, so one bad rate throws and leaves
        /// every stored rate as it was.
        /// </summary>
        public void SetVatRate(float VatRateA, float VatRateB, float VatRateC, float VatRateD)
        {
            if (0.0f > VatRateA || 99.99f < VatRateA)
            {
                throw new ArgumentOutOfRangeException("VatRateA", "The VAT rate must be in the range 0.00 to 99.99.");
            }
            if (0.0f > VatRateB || 99.99f < VatRateB)
            {
                throw new ArgumentOutOfRangeException("VatRateB", "The VAT rate must be in the range 0.00 to 99.99.");
            }
            if (0.0f > VatRateC || 99.99f < VatRateC)
            {
                throw new ArgumentOutOfRangeException("VatRateC", "The VAT rate must be in the range 0.00 to 99.99.");
            }
            if (0.0f > VatRateD || 99.99f < VatRateD)
            {
                throw new ArgumentOutOfRangeException("VatRateD", "The VAT rate must be in the range 0.00 to 99.99.");
            }

            this.dto.VatRateA = VatRateA;
            this.dto.VatRateB = VatRateB;
            this.dto.VatRateC = VatRateC;
            this.dto.VatRateD = VatRateD;
        }


        /// <summary>
        /// COM callers reach the four-rate overload through this explicit member.
        /// </summary>
        void COMInterface.IPosEvent.SetVatRates(float VatRateA, float VatRateB, float VatRateC, float VatRateD)
        {
            this.SetVatRate(VatRateA, VatRateB, VatRateC, VatRateD);
        }


        /// <summary>
        /// Reads one rate by enum; any value other than the four named ones throws.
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
        /// Returns the live collection, so changes made through it reach the DTO the next time
        /// GetHashAndSignDTO runs.
        /// </summary>
        public ProductLines Products { get { return this.products; } }


        public PaymentLines Payments { get { return this.payments; } }


        /// <summary>
        /// Copies the current product and payment line lists into the held DTO before cloning it.
        /// The stored DTO is updated as a side effect, and the clone reflects the lines as of this
        /// call.
        /// </summary>
        internal DTO.HashAndSignDTO GetHashAndSignDTO()
        {
            this.dto.ProductLines = products.GetProductLineListDTO();
            this.dto.PaymentLines = payments.GetPaymentLineListDTO();
            return DTO.DTOHelper.Clone(this.dto);
        }


        public override bool Equals(object obj)
        {
            PosEvent that = obj as PosEvent;
            if (null == that)
            {
                return false;
            }
            // Compares whole DTOs, lines included, through DTOHelper.Equals, after
            // GetHashAndSignDTO has refreshed each side's lists.
            return DTO.DTOHelper.Equals(this.GetHashAndSignDTO(), that.GetHashAndSignDTO());
        }


        public override int GetHashCode()
        {
            // Hashes the same JSON that ToString returns.
            return JSON.Encoder.Encode(this.GetHashAndSignDTO()).GetHashCode();
        }


        public override string ToString()
        {
            return JSON.Encoder.Encode(this.GetHashAndSignDTO());
        }


        public string ToString(bool Formatted)
        {
            if (!Formatted)
            {
                return this.ToString();
            }
            else
            {
                // Passes the compact JSON through JSON.Formatter for readable output.
                return JSON.Formatter.Format(this.ToString());
            }
        }
    }
}
