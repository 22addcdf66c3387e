/*
 * Checks the model's rules without any server: summing receipt discounts that share an id across
 * product lines, with and without a split per VAT rate, the argument checks in the event and line
 * constructors, and the operator id and POS serial number validators.
 */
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
            // P1 is a product discount, so grouping must leave it out of the result.
            cake.Discounts.Add(new DiscountLine("P1", "Product", DiscountTypes.ProductDiscount, 0, -1.00M));
            sale.Products.Add(coffee);
            sale.Products.Add(cake);

            DiscountLines grouped = sale.Products.GetGroupedReceiptDiscounts();

            Assert.Single(grouped);
            Assert.Equal("R1", grouped[0].DiscountId);
            // Both R1 lines are summed, -0.50 + -0.30 = -0.80, and the product discount is not
            // added.
            Assert.Equal(-0.80M, grouped[0].DiscountAmount);
            // Grouping must not change the discount amounts on the original product lines.
            Assert.Equal(-0.50M, coffee.Discounts[0].DiscountAmount);
            // ToString(false) must put a discount line on a single line.
            Assert.DoesNotContain("\n", coffee.Discounts[0].ToString(false));
        }

        [Fact]
        public void ReceiptDiscountsWithVatSplitAreGroupedPerVatRate()
        {
            PosEvent sale = new PosEvent();
            foreach (decimal amount in new decimal[] { -0.20M, -0.30M })
            {
                ProductLine line = new ProductLine("Tea", "Tea", 1, 2.00M, VatRates.VatRateA);
                line.Discounts.Add(new DiscountLine("R1", "Loyalty", DiscountTypes.ReceiptDiscount, 0, amount));
                sale.Products.Add(line);
            }
            // The VAT rate is given here as the letter "C", which the constructor accepts
            // alongside the enum form.
            ProductLine book = new ProductLine("Book", "Book", 1, 9.00M, "C");
            book.Discounts.Add(new DiscountLine("R1", "Loyalty", DiscountTypes.ReceiptDiscount, 0, -1.00M));
            sale.Products.Add(book);

            DiscountLines grouped = sale.Products.GetGroupedReceiptDiscountsWithVatSplit();

            Assert.Equal(2, grouped.Count);
            // With the VAT split, each id is prefixed by the rate letter and "|": the two tea
            // lines at rate A give -0.20 + -0.30 = -0.50, and the rate C book gives -1.00.
            Assert.Equal("A|R1", grouped[0].DiscountId);
            Assert.Equal(-0.50M, grouped[0].DiscountAmount);
            Assert.Equal("C|R1", grouped[1].DiscountId);
            Assert.Equal(-1.00M, grouped[1].DiscountAmount);
        }

        [Fact]
        public void EventsAndLinesRefuseEmptyIdsAndUnknownTypes()
        {
            Assert.Throws<ArgumentException>(() => new PosEvent(" ", "POS-1", "Register", "81.12.31-123.53", "Chef", 1, DateTime.Now));
            // An operator id whose last two digits fail the check is refused, as is a transaction
            // number of zero.
            Assert.Throws<ArgumentException>(() => new PosEvent("A0000000000001", "POS-1", "Register", "81.12.31-123.54", "Chef", 1, DateTime.Now));
            Assert.Throws<ArgumentException>(() => new PosEvent("A0000000000001", "POS-1", "Register", "81.12.31-123.53", "Chef", 0, DateTime.Now));
            Assert.Throws<ArgumentException>(() => new ProductLine(" ", "Coffee", 1, 1M, VatRates.VatRateA));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ProductLine("Coffee", "Coffee", 1, 1M, VatRates.Unknown));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ProductLine("Coffee", "Coffee", 1, 1M, "E"));
            // An undefined enum value is refused like the Unknown member and the letter "E".
            Assert.Throws<ArgumentOutOfRangeException>(() => new ProductLine("Coffee", "Coffee", 1, 1M, (VatRates)9));
            Assert.Throws<ArgumentException>(() => new DiscountLine("", "Happy hour"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new DiscountLine("R1", "Happy hour", DiscountTypes.Unknown, 0));
            Assert.Throws<ArgumentException>(() => new PaymentLine(" ", "Cash", PaymentTypes.Cash, 1, 1M));
            Assert.Throws<ArgumentOutOfRangeException>(() => new PaymentLine("CASH", "Cash", PaymentTypes.Unknown, 1, 1M));
            Assert.Throws<ArgumentException>(() => new PaymentLine("USD", "Dollars", 1, 10M, 0M, "USD"));
        }

        [Fact]
        public void OperatorIdsAreSocialSecurityNumbersOfEitherCentury()
        {
            Assert.Equal("81.12.31-123.53", Operator.FormatOperatorId("81123112353"));
            // 101011230 * 10 + 1 = 1010112301 has only ten digits, so the leading zero is restored
            // when it is formatted.
            Assert.Equal("01.01.01-123.01", Operator.FormatOperatorId(101011230L * 10 + 1));
            // Spaces are accepted as separators, but a slash, twelve digits or a short string are
            // not.
            Assert.True(Operator.ValidateOperatorId("01 01 01 123 01"));
            // The same first nine digits pass with check value 69 as well as 01, which the test
            // name ties to either century.
            Assert.True(Operator.ValidateOperatorId("01.01.01-123.69"));
            Assert.False(Operator.ValidateOperatorId("01.01.01-123.02"));
            Assert.False(Operator.ValidateOperatorId("81.12.31/123.53"));
            Assert.False(Operator.ValidateOperatorId("811231123530"));
            Assert.False(Operator.ValidateOperatorId("1.96"));
            // FormatOperatorId returns null for an id whose check fails, rather than throwing.
            Assert.Null(Operator.FormatOperatorId("81.12.31-123.54"));
        }

        [Fact]
        public void POSSerialNumbersAreALetterAOrBAndThirteenLettersOrDigits()
        {
            Assert.True(PointOfService.ValidateSerialNumber("A0000000000001"));
            Assert.True(PointOfService.ValidateSerialNumber("Bxyz123456789Z"));
            // Only A or B may lead, and exactly thirteen letters or digits must follow; a null
            // input is refused without an exception.
            Assert.False(PointOfService.ValidateSerialNumber("C0000000000001"));
            Assert.False(PointOfService.ValidateSerialNumber("A000000000001"));
            Assert.False(PointOfService.ValidateSerialNumber("A00000000000-1"));
            Assert.False(PointOfService.ValidateSerialNumber(null));
        }
    }
}
