/*
 * Describes one sold product line: its product group, product, quantity and unit, selling price,
 * VAT rate id and discount lines. Equality compares all nine properties, and the hash code is
 * taken from the line's JSON encoding.
 */
namespace FDM.DTO {
  internal class ProductLineDTO : DTO {
    public override bool Equals(object obj) {
      return Equals(obj as ProductLineDTO);
    }
    public bool Equals(ProductLineDTO dto) {
      if (dto == null) {
        return false;
      }
      if (object.ReferenceEquals(this, dto)) {
        return true;
      }
      // Decimals compare by numeric value, so a Quantity of 1.0 equals 1.00. DiscountLines is
      // compared through DiscountLineListDTO's own Equals, which is reference equality unless that
      // type overrides it.
      return object.Equals(this.ProductGroupId, dto.ProductGroupId) && object.Equals(this.ProductGroupName, dto.ProductGroupName) && object.Equals(this.ProductId, dto.ProductId) && object.Equals(this.ProductName, dto.ProductName) && object.Equals(this.Quantity, dto.Quantity) && object.Equals(this.QuantityUnit, dto.QuantityUnit) && object.Equals(this.SellingPrice, dto.SellingPrice) && object.Equals(this.VatRateId, dto.VatRateId) && object.Equals(this.DiscountLines, dto.DiscountLines);
    }
    public override int GetHashCode() {
      return FDM.JSON.Encoder.Encode(this).GetHashCode();
    }
    public string ProductGroupId {
      get;
      set;
    }
    public string ProductGroupName {
      get;
      set;
    }
    public string ProductId {
      get;
      set;
    }
    public string ProductName {
      get;
      set;
    }
    public decimal Quantity {
      get;
      set;
    }
    public string QuantityUnit {
      get;
      set;
    }
    public decimal SellingPrice {
      get;
      set;
    }
    public string VatRateId {
      get;
      set;
    }
    public DiscountLineListDTO DiscountLines {
      get;
      set;
    }
  }
}
