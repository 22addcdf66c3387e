using FDM.Client.COMInterface;
using FDM.DTO;
using FDM.JSON;
using System;
using System.Runtime.InteropServices;

namespace FDM.Client
{

    /// <summary>
    /// An object that allows various discounts to be applied on a product being sold. 
    /// </summary>
    [ProgId("FDM.Client.DiscountLine")]
    [ComVisible(true)]
    [Guid("A09A9718-270A-4E2E-9B8A-5197510BA0DE")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DiscountLine : IDiscountLine
    {
        #region Members

        /// <summary>
        /// Data Transfer Object.
        /// </summary>
        private DiscountLineDTO dto;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Constructor that accepts a <see cref="DiscountLine"/> parameter.
        /// </summary>
        /// <param name="item">A <see cref="DiscountLine"/> object.</param>
        internal DiscountLine(DiscountLine item)
        {
            // A null source gives a line with the default DTO values, the same as the
            // parameterless constructor.
            if (item != null)
            {
                // GetDiscountLineDTO returns a clone, so the new line never shares its DTO with
                // the source and later edits to one leave the other unchanged.
                this.dto = item.GetDiscountLineDTO();
            }
            else
            {
                this.dto = DTOHelper.Init(new DiscountLineDTO());
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DiscountLine()
        {
            // Every constructor reaches this line first, through the chained this(), so the DTO is
            // never null and fields not set later keep the defaults from DTOHelper.Init.
            this.dto = DTOHelper.Init(new DiscountLineDTO());
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountLine" /> class.
        /// </summary>
        /// <param name="DiscountId">The Discount identification code.</param>
        /// <param name="DiscountName">The Discount name.</param>
        /// <exception cref="System.ArgumentNullException">DiscountId is null.
        /// or
        /// DiscountName is null.</exception>
        /// <exception cref="System.ArgumentException">DiscountId can not be an empty string.
        /// or
        /// DiscountName can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Type</exception>
        public DiscountLine(string DiscountId, string DiscountName)
            : this(DiscountId, DiscountName, DiscountTypes.ProductDiscount, 0, 0M)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountLine" /> class.
        /// </summary>
        /// <param name="DiscountId">The Discount identification code.</param>
        /// <param name="DiscountName">The Discount name.</param>
        /// <param name="Amount">The DiscountAmount.</param>
        /// <exception cref="System.ArgumentNullException">DiscountId is null.
        /// or 
        /// DiscountName is null.</exception>
        /// <exception cref="System.ArgumentException">DiscountId can not be an empty string.
        /// or
        /// DiscountName can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Type</exception>
        public DiscountLine(string DiscountId, string DiscountName, decimal Amount)
            : this(DiscountId, DiscountName, DiscountTypes.ProductDiscount, 0, Amount)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountLine" /> class.
        /// </summary>
        /// <param name="DiscountId">The Discount identification code.</param>
        /// <param name="DiscountName">The Discount name.</param>
        /// <param name="Type">The Discount type.</param>
        /// <param name="Grouping">The Discount Grouping.</param>
        /// <exception cref="System.ArgumentNullException">DiscountId is null.
        /// or
        /// DiscountName is null.</exception>
        /// <exception cref="System.ArgumentException">DiscountId can not be an empty string.
        /// or
        /// DiscountName can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Type</exception>
        public DiscountLine(string DiscountId, string DiscountName, DiscountTypes Type, int Grouping)
            : this(DiscountId, DiscountName, Type, Grouping, 0M)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountLine" /> class.
        /// </summary>
        /// <param name="DiscountId">The Discount identification code.</param>
        /// <param name="DiscountName">The Discount name.</param>
        /// <param name="Type">The Discount type.</param>
        /// <param name="Grouping">The Discount Grouping.</param>
        /// <param name="Amount">The Discount amount.</param>
        /// <exception cref="System.ArgumentNullException">DiscountId is null.
        /// or
        /// DiscountName is null.</exception>
        /// <exception cref="System.ArgumentException">DiscountId can not be an empty string.
        /// or
        /// DiscountName can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Type</exception>
        public DiscountLine(string DiscountId, string DiscountName, DiscountTypes Type, int Grouping, decimal Amount)
            : this()
        {
            // Null is tested before the whitespace test so that null raises ArgumentNullException
            // and not the more general ArgumentException.
            if (DiscountId == null) throw new ArgumentNullException("DiscountId");
            if (DiscountName == null) throw new ArgumentNullException("DiscountName");
            if (DiscountId.IsNullOrWhiteSpace()) throw new ArgumentException("DiscountId can not be an empty string.", "DiscountId");
            if (DiscountName.IsNullOrWhiteSpace()) throw new ArgumentException("DiscountName can not be an empty string.", "DiscountName");

            // The type is stored in the DTO as a string. Converting it there and back rejects any
            // enum value with no string form, and Unknown itself, because those come back as
            // Unknown.
            String type = FDM.Client.DiscountType.Convert(Type);

            if (FDM.Client.DiscountType.Convert(type) == FDM.Client.DiscountTypes.Unknown) throw new ArgumentOutOfRangeException("Type");

            // Values are stored trimmed: " A1 " is kept as "A1". Whitespace-only values were
            // already rejected above, so a stored id or name is never empty.
            this.dto.DiscountId = DiscountId.Trim();
            this.dto.DiscountName = DiscountName.Trim();
            this.dto.DiscountType = type;
            // Grouping and amount are stored as given. Any int or decimal is accepted, negative or
            // zero included.
            this.dto.DiscountGrouping = Grouping;
            this.dto.DiscountAmount = Amount;


        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the discount identifier.
        /// </summary>
        /// <value>
        /// The discount identifier.
        /// </value>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><c>value</c> is an empty string.</exception>
        public string DiscountId
        {
            get
            {
                return this.dto.DiscountId;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                // The same rules as the constructor apply: null and whitespace-only values are
                // rejected, and the rest are stored trimmed.
                if (value.IsNullOrWhiteSpace()) throw new ArgumentException("DiscountId can not be an empty string.", "value");
                this.dto.DiscountId = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the name of the discount.
        /// </summary>
        /// <value>
        /// The name of the discount.
        /// </value>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><c>value</c> is an empty string.</exception>
        public string DiscountName
        {
            get
            {
                return this.dto.DiscountName;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                if (value.IsNullOrWhiteSpace()) throw new ArgumentException("DiscountName can not be an empty string.", "value");
                this.dto.DiscountName = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the type of the discount.
        /// </summary>
        /// <value>
        /// The type of the discount.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException"> Unknown discount type</exception>
        public DiscountTypes DiscountType
        {
            get
            {
                // A stored string that does not map to a known type is returned as whatever
                // Convert yields for it, so Unknown can appear here even though the setter never
                // stores it.
                return FDM.Client.DiscountType.Convert(this.dto.DiscountType);
            }
            set
            {
                String type = FDM.Client.DiscountType.Convert(value);

                // The setter uses the same round trip as the constructor, so only types with a
                // string form that maps back are ever stored.
                if (FDM.Client.DiscountType.Convert(type) == FDM.Client.DiscountTypes.Unknown) throw new ArgumentOutOfRangeException("value");

                this.dto.DiscountType = type;

            }
        }
        /// <summary>
        /// Gets or sets the discount grouping.
        /// </summary>
        /// <value>
        /// The discount grouping.
        /// </value>
        public int DiscountGrouping
        {
            get
            {
                return this.dto.DiscountGrouping;
            }
            set
            {
                this.dto.DiscountGrouping = value;
            }
        }
        /// <summary>
        /// Gets or sets the discount amount.
        /// </summary>
        /// <value>
        /// The discount amount.
        /// </value>
        public decimal DiscountAmount
        {
            get
            {
                return this.dto.DiscountAmount;
            }
            set
            {
                this.dto.DiscountAmount = value;
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Gets the discount line data transfer object.
        /// </summary>
        /// <returns></returns>
        internal DiscountLineDTO GetDiscountLineDTO()
        {
            // Callers get a copy, so changes they make to it never reach this line's state.
            return DTOHelper.Clone(this.dto);
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Two lines are equal when their DTO contents match, whether or not they are the same
            // object.
            DiscountLine other = obj as DiscountLine;

            if (other == null) return false;

            return DTOHelper.Equals(this.GetDiscountLineDTO(), other.GetDiscountLineDTO());
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is taken from the JSON text, so it changes whenever a property changes. A
            // line should not be modified while it is a key in a hash-based collection.
            return Encoder.Encode(this.GetDiscountLineDTO()).GetHashCode();
        }
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Encoder.Encode(this.GetDiscountLineDTO());
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <param name="Formatted">if set to <c>true</c> returns Formatted Json string.</param>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return this.ToString();

            // Formatting is applied to the compact JSON from ToString(), so both overloads
            // describe the same content.
            return Formatter.Format(this.ToString());
        }
        #endregion
    }
}
