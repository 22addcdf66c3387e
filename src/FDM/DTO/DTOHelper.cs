/*
 * Gives each of the FDM request, reply and key DTO types, and each of their list types, three
 * static operations: Init resets a DTO to empty defaults, Clone builds a deep copy, and Equals
 * compares two values after handling nulls. A DTO's Clone calls Clone on each property, and
 * overload resolution picks by the property's static type. Nested DTOs and lists go back into the
 * matching region's Clone, while strings, numbers, flags and timestamps go to the private
 * pass-through overloads at the end. A HashAndSignDTO with product lines and their discount lines
 * is therefore copied object by object down to the leaves. Reply wrappers whose Data is a single
 * DTO are initialised by calling that DTO's own Init. No state is shared: each call touches only
 * the objects passed in and the new ones it creates.
 */
using System;
using FDM.JSON;

namespace FDM.DTO {
    // Purpose of this class is to remain compilable with the DTO classes, because in case of changes in the DTO class file, 
    // this file will not compile!
    internal static class DTOHelper {
        #region HashedAndSignedDTO 
        /// <summary>
        /// Sets every listed property to an empty value and returns the same instance. Because this
        /// is an extension method it can be called on a null reference. In that case a new instance
        /// is created and returned, but the caller's variable stays null unless the result is
        /// assigned back, as in d = d.Init().
        /// </summary>
        internal static HashedAndSignedDTO Init(this HashedAndSignedDTO dto) {
            if (dto == null) {
                dto = new HashedAndSignedDTO ();
            }
            // Strings start as string.Empty rather than null, so code that reads a freshly
            // initialised DTO can call string members on them without a null check.
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.OperatorId = 0;
            dto.TransactionNumber = 0;
            // The smallest DateTime value marks a timestamp that has not been set. Any real time
            // compares later than it.
            dto.TransactionDateTime = DateTime.MinValue;
            dto.FDMSerialNumber = string.Empty;
            // A new empty list replaces whatever list was there. An old list that is still
            // referenced elsewhere keeps its entries, but this DTO no longer points at it.
            dto.VatSplit = new VatSplitLineListDTO ();
            dto.VSCIdentificationNumber = string.Empty;
            dto.SignedDateTime = DateTime.MinValue;
            dto.PluHash = string.Empty;
            dto.EventLabel = string.Empty;
            dto.EventTicketCounter = 0;
            dto.TotalTicketCounter = 0;
            dto.Signature = string.Empty;
            return dto;
        }

        /// <summary>
        /// Deep copy. A null source gives null. Otherwise each property goes through the Clone
        /// overload for its static type, so VatSplit becomes a new list of new line objects, while
        /// strings and numbers carry over as values.
        /// </summary>
        internal static HashedAndSignedDTO Clone(HashedAndSignedDTO src) {
            if (src == null) {
                return null;
            }
            HashedAndSignedDTO clone = new HashedAndSignedDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.OperatorId = Clone(src.OperatorId);
            clone.TransactionNumber = Clone(src.TransactionNumber);
            clone.TransactionDateTime = Clone(src.TransactionDateTime);
            clone.FDMSerialNumber = Clone(src.FDMSerialNumber);
            // Resolves to the VatSplitLineListDTO overload, which clones each line, so editing a
            // line in the copy leaves the source's line untouched.
            clone.VatSplit = Clone(src.VatSplit);
            clone.VSCIdentificationNumber = Clone(src.VSCIdentificationNumber);
            clone.SignedDateTime = Clone(src.SignedDateTime);
            clone.PluHash = Clone(src.PluHash);
            clone.EventLabel = Clone(src.EventLabel);
            clone.EventTicketCounter = Clone(src.EventTicketCounter);
            clone.TotalTicketCounter = Clone(src.TotalTicketCounter);
            clone.Signature = Clone(src.Signature);
            return clone;
        }
        /// <summary>
        /// Copies in enumeration order, so the clone has the same count and order as the source. A
        /// null entry stays null at the same position because the item overload returns null for
        /// it; for example [x, null, y] becomes [x', null, y'].
        /// </summary>
        internal static HashedAndSignedListDTO Clone(HashedAndSignedListDTO src) {
            if (src == null) {
                return null;
            }
            HashedAndSignedListDTO clone = new HashedAndSignedListDTO();
            // The list is only read here. Changing the source list from another thread while this
            // loop runs would make the enumerator throw.
            foreach (HashedAndSignedDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls count as equal and exactly one null counts as unequal. Otherwise the result is
        /// whatever HashedAndSignedDTO's own Equals returns. With DTO-typed arguments, a call to
        /// DTOHelper.Equals(x, y) binds to this overload rather than to object.Equals(object,
        /// object), because the parameter types are more specific.
        /// </summary>
        internal static bool Equals(HashedAndSignedDTO a, HashedAndSignedDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            // Both references are known to be non-null here, so the instance call cannot fail on
            // its receiver.
            return a.Equals(b);
        }
        /// <summary>
        /// The same null rules apply to whole lists. A null list and an empty list compare unequal,
        /// because the second check returns false before any list content is looked at.
        /// </summary>
        internal static bool Equals(HashedAndSignedListDTO a, HashedAndSignedListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestStringReplyDTO 
        /// <summary>
        /// Produces a reply with ResponseStatus false, no errors and empty Data. The reply counts
        /// as successful only if later code sets the flag to true.
        /// </summary>
        internal static RestStringReplyDTO Init(this RestStringReplyDTO dto) {
            if (dto == null) {
                dto = new RestStringReplyDTO ();
            }
            dto.ResponseStatus = false;
            // Each initialised reply gets its own error list, so adding an error to one reply
            // never shows up in another.
            dto.Errors = new RestErrorListDTO ();
            dto.Data = string.Empty;
            return dto;
        }

        /// <summary>
        /// Errors goes through the RestErrorListDTO overload and gets new RestErrorDTO objects.
        /// Data keeps the same string reference, which cannot pass later edits between the copies
        /// because .NET strings are immutable.
        /// </summary>
        internal static RestStringReplyDTO Clone(RestStringReplyDTO src) {
            if (src == null) {
                return null;
            }
            RestStringReplyDTO clone = new RestStringReplyDTO();
            clone.ResponseStatus = Clone(src.ResponseStatus);
            clone.Errors = Clone(src.Errors);
            clone.Data = Clone(src.Data);
            return clone;
        }
        /// <summary>
        /// List copy with the same order, count and null-entry rules as the other list overloads.
        /// </summary>
        internal static RestStringReplyListDTO Clone(RestStringReplyListDTO src) {
            if (src == null) {
                return null;
            }
            RestStringReplyListDTO clone = new RestStringReplyListDTO();
            foreach (RestStringReplyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison of single replies. Once both are non-null,
        /// RestStringReplyDTO.Equals decides.
        /// </summary>
        internal static bool Equals(RestStringReplyDTO a, RestStringReplyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of reply lists. Once both are non-null, the list type's own Equals
        /// decides.
        /// </summary>
        internal static bool Equals(RestStringReplyListDTO a, RestStringReplyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region PaymentLineDTO 
        /// <summary>
        /// A payment line starts with no amount, no foreign-currency amount, no currency code and a
        /// zero quantity. The money fields are reset with decimal literals.
        /// </summary>
        internal static PaymentLineDTO Init(this PaymentLineDTO dto) {
            if (dto == null) {
                dto = new PaymentLineDTO ();
            }
            dto.PaymentId = string.Empty;
            dto.PaymentName = string.Empty;
            dto.PaymentType = string.Empty;
            dto.Quantity = 0;
            dto.PayAmount = 0.0m;
            dto.ForeignCurrencyAmount = 0.0m;
            dto.ForeignCurrencyISO = string.Empty;
            dto.Reference = string.Empty;
            return dto;
        }

        /// <summary>
        /// None of the eight properties copied here is a nested DTO or list, so the copy is flat
        /// and needs no recursion.
        /// </summary>
        internal static PaymentLineDTO Clone(PaymentLineDTO src) {
            if (src == null) {
                return null;
            }
            PaymentLineDTO clone = new PaymentLineDTO();
            clone.PaymentId = Clone(src.PaymentId);
            clone.PaymentName = Clone(src.PaymentName);
            clone.PaymentType = Clone(src.PaymentType);
            clone.Quantity = Clone(src.Quantity);
            clone.PayAmount = Clone(src.PayAmount);
            clone.ForeignCurrencyAmount = Clone(src.ForeignCurrencyAmount);
            clone.ForeignCurrencyISO = Clone(src.ForeignCurrencyISO);
            clone.Reference = Clone(src.Reference);
            return clone;
        }
        /// <summary>
        /// Reached from HashAndSignDTO.Clone through its PaymentLines property, as well as from
        /// direct callers.
        /// </summary>
        internal static PaymentLineListDTO Clone(PaymentLineListDTO src) {
            if (src == null) {
                return null;
            }
            PaymentLineListDTO clone = new PaymentLineListDTO();
            foreach (PaymentLineDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two null lines are equal, one null line is unequal, and otherwise PaymentLineDTO.Equals
        /// decides.
        /// </summary>
        internal static bool Equals(PaymentLineDTO a, PaymentLineDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware list comparison. An empty list is not equal to a null one.
        /// </summary>
        internal static bool Equals(PaymentLineListDTO a, PaymentLineListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region HashAndSignDTO 
        /// <summary>
        /// Resets the largest request shape. Identity and text fields become empty, the four VAT
        /// rates become 0.0f, the five flags become false, and the product and payment lists become
        /// new and empty. An initialised request carries no lines until the caller adds them.
        /// </summary>
        internal static HashAndSignDTO Init(this HashAndSignDTO dto) {
            if (dto == null) {
                dto = new HashAndSignDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.TerminalName = string.Empty;
            dto.OperatorId = 0;
            dto.OperatorName = string.Empty;
            dto.TransactionNumber = 0;
            // The smallest DateTime value marks the transaction time as unset.
            dto.TransactionDateTime = DateTime.MinValue;
            dto.InvoiceNumber = string.Empty;
            dto.IsSimplifiedReceipt = false;
            dto.IsTrainingMode = false;
            dto.IsFinalized = false;
            dto.IsRefund = false;
            dto.DrawerOpen = false;
            dto.DrawerId = string.Empty;
            dto.DrawerName = string.Empty;
            // The rates are float values reset with float literals. The float Clone overload later
            // copies them unchanged.
            dto.VatRateA = 0.0f;
            dto.VatRateB = 0.0f;
            dto.VatRateC = 0.0f;
            dto.VatRateD = 0.0f;
            // The product and payment lists are new empty objects, not null, so callers can Add to
            // them straight after Init.
            dto.ProductLines = new ProductLineListDTO ();
            dto.PaymentLines = new PaymentLineListDTO ();
            dto.Reference = string.Empty;
            return dto;
        }

        /// <summary>
        /// Deep copy of a full request. With 2 products carrying 1 discount each, the clone holds a
        /// new product list, 2 new product lines, 2 new discount lists and 2 new discount lines,
        /// plus a new payment list with copies of its entries.
        /// </summary>
        internal static HashAndSignDTO Clone(HashAndSignDTO src) {
            if (src == null) {
                return null;
            }
            HashAndSignDTO clone = new HashAndSignDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.TerminalName = Clone(src.TerminalName);
            clone.OperatorId = Clone(src.OperatorId);
            clone.OperatorName = Clone(src.OperatorName);
            clone.TransactionNumber = Clone(src.TransactionNumber);
            clone.TransactionDateTime = Clone(src.TransactionDateTime);
            clone.InvoiceNumber = Clone(src.InvoiceNumber);
            clone.IsSimplifiedReceipt = Clone(src.IsSimplifiedReceipt);
            clone.IsTrainingMode = Clone(src.IsTrainingMode);
            clone.IsFinalized = Clone(src.IsFinalized);
            clone.IsRefund = Clone(src.IsRefund);
            clone.DrawerOpen = Clone(src.DrawerOpen);
            clone.DrawerId = Clone(src.DrawerId);
            clone.DrawerName = Clone(src.DrawerName);
            clone.VatRateA = Clone(src.VatRateA);
            clone.VatRateB = Clone(src.VatRateB);
            clone.VatRateC = Clone(src.VatRateC);
            clone.VatRateD = Clone(src.VatRateD);
            // Recurses through ProductLineListDTO into ProductLineDTO.Clone, which in turn clones
            // each line's DiscountLines.
            clone.ProductLines = Clone(src.ProductLines);
            clone.PaymentLines = Clone(src.PaymentLines);
            clone.Reference = Clone(src.Reference);
            return clone;
        }
        /// <summary>
        /// Clones each request in order. A null entry stays null in the copy.
        /// </summary>
        internal static HashAndSignListDTO Clone(HashAndSignListDTO src) {
            if (src == null) {
                return null;
            }
            HashAndSignListDTO clone = new HashAndSignListDTO();
            foreach (HashAndSignDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For two non-null requests, HashAndSignDTO.Equals alone decides,
        /// including whether the nested product and payment lists count.
        /// </summary>
        internal static bool Equals(HashAndSignDTO a, HashAndSignDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of request lists.
        /// </summary>
        internal static bool Equals(HashAndSignListDTO a, HashAndSignListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ProductLineDTO 
        /// <summary>
        /// A product line starts with zero quantity and zero selling price, both decimal, and an
        /// empty discount list. It carries no discount until one is added.
        /// </summary>
        internal static ProductLineDTO Init(this ProductLineDTO dto) {
            if (dto == null) {
                dto = new ProductLineDTO ();
            }
            dto.ProductGroupId = string.Empty;
            dto.ProductGroupName = string.Empty;
            dto.ProductId = string.Empty;
            dto.ProductName = string.Empty;
            dto.Quantity = 0.0m;
            dto.QuantityUnit = string.Empty;
            dto.SellingPrice = 0.0m;
            dto.VatRateId = string.Empty;
            dto.DiscountLines = new DiscountLineListDTO ();
            return dto;
        }

        /// <summary>
        /// The copy is deep for DiscountLines, so changing a discount amount on the clone does not
        /// change the source's discount.
        /// </summary>
        internal static ProductLineDTO Clone(ProductLineDTO src) {
            if (src == null) {
                return null;
            }
            ProductLineDTO clone = new ProductLineDTO();
            clone.ProductGroupId = Clone(src.ProductGroupId);
            clone.ProductGroupName = Clone(src.ProductGroupName);
            clone.ProductId = Clone(src.ProductId);
            clone.ProductName = Clone(src.ProductName);
            clone.Quantity = Clone(src.Quantity);
            clone.QuantityUnit = Clone(src.QuantityUnit);
            clone.SellingPrice = Clone(src.SellingPrice);
            clone.VatRateId = Clone(src.VatRateId);
            clone.DiscountLines = Clone(src.DiscountLines);
            return clone;
        }
        /// <summary>
        /// Called by HashAndSignDTO.Clone for ProductLines. Each entry is passed to the
        /// ProductLineDTO overload above.
        /// </summary>
        internal static ProductLineListDTO Clone(ProductLineListDTO src) {
            if (src == null) {
                return null;
            }
            ProductLineListDTO clone = new ProductLineListDTO();
            foreach (ProductLineDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise ProductLineDTO.Equals decides.
        /// </summary>
        internal static bool Equals(ProductLineDTO a, ProductLineDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware list comparison, with the same rule that null and empty differ.
        /// </summary>
        internal static bool Equals(ProductLineListDTO a, ProductLineListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region VatSplitLineDTO 
        /// <summary>
        /// Resets one VAT split line: empty rate id, 0.0f rate, decimal zero for both amounts, and
        /// Used false.
        /// </summary>
        internal static VatSplitLineDTO Init(this VatSplitLineDTO dto) {
            if (dto == null) {
                dto = new VatSplitLineDTO ();
            }
            dto.VatRateId = string.Empty;
            dto.VatRate = 0.0f;
            dto.TaxableAmount = 0.0m;
            dto.VatAmount = 0.0m;
            dto.Used = false;
            return dto;
        }

        /// <summary>
        /// Flat copy of five value properties. There is no nested object to recurse into.
        /// </summary>
        internal static VatSplitLineDTO Clone(VatSplitLineDTO src) {
            if (src == null) {
                return null;
            }
            VatSplitLineDTO clone = new VatSplitLineDTO();
            clone.VatRateId = Clone(src.VatRateId);
            clone.VatRate = Clone(src.VatRate);
            clone.TaxableAmount = Clone(src.TaxableAmount);
            clone.VatAmount = Clone(src.VatAmount);
            clone.Used = Clone(src.Used);
            return clone;
        }
        /// <summary>
        /// Used for the VatSplit property of both HashedAndSignedDTO and ClockedOnOffDTO. Each line
        /// becomes a new object.
        /// </summary>
        internal static VatSplitLineListDTO Clone(VatSplitLineListDTO src) {
            if (src == null) {
                return null;
            }
            VatSplitLineListDTO clone = new VatSplitLineListDTO();
            foreach (VatSplitLineDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null lines, VatSplitLineDTO.Equals decides.
        /// </summary>
        internal static bool Equals(VatSplitLineDTO a, VatSplitLineDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of split-line lists.
        /// </summary>
        internal static bool Equals(VatSplitLineListDTO a, VatSplitLineListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestNoOperationReplyDTO 
        /// <summary>
        /// Data here is a single nested DTO rather than a list, so Init builds one and runs
        /// NoOperationStateDTO's Init on it. After this call Data is never null.
        /// </summary>
        internal static RestNoOperationReplyDTO Init(this RestNoOperationReplyDTO dto) {
            if (dto == null) {
                dto = new RestNoOperationReplyDTO ();
            }
            dto.ResponseStatus = false;
            // Init is called as a static method on a newly created object, so the null branch of
            // the nested Init is never taken from here.
            dto.Data = Init(new NoOperationStateDTO ());
            return dto;
        }

        /// <summary>
        /// Data is copied through the NoOperationStateDTO overload. If the source's Data is null,
        /// the clone's Data is also null, not an initialised object.
        /// </summary>
        internal static RestNoOperationReplyDTO Clone(RestNoOperationReplyDTO src) {
            if (src == null) {
                return null;
            }
            RestNoOperationReplyDTO clone = new RestNoOperationReplyDTO();
            clone.ResponseStatus = Clone(src.ResponseStatus);
            clone.Data = Clone(src.Data);
            return clone;
        }
        /// <summary>
        /// Clones each reply in order. A null entry stays null in the copy.
        /// </summary>
        internal static RestNoOperationReplyListDTO Clone(RestNoOperationReplyListDTO src) {
            if (src == null) {
                return null;
            }
            RestNoOperationReplyListDTO clone = new RestNoOperationReplyListDTO();
            foreach (RestNoOperationReplyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise RestNoOperationReplyDTO.Equals
        /// decides.
        /// </summary>
        internal static bool Equals(RestNoOperationReplyDTO a, RestNoOperationReplyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of reply lists.
        /// </summary>
        internal static bool Equals(RestNoOperationReplyListDTO a, RestNoOperationReplyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region DrawerInOutDTO 
        /// <summary>
        /// Resets a drawer movement: empty identity and payment fields, zero amounts in decimal,
        /// the smallest DateTime as terminal time, and IsOverwrite false.
        /// </summary>
        internal static DrawerInOutDTO Init(this DrawerInOutDTO dto) {
            if (dto == null) {
                dto = new DrawerInOutDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.TerminalName = string.Empty;
            dto.TerminalDateTime = DateTime.MinValue;
            dto.OperatorId = 0;
            dto.OperatorName = string.Empty;
            dto.DrawerId = string.Empty;
            dto.DrawerName = string.Empty;
            dto.PaymentId = string.Empty;
            dto.PaymentName = string.Empty;
            dto.Amount = 0.0m;
            dto.ForeignCurrencyAmount = 0.0m;
            dto.ForeignCurrencyISO = string.Empty;
            dto.IsOverwrite = false;
            return dto;
        }

        /// <summary>
        /// Flat copy of fourteen properties. None of them is a nested DTO, so source and clone
        /// share no mutable object through them.
        /// </summary>
        internal static DrawerInOutDTO Clone(DrawerInOutDTO src) {
            if (src == null) {
                return null;
            }
            DrawerInOutDTO clone = new DrawerInOutDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.TerminalName = Clone(src.TerminalName);
            clone.TerminalDateTime = Clone(src.TerminalDateTime);
            clone.OperatorId = Clone(src.OperatorId);
            clone.OperatorName = Clone(src.OperatorName);
            clone.DrawerId = Clone(src.DrawerId);
            clone.DrawerName = Clone(src.DrawerName);
            clone.PaymentId = Clone(src.PaymentId);
            clone.PaymentName = Clone(src.PaymentName);
            clone.Amount = Clone(src.Amount);
            clone.ForeignCurrencyAmount = Clone(src.ForeignCurrencyAmount);
            clone.ForeignCurrencyISO = Clone(src.ForeignCurrencyISO);
            clone.IsOverwrite = Clone(src.IsOverwrite);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static DrawerInOutListDTO Clone(DrawerInOutListDTO src) {
            if (src == null) {
                return null;
            }
            DrawerInOutListDTO clone = new DrawerInOutListDTO();
            foreach (DrawerInOutDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For two non-null values, DrawerInOutDTO.Equals decides.
        /// </summary>
        internal static bool Equals(DrawerInOutDTO a, DrawerInOutDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware list comparison.
        /// </summary>
        internal static bool Equals(DrawerInOutListDTO a, DrawerInOutListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region DiscountLineDTO 
        /// <summary>
        /// A discount starts with empty id, name and type, a zero grouping value and a decimal zero
        /// amount.
        /// </summary>
        internal static DiscountLineDTO Init(this DiscountLineDTO dto) {
            if (dto == null) {
                dto = new DiscountLineDTO ();
            }
            dto.DiscountId = string.Empty;
            dto.DiscountName = string.Empty;
            dto.DiscountType = string.Empty;
            dto.DiscountGrouping = 0;
            dto.DiscountAmount = 0.0m;
            return dto;
        }

        /// <summary>
        /// Flat copy of five properties. It is reached from ProductLineDTO.Clone through the
        /// discount list.
        /// </summary>
        internal static DiscountLineDTO Clone(DiscountLineDTO src) {
            if (src == null) {
                return null;
            }
            DiscountLineDTO clone = new DiscountLineDTO();
            clone.DiscountId = Clone(src.DiscountId);
            clone.DiscountName = Clone(src.DiscountName);
            clone.DiscountType = Clone(src.DiscountType);
            clone.DiscountGrouping = Clone(src.DiscountGrouping);
            clone.DiscountAmount = Clone(src.DiscountAmount);
            return clone;
        }
        /// <summary>
        /// Called for each product line's DiscountLines. Each discount becomes a new object, and a
        /// null entry stays null.
        /// </summary>
        internal static DiscountLineListDTO Clone(DiscountLineListDTO src) {
            if (src == null) {
                return null;
            }
            DiscountLineListDTO clone = new DiscountLineListDTO();
            foreach (DiscountLineDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise DiscountLineDTO.Equals decides.
        /// </summary>
        internal static bool Equals(DiscountLineDTO a, DiscountLineDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of discount lists.
        /// </summary>
        internal static bool Equals(DiscountLineListDTO a, DiscountLineListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ClientKeyServerDTO 
        /// <summary>
        /// A server entry starts with an empty name and its own empty address list.
        /// </summary>
        internal static ClientKeyServerDTO Init(this ClientKeyServerDTO dto) {
            if (dto == null) {
                dto = new ClientKeyServerDTO ();
            }
            dto.ServerName = string.Empty;
            dto.Addresses = new ClientKeyServerAddressListDTO ();
            return dto;
        }

        /// <summary>
        /// Addresses goes through the ClientKeyServerAddressListDTO overload, so every address
        /// entry in the clone is a new object.
        /// </summary>
        internal static ClientKeyServerDTO Clone(ClientKeyServerDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyServerDTO clone = new ClientKeyServerDTO();
            clone.ServerName = Clone(src.ServerName);
            clone.Addresses = Clone(src.Addresses);
            return clone;
        }
        /// <summary>
        /// Called by ClientKeyDTO.Clone for Servers. It is the middle level of the three-level key
        /// copy: key, then servers, then addresses.
        /// </summary>
        internal static ClientKeyServerListDTO Clone(ClientKeyServerListDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyServerListDTO clone = new ClientKeyServerListDTO();
            foreach (ClientKeyServerDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null servers, ClientKeyServerDTO.Equals decides.
        /// </summary>
        internal static bool Equals(ClientKeyServerDTO a, ClientKeyServerDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of server lists.
        /// </summary>
        internal static bool Equals(ClientKeyServerListDTO a, ClientKeyServerListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ClientKeyServerAddressDTO 
        /// <summary>
        /// Resets an address: empty address and type strings, and a zero port.
        /// </summary>
        internal static ClientKeyServerAddressDTO Init(this ClientKeyServerAddressDTO dto) {
            if (dto == null) {
                dto = new ClientKeyServerAddressDTO ();
            }
            dto.Address = string.Empty;
            dto.AddressType = string.Empty;
            dto.Port = 0;
            return dto;
        }

        /// <summary>
        /// Flat copy of three value properties.
        /// </summary>
        internal static ClientKeyServerAddressDTO Clone(ClientKeyServerAddressDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyServerAddressDTO clone = new ClientKeyServerAddressDTO();
            clone.Address = Clone(src.Address);
            clone.AddressType = Clone(src.AddressType);
            clone.Port = Clone(src.Port);
            return clone;
        }
        /// <summary>
        /// Innermost list of the key copy. The order of addresses is kept as enumerated.
        /// </summary>
        internal static ClientKeyServerAddressListDTO Clone(ClientKeyServerAddressListDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyServerAddressListDTO clone = new ClientKeyServerAddressListDTO();
            foreach (ClientKeyServerAddressDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise ClientKeyServerAddressDTO.Equals
        /// decides.
        /// </summary>
        internal static bool Equals(ClientKeyServerAddressDTO a, ClientKeyServerAddressDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of address lists.
        /// </summary>
        internal static bool Equals(ClientKeyServerAddressListDTO a, ClientKeyServerAddressListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestErrorReplyDTO 
        /// <summary>
        /// Same shape as the string reply without Data: status false and a new empty error list.
        /// </summary>
        internal static RestErrorReplyDTO Init(this RestErrorReplyDTO dto) {
            if (dto == null) {
                dto = new RestErrorReplyDTO ();
            }
            dto.ResponseStatus = false;
            dto.Errors = new RestErrorListDTO ();
            return dto;
        }

        /// <summary>
        /// Errors is deep-copied through the RestErrorListDTO overload, so the clone's error
        /// entries are new objects.
        /// </summary>
        internal static RestErrorReplyDTO Clone(RestErrorReplyDTO src) {
            if (src == null) {
                return null;
            }
            RestErrorReplyDTO clone = new RestErrorReplyDTO();
            clone.ResponseStatus = Clone(src.ResponseStatus);
            clone.Errors = Clone(src.Errors);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static RestErrorReplyListDTO Clone(RestErrorReplyListDTO src) {
            if (src == null) {
                return null;
            }
            RestErrorReplyListDTO clone = new RestErrorReplyListDTO();
            foreach (RestErrorReplyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null replies, RestErrorReplyDTO.Equals decides.
        /// </summary>
        internal static bool Equals(RestErrorReplyDTO a, RestErrorReplyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of error-reply lists.
        /// </summary>
        internal static bool Equals(RestErrorReplyListDTO a, RestErrorReplyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ClockOnOffDTO 
        /// <summary>
        /// Resets a clocking request: empty identity and text fields, zero counters, the smallest
        /// DateTime as transaction time, and all four float VAT rates at 0.0f.
        /// </summary>
        internal static ClockOnOffDTO Init(this ClockOnOffDTO dto) {
            if (dto == null) {
                dto = new ClockOnOffDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.TerminalName = string.Empty;
            dto.TransactionNumber = 0;
            dto.TransactionDateTime = DateTime.MinValue;
            dto.OperatorId = 0;
            dto.OperatorName = string.Empty;
            dto.ClockingType = string.Empty;
            dto.VatRateA = 0.0f;
            dto.VatRateB = 0.0f;
            dto.VatRateC = 0.0f;
            dto.VatRateD = 0.0f;
            return dto;
        }

        /// <summary>
        /// Flat copy of twelve properties. It has no list, unlike the reply type ClockedOnOffDTO,
        /// which carries VatSplit.
        /// </summary>
        internal static ClockOnOffDTO Clone(ClockOnOffDTO src) {
            if (src == null) {
                return null;
            }
            ClockOnOffDTO clone = new ClockOnOffDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.TerminalName = Clone(src.TerminalName);
            clone.TransactionNumber = Clone(src.TransactionNumber);
            clone.TransactionDateTime = Clone(src.TransactionDateTime);
            clone.OperatorId = Clone(src.OperatorId);
            clone.OperatorName = Clone(src.OperatorName);
            clone.ClockingType = Clone(src.ClockingType);
            clone.VatRateA = Clone(src.VatRateA);
            clone.VatRateB = Clone(src.VatRateB);
            clone.VatRateC = Clone(src.VatRateC);
            clone.VatRateD = Clone(src.VatRateD);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static ClockOnOffListDTO Clone(ClockOnOffListDTO src) {
            if (src == null) {
                return null;
            }
            ClockOnOffListDTO clone = new ClockOnOffListDTO();
            foreach (ClockOnOffDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise ClockOnOffDTO.Equals decides.
        /// </summary>
        internal static bool Equals(ClockOnOffDTO a, ClockOnOffDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of clocking request lists.
        /// </summary>
        internal static bool Equals(ClockOnOffListDTO a, ClockOnOffListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestClockOnOffReplyDTO 
        /// <summary>
        /// The reply's Data is a ClockedOnOffDTO, not the request type ClockOnOffDTO. It is built
        /// and reset through that type's own Init.
        /// </summary>
        internal static RestClockOnOffReplyDTO Init(this RestClockOnOffReplyDTO dto) {
            if (dto == null) {
                dto = new RestClockOnOffReplyDTO ();
            }
            dto.ResponseStatus = false;
            dto.Data = Init(new ClockedOnOffDTO ());
            return dto;
        }

        /// <summary>
        /// Data is cloned through the ClockedOnOffDTO overload, which also copies its VatSplit
        /// lines into new objects.
        /// </summary>
        internal static RestClockOnOffReplyDTO Clone(RestClockOnOffReplyDTO src) {
            if (src == null) {
                return null;
            }
            RestClockOnOffReplyDTO clone = new RestClockOnOffReplyDTO();
            clone.ResponseStatus = Clone(src.ResponseStatus);
            clone.Data = Clone(src.Data);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static RestClockOnOffReplyListDTO Clone(RestClockOnOffReplyListDTO src) {
            if (src == null) {
                return null;
            }
            RestClockOnOffReplyListDTO clone = new RestClockOnOffReplyListDTO();
            foreach (RestClockOnOffReplyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null replies, RestClockOnOffReplyDTO.Equals decides.
        /// </summary>
        internal static bool Equals(RestClockOnOffReplyDTO a, RestClockOnOffReplyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of reply lists.
        /// </summary>
        internal static bool Equals(RestClockOnOffReplyListDTO a, RestClockOnOffReplyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestHashAndSignReplyDTO 
        /// <summary>
        /// Data is a HashedAndSignedDTO reset by the Init at the top of this class. Its VatSplit is
        /// therefore an empty list and all its strings are empty.
        /// </summary>
        internal static RestHashAndSignReplyDTO Init(this RestHashAndSignReplyDTO dto) {
            if (dto == null) {
                dto = new RestHashAndSignReplyDTO ();
            }
            dto.ResponseStatus = false;
            dto.Data = Init(new HashedAndSignedDTO ());
            return dto;
        }

        /// <summary>
        /// Data is copied through the HashedAndSignedDTO overload. A null Data stays null, and a
        /// non-null one gets new VatSplit lines.
        /// </summary>
        internal static RestHashAndSignReplyDTO Clone(RestHashAndSignReplyDTO src) {
            if (src == null) {
                return null;
            }
            RestHashAndSignReplyDTO clone = new RestHashAndSignReplyDTO();
            clone.ResponseStatus = Clone(src.ResponseStatus);
            clone.Data = Clone(src.Data);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static RestHashAndSignReplyListDTO Clone(RestHashAndSignReplyListDTO src) {
            if (src == null) {
                return null;
            }
            RestHashAndSignReplyListDTO clone = new RestHashAndSignReplyListDTO();
            foreach (RestHashAndSignReplyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise RestHashAndSignReplyDTO.Equals
        /// decides.
        /// </summary>
        internal static bool Equals(RestHashAndSignReplyDTO a, RestHashAndSignReplyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of hash-and-sign reply lists.
        /// </summary>
        internal static bool Equals(RestHashAndSignReplyListDTO a, RestHashAndSignReplyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region OpenDrawerDTO 
        /// <summary>
        /// Resets an open-drawer request: empty identity and drawer fields, a zero operator id, and
        /// the smallest DateTime as terminal time.
        /// </summary>
        internal static OpenDrawerDTO Init(this OpenDrawerDTO dto) {
            if (dto == null) {
                dto = new OpenDrawerDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.TerminalName = string.Empty;
            dto.TerminalDateTime = DateTime.MinValue;
            dto.OperatorId = 0;
            dto.OperatorName = string.Empty;
            dto.DrawerId = string.Empty;
            dto.DrawerName = string.Empty;
            return dto;
        }

        /// <summary>
        /// Flat copy of eight properties with no nested objects.
        /// </summary>
        internal static OpenDrawerDTO Clone(OpenDrawerDTO src) {
            if (src == null) {
                return null;
            }
            OpenDrawerDTO clone = new OpenDrawerDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.TerminalName = Clone(src.TerminalName);
            clone.TerminalDateTime = Clone(src.TerminalDateTime);
            clone.OperatorId = Clone(src.OperatorId);
            clone.OperatorName = Clone(src.OperatorName);
            clone.DrawerId = Clone(src.DrawerId);
            clone.DrawerName = Clone(src.DrawerName);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static OpenDrawerListDTO Clone(OpenDrawerListDTO src) {
            if (src == null) {
                return null;
            }
            OpenDrawerListDTO clone = new OpenDrawerListDTO();
            foreach (OpenDrawerDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null values, OpenDrawerDTO.Equals decides.
        /// </summary>
        internal static bool Equals(OpenDrawerDTO a, OpenDrawerDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of open-drawer lists.
        /// </summary>
        internal static bool Equals(OpenDrawerListDTO a, OpenDrawerListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region NoOperationStateDTO 
        /// <summary>
        /// Resets the state payload used as Data in RestNoOperationReplyDTO. Its strings become
        /// empty and FDMMemory90 becomes false.
        /// </summary>
        internal static NoOperationStateDTO Init(this NoOperationStateDTO dto) {
            if (dto == null) {
                dto = new NoOperationStateDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.FDMSerialNumber = string.Empty;
            dto.FDMMemory90 = false;
            dto.VSCIdentificationNumber = string.Empty;
            return dto;
        }

        /// <summary>
        /// Flat copy of five properties. It is called from RestNoOperationReplyDTO.Clone for Data.
        /// </summary>
        internal static NoOperationStateDTO Clone(NoOperationStateDTO src) {
            if (src == null) {
                return null;
            }
            NoOperationStateDTO clone = new NoOperationStateDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.FDMSerialNumber = Clone(src.FDMSerialNumber);
            clone.FDMMemory90 = Clone(src.FDMMemory90);
            clone.VSCIdentificationNumber = Clone(src.VSCIdentificationNumber);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static NoOperationStateListDTO Clone(NoOperationStateListDTO src) {
            if (src == null) {
                return null;
            }
            NoOperationStateListDTO clone = new NoOperationStateListDTO();
            foreach (NoOperationStateDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise NoOperationStateDTO.Equals
        /// decides.
        /// </summary>
        internal static bool Equals(NoOperationStateDTO a, NoOperationStateDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of state lists.
        /// </summary>
        internal static bool Equals(NoOperationStateListDTO a, NoOperationStateListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region NoOperationDTO 
        /// <summary>
        /// Resets the small no-operation request: three empty strings and the smallest DateTime as
        /// terminal time.
        /// </summary>
        internal static NoOperationDTO Init(this NoOperationDTO dto) {
            if (dto == null) {
                dto = new NoOperationDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.TerminalName = string.Empty;
            dto.TerminalDateTime = DateTime.MinValue;
            return dto;
        }

        /// <summary>
        /// Flat copy of four properties.
        /// </summary>
        internal static NoOperationDTO Clone(NoOperationDTO src) {
            if (src == null) {
                return null;
            }
            NoOperationDTO clone = new NoOperationDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.TerminalName = Clone(src.TerminalName);
            clone.TerminalDateTime = Clone(src.TerminalDateTime);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static NoOperationListDTO Clone(NoOperationListDTO src) {
            if (src == null) {
                return null;
            }
            NoOperationListDTO clone = new NoOperationListDTO();
            foreach (NoOperationDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null values, NoOperationDTO.Equals decides.
        /// </summary>
        internal static bool Equals(NoOperationDTO a, NoOperationDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of no-operation lists.
        /// </summary>
        internal static bool Equals(NoOperationListDTO a, NoOperationListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ClockedOnOffDTO 
        /// <summary>
        /// Resets the same fields as HashedAndSignedDTO.Init plus PluDescription and PluVatRateId,
        /// sixteen properties in all. Keeping both Init methods in step is manual.
        /// </summary>
        internal static ClockedOnOffDTO Init(this ClockedOnOffDTO dto) {
            if (dto == null) {
                dto = new ClockedOnOffDTO ();
            }
            dto.POSSerialNumber = string.Empty;
            dto.TerminalId = string.Empty;
            dto.OperatorId = 0;
            dto.TransactionNumber = 0;
            dto.TransactionDateTime = DateTime.MinValue;
            dto.FDMSerialNumber = string.Empty;
            // A new empty VatSplit list, as in the hashed-and-signed reply.
            dto.VatSplit = new VatSplitLineListDTO ();
            dto.VSCIdentificationNumber = string.Empty;
            dto.SignedDateTime = DateTime.MinValue;
            dto.PluHash = string.Empty;
            dto.PluDescription = string.Empty;
            dto.PluVatRateId = string.Empty;
            dto.EventLabel = string.Empty;
            dto.EventTicketCounter = 0;
            dto.TotalTicketCounter = 0;
            dto.Signature = string.Empty;
            return dto;
        }

        /// <summary>
        /// Deep copy of sixteen properties. VatSplit is the only one that recurses, through the
        /// VatSplitLineListDTO overload.
        /// </summary>
        internal static ClockedOnOffDTO Clone(ClockedOnOffDTO src) {
            if (src == null) {
                return null;
            }
            ClockedOnOffDTO clone = new ClockedOnOffDTO();
            clone.POSSerialNumber = Clone(src.POSSerialNumber);
            clone.TerminalId = Clone(src.TerminalId);
            clone.OperatorId = Clone(src.OperatorId);
            clone.TransactionNumber = Clone(src.TransactionNumber);
            clone.TransactionDateTime = Clone(src.TransactionDateTime);
            clone.FDMSerialNumber = Clone(src.FDMSerialNumber);
            clone.VatSplit = Clone(src.VatSplit);
            clone.VSCIdentificationNumber = Clone(src.VSCIdentificationNumber);
            clone.SignedDateTime = Clone(src.SignedDateTime);
            clone.PluHash = Clone(src.PluHash);
            clone.PluDescription = Clone(src.PluDescription);
            clone.PluVatRateId = Clone(src.PluVatRateId);
            clone.EventLabel = Clone(src.EventLabel);
            clone.EventTicketCounter = Clone(src.EventTicketCounter);
            clone.TotalTicketCounter = Clone(src.TotalTicketCounter);
            clone.Signature = Clone(src.Signature);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static ClockedOnOffListDTO Clone(ClockedOnOffListDTO src) {
            if (src == null) {
                return null;
            }
            ClockedOnOffListDTO clone = new ClockedOnOffListDTO();
            foreach (ClockedOnOffDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise ClockedOnOffDTO.Equals decides.
        /// </summary>
        internal static bool Equals(ClockedOnOffDTO a, ClockedOnOffDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of clocked reply lists.
        /// </summary>
        internal static bool Equals(ClockedOnOffListDTO a, ClockedOnOffListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestRedirectDTO 
        /// <summary>
        /// Resets a redirect to an empty server name and an empty code.
        /// </summary>
        internal static RestRedirectDTO Init(this RestRedirectDTO dto) {
            if (dto == null) {
                dto = new RestRedirectDTO ();
            }
            dto.ServerName = string.Empty;
            dto.RedirectCode = string.Empty;
            return dto;
        }

        /// <summary>
        /// Flat copy of two string properties.
        /// </summary>
        internal static RestRedirectDTO Clone(RestRedirectDTO src) {
            if (src == null) {
                return null;
            }
            RestRedirectDTO clone = new RestRedirectDTO();
            clone.ServerName = Clone(src.ServerName);
            clone.RedirectCode = Clone(src.RedirectCode);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static RestRedirectListDTO Clone(RestRedirectListDTO src) {
            if (src == null) {
                return null;
            }
            RestRedirectListDTO clone = new RestRedirectListDTO();
            foreach (RestRedirectDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null values, RestRedirectDTO.Equals decides.
        /// </summary>
        internal static bool Equals(RestRedirectDTO a, RestRedirectDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of redirect lists.
        /// </summary>
        internal static bool Equals(RestRedirectListDTO a, RestRedirectListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region RestErrorDTO 
        /// <summary>
        /// Resets an error entry to an empty message and a zero code.
        /// </summary>
        internal static RestErrorDTO Init(this RestErrorDTO dto) {
            if (dto == null) {
                dto = new RestErrorDTO ();
            }
            dto.Message = string.Empty;
            dto.Code = 0;
            return dto;
        }

        /// <summary>
        /// Flat copy of message and code.
        /// </summary>
        internal static RestErrorDTO Clone(RestErrorDTO src) {
            if (src == null) {
                return null;
            }
            RestErrorDTO clone = new RestErrorDTO();
            clone.Message = Clone(src.Message);
            clone.Code = Clone(src.Code);
            return clone;
        }
        /// <summary>
        /// Shared by the string-reply and error-reply clones for their Errors property. Each error
        /// becomes a new object, and a null entry stays null.
        /// </summary>
        internal static RestErrorListDTO Clone(RestErrorListDTO src) {
            if (src == null) {
                return null;
            }
            RestErrorListDTO clone = new RestErrorListDTO();
            foreach (RestErrorDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise RestErrorDTO.Equals decides.
        /// </summary>
        internal static bool Equals(RestErrorDTO a, RestErrorDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of error lists, with null and empty counting as different.
        /// </summary>
        internal static bool Equals(RestErrorListDTO a, RestErrorListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion
        #region ClientKeyDTO 
        /// <summary>
        /// Resets a client key: empty GUID and salt strings, the smallest DateTime as creation
        /// time, and a new empty server list.
        /// </summary>
        internal static ClientKeyDTO Init(this ClientKeyDTO dto) {
            if (dto == null) {
                dto = new ClientKeyDTO ();
            }
            dto.KeyFileGUID = string.Empty;
            dto.CreationUTC = DateTime.MinValue;
            dto.FDMAuthorizationSalt = string.Empty;
            dto.Servers = new ClientKeyServerListDTO ();
            return dto;
        }

        /// <summary>
        /// Deepest copy in this class. Servers goes to ClientKeyServerListDTO, each server goes to
        /// ClientKeyServerDTO.Clone, and each server's Addresses goes to the address list overload.
        /// A key with 2 servers of 3 addresses each gives 1 server list, 2 servers, 2 address lists
        /// and 6 addresses, all new.
        /// </summary>
        internal static ClientKeyDTO Clone(ClientKeyDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyDTO clone = new ClientKeyDTO();
            clone.KeyFileGUID = Clone(src.KeyFileGUID);
            clone.CreationUTC = Clone(src.CreationUTC);
            clone.FDMAuthorizationSalt = Clone(src.FDMAuthorizationSalt);
            clone.Servers = Clone(src.Servers);
            return clone;
        }
        /// <summary>
        /// List copy preserving order, count and null entries.
        /// </summary>
        internal static ClientKeyListDTO Clone(ClientKeyListDTO src) {
            if (src == null) {
                return null;
            }
            ClientKeyListDTO clone = new ClientKeyListDTO();
            foreach (ClientKeyDTO item in src) {
                clone.Add(Clone(item));
            }
            return clone;
        }

        /// <summary>
        /// Null-aware comparison. For non-null keys, ClientKeyDTO.Equals decides.
        /// </summary>
        internal static bool Equals(ClientKeyDTO a, ClientKeyDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        /// <summary>
        /// Null-aware comparison of key lists.
        /// </summary>
        internal static bool Equals(ClientKeyListDTO a, ClientKeyListDTO b) {
            if (a == null && b == null) {
                return true;
            }
            if (a == null || b == null) {
                return false;
            }
            return a.Equals(b);
        }
        #endregion

        /// <summary>
        /// Returns the same reference, including null. .NET strings are immutable, so two DTOs
        /// sharing one string cannot see each other's later assignments.
        /// </summary>
        private static string Clone(string src) {
            return src;
        }

        /// <summary>
        /// This and the numeric, char-free value overloads below simply return their argument.
        /// Passing a value type already copies it, and these overloads let every property line in
        /// the DTO Clone methods call Clone whatever the property's type.
        /// </summary>
        private static bool Clone(bool src) {
            return src;
        }

        private static decimal Clone(decimal src) {
            return src;
        }

        /// <summary>
        /// Like the float overload, it returns the value unchanged, so special values such as NaN
        /// or infinity pass through as they are.
        /// </summary>
        private static double Clone(double src) {
            return src;
        }

        private static float Clone(float src) {
            return src;
        }

        private static byte Clone(byte src) {
            return src;
        }

        /// <summary>
        /// Unlike the string overload, this one allocates a new array of the same length and copies
        /// each byte, so later writes to either array do not affect the other. Null returns null,
        /// and a zero-length array gives a new zero-length array.
        /// </summary>
        private static byte[] Clone(byte[] src) {
            if (src == null) {
                return src;
            }
            byte[] clone = new byte[src.Length];
            // An index loop copying one byte at a time. It produces the same result as Array.Copy
            // over the whole length.
            for (int i = 0; i < src.Length; ++i) {
                clone[i] = src[i];
            }
            return clone;
        }

        private static short Clone(short src) {
            return src;
        }

        private static int Clone(int src) {
            return src;
        }

        private static long Clone(long src) {
            return src;
        }

        /// <summary>
        /// DateTime is a value type, so the returned value keeps the same ticks and Kind as the
        /// source.
        /// </summary>
        private static DateTime Clone(DateTime src) {
            return src;
        }

        /// <summary>
        /// Has no null check of its own, unlike the DTO overloads. What happens with a null or
        /// malformed RawJSON is decided inside RawJSON.FromRawJSON.
        /// </summary>
        private static RawJSON Clone(RawJSON src) {
            return RawJSON.FromRawJSON(src);
        }
    }
}
