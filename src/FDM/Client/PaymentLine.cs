/*
 * Represents one payment entry of a transaction for .NET and COM callers, with all its state held
 * in a PaymentLineDTO. The public constructors funnel into one private constructor, which checks
 * identifiers, quantity, payment type and the foreign-currency fields together before filling the
 * DTO. The constructors without a type argument always produce a ForeignCurrency line. Setters for
 * id, name, type and quantity repeat their single-field checks, while the amount, currency and
 * reference setters store values as given. Equality, hashing and ToString all work on the
 * DTOHelper.Clone result from GetPaymentLineDTO.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace FDM.Client
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("1B6551AC-CF2C-4FE8-9AB1-2916F2E87B96")]
    [ProgId("FDM.Client.PaymentLine")]
    public sealed class PaymentLine : COMInterface.IPaymentLine
    {
        private DTO.PaymentLineDTO dto;

        /// <summary>
        /// Copy constructor for use inside the assembly. It takes the DTO through the source's
        /// GetPaymentLineDTO rather than sharing the source's field. A null source gives the same
        /// initial DTO as the parameterless constructor.
        /// </summary>
        internal PaymentLine(PaymentLine item)
        {
            if (null != item)
            {
                this.dto = item.GetPaymentLineDTO();
            }
            else
            {
                this.dto = DTO.DTOHelper.Init(new DTO.PaymentLineDTO());
            }
        }
        /// <summary>
        /// Starts from a DTO prepared by DTOHelper.Init; the private constructor runs this first
        /// and then overwrites the fields.
        /// </summary>
        public PaymentLine()
        {
            this.dto = DTO.DTOHelper.Init(new DTO.PaymentLineDTO());
        }

        /// <summary>
        /// No foreign amount or ISO code is passed here, so calling this with
        /// PaymentTypes.ForeignCurrency fails the ISO check in the private constructor.
        /// </summary>
        public PaymentLine(
            string PaymentId,
            string PaymentName,
            PaymentTypes Type,
            int Quantity,
            decimal Amount)
            :
            this(
                PaymentId,
                PaymentName,
                Type,
                Quantity,
                Amount,
                0,
                string.Empty,
                string.Empty)
        {
        }

        public PaymentLine(
            string PaymentId,
            string PaymentName,
            PaymentTypes Type,
            int Quantity,
            decimal Amount,
            string Reference)
            :
            this(
                PaymentId,
                PaymentName,
                Type,
                Quantity,
                Amount,
                0,
                string.Empty,
                Reference)
        {
        }


        /// <summary>
        /// Forces PaymentTypes.ForeignCurrency. ForeignCurrencyISO must therefore be non-blank, and
        /// Amount and ForeignCurrencyAmount must be both zero or both non-zero.
        /// </summary>
        public PaymentLine(
            string PaymentId,
            string PaymentName,
            int Quantity,
            decimal Amount,
            decimal ForeignCurrencyAmount,
            string ForeignCurrencyISO
            )
            :
            this(
                PaymentId,
                PaymentName,
                PaymentTypes.ForeignCurrency,
                Quantity,
                Amount,
                ForeignCurrencyAmount,
                ForeignCurrencyISO,
                string.Empty)
        {
        }

        public PaymentLine(
            string PaymentId,
            string PaymentName,
            int Quantity,
            decimal Amount,
            decimal ForeignCurrencyAmount,
            string ForeignCurrencyISO,
            string Reference)
            :
            this(
                PaymentId,
                PaymentName,
                PaymentTypes.ForeignCurrency,
                Quantity,
                Amount,
                ForeignCurrencyAmount,
                ForeignCurrencyISO,
                Reference)
        {
        }


        /// <summary>
        /// Shared validation for all public constructors; any failing check throws before a DTO
        /// field is set. A null is reported with ArgumentNullException before the blank-text check
        /// can raise ArgumentException.
        /// </summary>
        private PaymentLine(
            string PaymentId,
            string PaymentName,
            PaymentTypes Type,
            int Quantity,
            decimal Amount,
            decimal ForeignCurrencyAmount,
            string ForeignCurrencyISO,
            string Reference)
            :
            this()
        {
            if (null == PaymentId)
            {
                throw new ArgumentNullException("PaymentId");
            }
            if (null == PaymentName)
            {
                throw new ArgumentNullException("PaymentName");
            }
            if (StringHelper.IsNullOrWhiteSpace(PaymentId))
            {
                throw new ArgumentException("PaymentId cannot be an empty string.", "PaymentId");
            }
            if (StringHelper.IsNullOrWhiteSpace(PaymentName))
            {
                throw new ArgumentException("PaymentName cannot be an empty string.", "PaymentName");
            }
            // Only zero is rejected; negative quantities pass.
            if (0 == Quantity)
            {
                throw new ArgumentException("Quantity cannot be zero.", "Quantity");
            }

            // The enum goes to its string form and back again. A value that does not convert back
            // to a known type comes out as Unknown and is rejected below. The DTO stores the
            // string form.
            string type = FDM.Client.PaymentType.Convert(Type);

            switch (FDM.Client.PaymentType.Convert(type))
            {
                case PaymentTypes.Unknown:
                    throw new ArgumentOutOfRangeException("Type");

                case PaymentTypes.ForeignCurrency:
                    // The two amounts must be zero together or non-zero together. Amount 10 with
                    // ForeignCurrencyAmount 0 throws, while 0 with 0 passes as long as an ISO code
                    // is given.
                    if (0 != Amount && 0 == ForeignCurrencyAmount)
                    {
                        throw new ArgumentException("ForeignCurrencyAmount cannot be zero when Amount has a value.", "ForeignCurrencyAmount");
                    }
                    if (0 == Amount && 0 != ForeignCurrencyAmount)
                    {
                        throw new ArgumentException("Amount cannot be zero when ForeignCurrencyAmount has a value.", "Amount");
                    }
                    if (StringHelper.IsNullOrWhiteSpace(ForeignCurrencyISO))
                    {
                        throw new ArgumentException("The ISO code needs to be specified when using foreign currencies.", "ForeignCurrencyISO");
                    }
                    break;

                default:
                    // Every other type must keep the foreign-currency fields neutral: an amount of
                    // 0 and a null, empty or whitespace ISO code.
                    if (0 != ForeignCurrencyAmount)
                    {
                        throw new ArgumentException("ForeignCurrencyAmount can only be specified when using foreign currencies.", "ForeignCurrencyAmount");
                    }
                    if (!StringHelper.IsNullOrWhiteSpace(ForeignCurrencyISO))
                    {
                        throw new ArgumentException("The ISO code can only be specified when using foreign currencies.", "ForeignCurrencyISO");
                    }
                    break;
            }

            // Id and name are stored trimmed, while the ISO code is stored exactly as passed.
            this.dto.PaymentId = PaymentId.Trim();
            this.dto.PaymentName = PaymentName.Trim();
            this.dto.PaymentType = type;
            this.dto.Quantity = Quantity;
            this.dto.PayAmount = Amount;
            this.dto.ForeignCurrencyAmount = ForeignCurrencyAmount;
            this.dto.ForeignCurrencyISO = ForeignCurrencyISO;
            // A null or whitespace reference is normalised to an empty string.
            if (StringHelper.IsNullOrWhiteSpace(Reference))
            {
                this.dto.Reference = string.Empty;
            }
            else
            {
                this.dto.Reference = Reference;
            }
        }

        
        public string PaymentId
        {
            get { return this.dto.PaymentId; }
            // Applies the constructor's null and blank checks, naming value as the argument, and
            // stores the trimmed text.
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                if (StringHelper.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException("PaymentId can not be an empty string.", "value");
                }

                this.dto.PaymentId = value.Trim();
            }
        }


        public string PaymentName
        {
            get { return this.dto.PaymentName; }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                if (StringHelper.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException("PaymentName can not be an empty string.", "value");
                }

                this.dto.PaymentName = value.Trim();
            }
        }


        public PaymentTypes PaymentType
        {
            get { return FDM.Client.PaymentType.Convert(this.dto.PaymentType); }
            // Uses the constructor's string round-trip, so an enum value that maps back to Unknown
            // is refused and the DTO keeps its previous type.
            set
            {
                string type = FDM.Client.PaymentType.Convert(value);
                if (PaymentTypes.Unknown == FDM.Client.PaymentType.Convert(type))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                this.dto.PaymentType = type;
            }
        }


        public int Quantity
        {
            get { return this.dto.Quantity; }
            set
            {
                // Zero is rejected, as in the constructor; any other value, including negatives,
                // is stored.
                if (0 == value)
                {
                    throw new ArgumentException("Quantity cannot be zero.", "value");
                }

                this.dto.Quantity = value;
            }
        }


        /// <summary>
        /// Stored without checks; the pairing rules with ForeignCurrencyAmount and the payment type
        /// are enforced only in the constructors.
        /// </summary>
        public decimal PayAmount
        {
            get { return this.dto.PayAmount; }
            set { this.dto.PayAmount = value; }
        }


        public decimal ForeignCurrencyAmount
        {
            get { return this.dto.ForeignCurrencyAmount; }
            set { this.dto.ForeignCurrencyAmount = value; }
        }


        public string ForeignCurrencyISO
        {
            get { return this.dto.ForeignCurrencyISO; }
            set { this.dto.ForeignCurrencyISO = value; }
        }


        public string Reference
        {
            get { return this.dto.Reference; }
            set { this.dto.Reference = value; }
        }


        /// <summary>
        /// Returns a DTOHelper.Clone of the DTO; Equals, GetHashCode and ToString all read the line
        /// through this method.
        /// </summary>
        internal DTO.PaymentLineDTO GetPaymentLineDTO()
        {
            return DTO.DTOHelper.Clone(this.dto);
        }


        public override bool Equals(object obj)
        {
            PaymentLine that = obj as PaymentLine;

            if (null == that)
            {
                return false;
            }

            // Two lines are equal when DTOHelper.Equals accepts their DTOs, so reference identity
            // does not matter.
            return DTO.DTOHelper.Equals(this.GetPaymentLineDTO(), that.GetPaymentLineDTO());
        }


        public override int GetHashCode()
        {
            // Hashes the JSON text of the DTO, which is the same string ToString returns.
            return JSON.Encoder.Encode(this.GetPaymentLineDTO()).GetHashCode();
        }


        public override string ToString()
        {
            return JSON.Encoder.Encode(this.GetPaymentLineDTO());
        }


        public string ToString(bool Formatted)
        {
            if (!Formatted)
            {
                return this.ToString();
            }
            else
            {
                return JSON.Formatter.Format(this.ToString());
            }
        }

    }
}
