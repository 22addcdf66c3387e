using System;
using FDM.Client;
using Xunit;

namespace FDM.Client.Tests
{
    public class OfflineRulesTests
    {
        [Fact]
        public void ReceiptDiscountsOfOneIdAreSummedAcrossProductLines()
        {
            PosEvent sale = new PosEvent("A0000000000001", "POS-1", "Register", "81.12.31-123.53", "Chef", 1, DateTime.Now);
            ProductLine coffee = new ProductLine("Coffee", "Coffee", 2, 5.00M, VatRates.VatRateA);
            coffee.Discounts.Add(new DiscountLine("R1", "Happy hour", DiscountTypes.ReceiptDiscount, 0, -0.50M));
            ProductLine cake = new ProductLine("Cake", "Cake", 1, 3.00M, VatRates.VatRateB);
            cake.Discounts.Add(new DiscountLine("R1", "Happy hour", DiscountTypes.ReceiptDiscount, 0, -0.30M));
            cake.Discounts.Add(new DiscountLine("P1", "Product", DiscountTypes.ProductDiscount, 0, -1.00M));
            sale.Products.Add(coffee);
            sale.Products.Add(cake);

            DiscountLines grouped = sale.Products.GetGroupedReceiptDiscounts();

            Assert.Single(grouped);
            Assert.Equal("R1", grouped[0].DiscountId);
            Assert.Equal(-0.80M, grouped[0].DiscountAmount);
            Assert.Equal(-0.50M, coffee.Discounts[0].DiscountAmount);
        }
    }
}
