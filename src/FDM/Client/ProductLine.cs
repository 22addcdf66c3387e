using FDM.Client.COMInterface;
using FDM.DTO;
using FDM.JSON;
using System;
using System.Runtime.InteropServices;

namespace FDM.Client
{
    /// <summary>
    /// An object that represents sales data.
    /// </summary>
    [Guid("2CF105B3-E0AA-49DA-8446-63B10C994CA1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FDM.Client.ProductLine")]
    public sealed class ProductLine : IProductLine
    {
        #region Members

        /// <summary>
        /// Data Transfer Object.
        /// </summary>
        private ProductLineDTO dto;

        /// <summary>
        /// Discounts are kept outside the DTO and copied into dto.DiscountLines only when
        /// GetProductLineDTO runs, so between calls the DTO's discount list can lag behind this
        /// collection.
        /// </summary>
        private DiscountLines discounts;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Constructor that accepts a <see cref="ProductLine"/> parameter.
        /// </summary>
        /// <param name="item">A <see cref="ProductLine"/> object.</param>
        internal ProductLine(ProductLine item)
        {
            // A null source gives the same defaults as the public constructor: an initialized DTO,
            // unit Piece and an empty discount list.
            if (item != null)
            {
                dto = DTOHelper.Clone(item.dto);
                // A new DiscountLines object is built from the source's collection, so the two
                // product lines never hold the same collection instance.
                discounts = new DiscountLines(item.discounts);
            }
            else
            {
                dto = DTOHelper.Init(new ProductLineDTO());
                dto.QuantityUnit = UnitOfMeasure.Convert(UnitOfMeasures.Piece);
                discounts = new DiscountLines();
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProductLine()
        {
            dto = DTOHelper.Init(new ProductLineDTO());
            // Piece is the default unit. Every overload that takes no QuantityUnit keeps this
            // value through : this().
            dto.QuantityUnit = UnitOfMeasure.Convert(UnitOfMeasures.Piece);
            discounts = new DiscountLines();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductGroupId">The product group identifier.</param>
        /// <param name="ProductGroupName">The product group name.</param>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product Group ID is null.
        /// or
        /// Product Group Name is null.
        /// or
        /// Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">VatRateId</exception>
        public ProductLine(string ProductGroupId, string ProductGroupName, string ProductId, string ProductName, int Quantity, decimal SellingPrice, VatRates VatRateId)
            : this()
        {
            // Null group fields are rejected, but unlike ProductId and ProductName an empty or
            // whitespace-only group id or name is accepted and stored as given.
            if (ProductGroupId == null) throw new ArgumentNullException("ProductGroupId");
            if (ProductGroupName == null) throw new ArgumentNullException("ProductGroupName");
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            // Null is tested first so a null argument raises ArgumentNullException and a blank one
            // ArgumentException. Constructors store the values untrimmed; only the property
            // setters trim.
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            // Enum.IsDefined rejects integers cast to VatRates that match no member, which a COM
            // caller can pass in. Unknown is a defined member, so it needs its own test to be
            // refused.
            if (!Enum.IsDefined(typeof(VatRates), VatRateId) || VatRateId == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductGroupId = ProductGroupId;
            this.dto.ProductGroupName = ProductGroupName;
            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            // The int quantity widens to decimal without loss. No range check is made, so zero or
            // negative quantities and prices are stored as passed.
            this.dto.Quantity = Quantity;
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VatRateId);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductGroupId">The product group identifier.</param>
        /// <param name="ProductGroupName">The product group name.</param>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product Group ID is null.
        /// or
        /// Product Group Name is null.
        /// or
        /// Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">VatRateId</exception>
        public ProductLine(string ProductGroupId, string ProductGroupName, string ProductId, string ProductName, int Quantity, decimal SellingPrice, string VatRateId)
            : this()
        {
            if (ProductGroupId == null) throw new ArgumentNullException("ProductGroupId");
            if (ProductGroupName == null) throw new ArgumentNullException("ProductGroupName");
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");


            // Text that VatRate.Convert cannot map is expected to come back as Unknown, which the
            // next check rejects with ArgumentOutOfRangeException.
            VatRates VR = VatRate.Convert(VatRateId);

            if (VR == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductGroupId = ProductGroupId;
            this.dto.ProductGroupName = ProductGroupName;
            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            this.dto.SellingPrice = SellingPrice;
            // The stored value is converted back from the enum rather than taken directly from the
            // caller's text, so dto.VatRateId always holds what VatRate.Convert produces for an
            // accepted rate.
            this.dto.VatRateId = VatRate.Convert(VR);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">VatRateId</exception>
        public ProductLine(string ProductId, string ProductName, int Quantity, decimal SellingPrice, VatRates VatRateId)
            : this()
        {
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            if (!Enum.IsDefined(typeof(VatRates), VatRateId) || VatRateId == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            // This overload takes no group arguments; ProductGroupId and ProductGroupName keep
            // whatever DTOHelper.Init left in them.
            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VatRateId);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">VatRateId</exception>
        public ProductLine(string ProductId, string ProductName, int Quantity, decimal SellingPrice, string VatRateId)
            : this()
        {
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");


            VatRates VR = VatRate.Convert(VatRateId);

            if (VR == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VR);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductGroupId">The product group identifier.</param>
        /// <param name="ProductGroupName">The product group name.</param>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="QuantityUnit">The quantity unit.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product Group ID is null.
        /// or
        /// Product Group Name is null.
        /// or
        /// Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// QuantityUnit
        /// or
        /// VatRateId
        /// </exception>
        public ProductLine(string ProductGroupId, string ProductGroupName, string ProductId, string ProductName, decimal Quantity, UnitOfMeasures QuantityUnit, decimal SellingPrice, VatRates VatRateId)
            : this()
        {
            if (ProductGroupId == null) throw new ArgumentNullException("ProductGroupId");
            if (ProductGroupName == null) throw new ArgumentNullException("ProductGroupName");
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            // The unit is checked before the rate, so when both are invalid the exception names
            // QuantityUnit. As with VAT rates, IsDefined catches undefined integer values and
            // Unknown is refused separately.
            if (!Enum.IsDefined(typeof(UnitOfMeasures), QuantityUnit) || QuantityUnit == FDM.Client.UnitOfMeasures.Unknown) throw new ArgumentOutOfRangeException("QuantityUnit");
            if (!Enum.IsDefined(typeof(VatRates), VatRateId) || VatRateId == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductGroupId = ProductGroupId;
            this.dto.ProductGroupName = ProductGroupName;
            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            // This overrides the Piece default set by this().
            this.dto.QuantityUnit = UnitOfMeasure.Convert(QuantityUnit);
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VatRateId);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductGroupId">The product group identifier.</param>
        /// <param name="ProductGroupName">The product group name.</param>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="QuantityUnit">The quantity unit.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product Group ID is null.
        /// or
        /// Product Group Name is null.
        /// or
        /// Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// QuantityUnit
        /// or
        /// VatRateId
        /// </exception>
        public ProductLine(string ProductGroupId, string ProductGroupName, string ProductId, string ProductName, decimal Quantity, string QuantityUnit, decimal SellingPrice, string VatRateId)
            : this()
        {
            if (ProductGroupId == null) throw new ArgumentNullException("ProductGroupId");
            if (ProductGroupName == null) throw new ArgumentNullException("ProductGroupName");
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            // An unmappable unit string is expected to convert to Unknown and is rejected next;
            // the unit is stored converted back from the enum, not as the caller's text.
            UnitOfMeasures QU = UnitOfMeasure.Convert(QuantityUnit);

            if (QU == FDM.Client.UnitOfMeasures.Unknown) throw new ArgumentOutOfRangeException("QuantityUnit");

            VatRates VR = VatRate.Convert(VatRateId);

            if (VR == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductGroupId = ProductGroupId;
            this.dto.ProductGroupName = ProductGroupName;
            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            // The stored unit comes from the enum, matching the form the QuantityUnit getter
            // converts back.
            this.dto.QuantityUnit = UnitOfMeasure.Convert(QU);
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VR);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="QuantityUnit">The quantity unit.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// QuantityUnit
        /// or
        /// VatRateId
        /// </exception>
        public ProductLine(string ProductId, string ProductName, decimal Quantity, UnitOfMeasures QuantityUnit, decimal SellingPrice, VatRates VatRateId)
            : this()
        {
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            if (!Enum.IsDefined(typeof(UnitOfMeasures), QuantityUnit) || QuantityUnit == FDM.Client.UnitOfMeasures.Unknown) throw new ArgumentOutOfRangeException("QuantityUnit");
            if (!Enum.IsDefined(typeof(VatRates), VatRateId) || VatRateId == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            this.dto.QuantityUnit = UnitOfMeasure.Convert(QuantityUnit);
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VatRateId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLine" /> class.
        /// </summary>
        /// <param name="ProductId">The product identifier.</param>
        /// <param name="ProductName">The product name.</param>
        /// <param name="Quantity">The quantity.</param>
        /// <param name="QuantityUnit">The quantity unit.</param>
        /// <param name="SellingPrice">The selling price.</param>
        /// <param name="VatRateId">The vat rate.</param>
        /// <exception cref="System.ArgumentNullException">Product ID is null.
        /// or
        /// Product Name is null.</exception>
        /// <exception cref="System.ArgumentException">Product ID can not be an empty string.
        /// or
        /// Product Name can not be an empty string.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// QuantityUnit
        /// or
        /// VatRateId
        /// </exception>
        public ProductLine(string ProductId, string ProductName, decimal Quantity, string QuantityUnit, decimal SellingPrice, string VatRateId)
            : this()
        {
            if (ProductId == null) throw new ArgumentNullException("ProductId");
            if (ProductName == null) throw new ArgumentNullException("ProductName");
            if (ProductId.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "ProductId");
            if (ProductName.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "ProductName");

            // Unit text is validated before the VAT rate text, so when both are bad the error
            // names QuantityUnit.
            UnitOfMeasures QU = UnitOfMeasure.Convert(QuantityUnit);

            if (QU == FDM.Client.UnitOfMeasures.Unknown) throw new ArgumentOutOfRangeException("QuantityUnit");

            VatRates VR = VatRate.Convert(VatRateId);

            if (VR == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("VatRateId");

            this.dto.ProductId = ProductId;
            this.dto.ProductName = ProductName;
            this.dto.Quantity = Quantity;
            this.dto.QuantityUnit = UnitOfMeasure.Convert(QU);
            this.dto.SellingPrice = SellingPrice;
            this.dto.VatRateId = VatRate.Convert(VR);

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the product group identifier.
        /// </summary>
        /// <value>
        /// The product group identifier.
        /// </value>
        public string ProductGroupId
        {
            get
            {
                return this.dto.ProductGroupId;
            }
            set
            {
                // Null throws, but an empty or whitespace-only group id is allowed and ends up
                // stored as an empty string after Trim.
                if (value == null) throw new ArgumentNullException("value");
                this.dto.ProductGroupId = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the product group name.
        /// </summary>
        /// <value>
        /// The product group name.
        /// </value>
        public string ProductGroupName
        {
            get
            {
                return this.dto.ProductGroupName;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.dto.ProductGroupName = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the product identifier.
        /// </summary>
        /// <value>
        /// The product identifier.
        /// </value>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><c>value</c> is an empty string.</exception>
        public string ProductId
        {
            get
            {
                return this.dto.ProductId;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                // Whitespace-only text is rejected before trimming, so the trimmed id stored here
                // is never empty.
                if (value.IsNullOrWhiteSpace()) throw new ArgumentException("ProductId can not be an empty string.", "value");
                this.dto.ProductId = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the product name.
        /// </summary>
        /// <value>
        /// The product name.
        /// </value>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><c>value</c> is an empty string.</exception>
        public string ProductName
        {
            get
            {
                return this.dto.ProductName;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                // As with ProductId, the blank check runs before Trim so the stored name always
                // has at least one non-space character.
                if (value.IsNullOrWhiteSpace()) throw new ArgumentException("ProductName can not be an empty string.", "value");
                this.dto.ProductName = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public decimal Quantity
        {
            get
            {
                return this.dto.Quantity;
            }
            set
            {
                // No range check: zero and negative quantities are accepted.
                this.dto.Quantity = value;
            }
        }
        /// <summary>
        /// Gets or sets the quantity unit of measure.
        /// </summary>
        /// <value>
        /// The quantity unit of measure.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException"> Unknown unit of measure</exception>
        public UnitOfMeasures QuantityUnit
        {
            get
            {
                // The DTO holds the unit in its converted form; this getter maps it back to the
                // enum each time it is read.
                return UnitOfMeasure.Convert(this.dto.QuantityUnit);
            }
            set
            {
                // IsDefined rejects integer values cast to UnitOfMeasures that name no member;
                // Unknown is defined and so is refused explicitly.
                if (!Enum.IsDefined(typeof(UnitOfMeasures), value) || value == FDM.Client.UnitOfMeasures.Unknown) throw new ArgumentOutOfRangeException("value");
                this.dto.QuantityUnit = UnitOfMeasure.Convert(value);
            }
        }
        /// <summary>
        /// Gets or sets the selling price. Including VAT Amount.
        /// </summary>
        /// <value>
        /// The selling price. Including VAT Amount.
        /// </value>
        public decimal SellingPrice
        {
            get
            {
                return this.dto.SellingPrice;
            }
            set
            {
                // Stored as given with no check on sign or scale; the summary says the price
                // includes the VAT amount.
                this.dto.SellingPrice = value;
            }
        }
        /// <summary>
        /// Gets or sets the VAT rate.
        /// </summary>
        /// <value>
        /// The VAT rate.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException"> Unknown VAT rate type</exception>
        public VatRates VatRateId
        {
            get
            {
                return VatRate.Convert(this.dto.VatRateId);
            }
            set
            {
                // Same rule as the constructors: undefined integer values and Unknown both raise
                // ArgumentOutOfRangeException and leave the stored rate unchanged.
                if (!Enum.IsDefined(typeof(VatRates), value) || value == FDM.Client.VatRates.Unknown) throw new ArgumentOutOfRangeException("value");
                this.dto.VatRateId = VatRate.Convert(value);
            }
        }
        /// <summary>
        /// Gets the print vat rate identifier.
        /// </summary>
        /// <value>
        /// The print vat rate identifier.
        /// </value>
        public string PrintVatRateId
        {
            get
            {
                // Returns the raw stored string without passing it through VatRate.Convert, unlike
                // the VatRateId getter.
                return this.dto.VatRateId;
            }
        }
        /// <summary>
        /// Gets the collection with associated discount lines.
        /// </summary>
        /// <value>
        /// The DiscountLines collection.
        /// </value>
        public DiscountLines Discounts
        {
            get
            {
                // Returns the live collection, not a copy; changes made through it appear in the
                // next GetProductLineDTO, Equals, GetHashCode and ToString.
                return this.discounts;
            }
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Gets the product line data transfer object.
        /// </summary>
        /// <returns></returns>
        internal ProductLineDTO GetProductLineDTO()
        {
            // Discount lines are written into the field before DTOHelper.Clone runs, so each call
            // refreshes dto.DiscountLines from the current collection. This method therefore
            // changes this object's state even though it reads like a getter, and Equals,
            // GetHashCode and ToString all depend on that refresh.
            this.dto.DiscountLines = this.discounts.GetDiscountLineListDTO();

            // Callers receive the result of DTOHelper.Clone rather than the field itself.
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
            ProductLine other = obj as ProductLine;

            if (other == null) return false;

            // Both sides go through GetProductLineDTO, so the current discounts take part in the
            // comparison. Equality follows mutable field values and changes whenever a property or
            // a discount line changes.
            return DTOHelper.Equals(this.GetProductLineDTO(), other.GetProductLineDTO());
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is taken from the JSON text, so lines that encode to the same text hash
            // alike. Because it follows mutable fields, a line changed while it sits as a key in a
            // hash-based collection will no longer be found under its old hash.
            return Encoder.Encode(this.GetProductLineDTO()).GetHashCode();
        }
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Encoder.Encode(this.GetProductLineDTO());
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
            // Without formatting this is the same compact JSON that ToString() returns.
            if (!Formatted) return this.ToString();

            // Formatting is applied to the compact JSON produced by ToString(), so discounts are
            // included here too.
            return Formatter.Format(this.ToString());
        }
        #endregion
    }
}
