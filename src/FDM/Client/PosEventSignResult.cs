/*
 * Wraps the server's answer to a sign request, for a POS event or a clock on/off event, in the
 * form POS code and COM clients read. Two constructors take an error reply and fill the errors;
 * two take a successful reply and fill the signature, VAT split and printing mode. All four also
 * keep the event and the reply's JSON, and a clock event is first turned into a PosEvent. Once
 * built, the fields are only read.
 */
using System;
using System.Linq;
using System.Text;
using FDM.JSON;
using FDM.DTO;
using FDM.Client.COMInterface;

namespace FDM.Client
{
    /// <summary>
    /// Result of signing (for a pos event or clock event).
    /// </summary>
    [System.Runtime.InteropServices.Guid("D51EAA5C-E0D6-4AA0-9038-54852B7C5599")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("FDM.Client.PosEventSignResult")]
    public sealed class PosEventSignResult : IPosEventSignResult
    {
        /// <summary>
        /// Fields start in the not-clocking, printing-forbidden state, but every constructor still
        /// sets each field itself.
        /// </summary>
        private VATReceiptPrintingModes printVatReceipt = VATReceiptPrintingModes.Forbidden;
        private PosEvent posevent = null;
        private VATSplit[] vatsplit = null;
        private Error[] errors = null;
        private string json = null;
        private ReceiptSignature signature = null;
        /// <summary>
        /// ClockingTypes.Unknown marks a result that did not come from a clock event, and
        /// IsClocking tests exactly that.
        /// </summary>
        private ClockingTypes clockingtype = ClockingTypes.Unknown;

        /// <summary>
        /// constructor for non-clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(PosEvent Event, RestErrorReplyDTO Reply)
        {
            posevent = Event;

            clockingtype = ClockingTypes.Unknown; // no clocking

            printVatReceipt = VATReceiptPrintingModes.Forbidden;

            // Errors are copied only when the reply reports failure and lists at least one;
            // otherwise an empty array is stored. Either way errors is non-null, so HasErrors is
            // true for every result from this constructor, including one built from a null reply.
            if (Reply != null && !Reply.ResponseStatus && Reply.Errors != null && Reply.Errors.Count != 0)
            {
                errors = new Error[Reply.Errors.Count];
                for (int i = 0; i < Reply.Errors.Count; i++) errors[i] = new Error(Reply.Errors[i]);
            }
            else
            {
                errors = new Error[0];
            }

            signature = null;

            vatsplit = null;

            // The reply's JSON is captured once here, and ToString returns it later instead of
            // describing the event.
            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(ClockOnOffEvent Event, RestErrorReplyDTO Reply)
        {
            // A clock event carries no PosEvent, so one is built from its identity, terminal and
            // VAT rate fields, with no product lines and fixed flags: finalized, not refund, not
            // training, drawer closed.
            posevent = new PosEvent(Event.POSSerialNumber, Event.OperatorId, Event.OperatorName, Event.TransactionNumber, Event.TransactionDateTime);
            posevent.TerminalId = Event.TerminalId;
            posevent.TerminalName = Event.TerminalName;
            posevent.SetVatRate(Event.VatRateA, Event.VatRateB, Event.VatRateC, Event.VatRateD);
            posevent.IsFinalized = true;
            posevent.IsRefund = false;
            posevent.IsTrainingMode = false;
            posevent.DrawerOpen = false;

            clockingtype = Event.ClockingType;

            printVatReceipt = VATReceiptPrintingModes.Forbidden;

            // Same error handling as the PosEvent error constructor.
            if (Reply != null && !Reply.ResponseStatus && Reply.Errors != null && Reply.Errors.Count != 0)
            {
                errors = new Error[Reply.Errors.Count];
                for (int i = 0; i < Reply.Errors.Count; i++) errors[i] = new Error(Reply.Errors[i]);
            }
            else
            {
                errors = new Error[0];
            }

            signature = null;

            vatsplit = null;

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for non-clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        internal PosEventSignResult(PosEvent Event, RestHashAndSignReplyDTO Reply, bool PossibleDuplicate)
        {
            // Reply and Reply.Data are dereferenced without a check, so both must be non-null.
            posevent = Event;

            clockingtype = ClockingTypes.Unknown; // no clocking

            // this printing
            switch (EventType.Convert(Reply.Data.EventLabel))
            {
                // Only NS and NR labels allow a VAT receipt: mandatory normally, a duplicate
                // warning when PossibleDuplicate is set; any other label forbids printing.
                case EventTypes.NS:
                case EventTypes.NR:
                    if (PossibleDuplicate)
                    {
                        printVatReceipt = VATReceiptPrintingModes.WarningPossibleDuplicate;
                    }
                    else
                    {
                        printVatReceipt = VATReceiptPrintingModes.Mandatory;
                    }
                    break;
                default:
                    printVatReceipt = VATReceiptPrintingModes.Forbidden;
                    break;
            }

            // A null errors array is what makes HasErrors false for a successful result, so Errors
            // returns null here.
            errors = null;

            signature = new ReceiptSignature(Reply.Data);

            vatsplit = FDM.Client.VATSplit.Create(Reply.Data.VatSplit);

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// constructor for clocking events
        /// </summary>
        /// <param name="Event"></param>
        /// <param name="Reply"></param>
        /// <param name="PossibleDuplicate"></param>
        internal PosEventSignResult(ClockOnOffEvent Event, RestClockOnOffReplyDTO Reply, bool PossibleDuplicate)
        {
            // As in the clock error constructor, a PosEvent is built from the clock event's
            // fields, but its flags are then derived from the reply's event label.
            posevent = new PosEvent(Event.POSSerialNumber, Event.OperatorId, Event.OperatorName, Event.TransactionNumber, Event.TransactionDateTime);
            posevent.TerminalId = Event.TerminalId;
            posevent.TerminalName = Event.TerminalName;
            posevent.SetVatRate(Event.VatRateA, Event.VatRateB, Event.VatRateC, Event.VatRateD);
            // The reply's PLU description, passed twice, and its PLU VAT rate id become the
            // event's single product line.
            posevent.Products.Add(new ProductLine(Reply.Data.PluDescription, Reply.Data.PluDescription, 1, 0, Reply.Data.PluVatRateId));

            // Two spaces are appended so Substring(1, 1) works on labels shorter than two
            // characters, and a null label becomes blank. Label NR gives finalized and refund; a
            // one-letter T gives training only; null gives all false.
            string eventlabel = Reply.Data.EventLabel + "  "; // add some padding...
            posevent.IsFinalized = eventlabel.StartsWith("N");
            posevent.IsRefund = eventlabel.Substring(1, 1) == "R";
            posevent.IsTrainingMode = eventlabel.StartsWith("T");
            posevent.DrawerOpen = false;

            clockingtype = Event.ClockingType;

            // this printing
            switch (EventType.Convert(Reply.Data.EventLabel))
            {
                // Same printing rule as the PosEvent constructor, keyed on the reply's label.
                case EventTypes.NS:
                case EventTypes.NR:
                    if (PossibleDuplicate)
                    {
                        printVatReceipt = VATReceiptPrintingModes.WarningPossibleDuplicate;
                    }
                    else
                    {
                        printVatReceipt = VATReceiptPrintingModes.Mandatory;
                    }
                    break;
                default:
                    printVatReceipt = VATReceiptPrintingModes.Forbidden;
                    break;
            }

            errors = null;

            signature = new ReceiptSignature(Reply.Data);

            vatsplit = FDM.Client.VATSplit.Create(Reply.Data.VatSplit);

            json = FDM.JSON.Encoder.Encode(Reply);
        }

        /// <summary>
        /// determines printing options for the VAT receipt
        /// </summary>
        public VATReceiptPrintingModes VATReceiptPrintingMode { get { return printVatReceipt; } }

        /// <summary>
        /// VAT split info
        /// </summary>
        public VATSplit[] VATSplit { get { return vatsplit; } }

        /// <summary>
        /// Conveniency method to get total of split taxable amounts
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalTaxableAmount()
        {
            // Error results have no split, so both totals return 0; otherwise the amounts are
            // added, e.g. splits of 10.00 and 2.10 give 12.10.
            if (null == vatsplit || 0 == vatsplit.Length) return 0;
            decimal total = 0;
            foreach (VATSplit split in vatsplit) total += split.TaxableAmount;
            return total;
        }

        /// <summary>
        /// Conveniency method to get total of split vat amounts
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalVATAmount()
        {
            if (null == vatsplit || 0 == vatsplit.Length) return 0;
            decimal total = 0;
            foreach (VATSplit split in vatsplit) total += split.VATAmount;
            return total;
        }

        /// <summary>
        /// pos event
        /// </summary>
        public PosEvent Event { get { return new PosEvent(posevent); } }

        /// <summary>
        /// errors
        /// </summary>
        public bool HasErrors { get { return (null != errors); } }

        /// <summary>
        /// errors
        /// </summary>
        public Error[] Errors
        {
            // Null for a successful result and possibly an empty array for a failed one, so check
            // HasErrors first.
            get { return errors; }
        }

        /// <summary>
        /// signature
        /// </summary>
        public bool HasSignature { get { return (null != signature); } }

        /// <summary>
        /// signature
        /// </summary>
        public ReceiptSignature Signature { get { return signature; } }

        /// <summary>
        /// clocking
        /// </summary>
        public bool IsClocking { get { return (ClockingTypes.Unknown != clockingtype); } }

        /// <summary>
        /// clocking type
        /// </summary>
        public ClockingTypes ClockingType { get { return clockingtype; } }

        /// <summary>
        /// DTO equality test
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            PosEventSignResult instance = obj as PosEventSignResult;
            if (instance == null) return false;

            // Each pair counts as equal when both sides are null or this side's Equals accepts the
            // other; errors compare element by element through Error's DTO equality. The VAT
            // split, clocking type and stored JSON are not compared.
            if ((null != this.signature && !this.signature.Equals(instance.signature)) || (null == this.signature && null != instance.signature)) return false;
            if ((null != this.posevent && !this.posevent.Equals(instance.posevent)) || (null == this.posevent && null != instance.posevent)) return false;
            if ((null != this.errors && (null == instance.errors || !this.errors.SequenceEqual(instance.errors))) || (null == this.errors && null != instance.errors)) return false;
            if (this.printVatReceipt != instance.printVatReceipt) return false;

            return true;
        }

        /// <summary>
        /// DTO hash code (not a good one)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash text is built from the same four parts Equals compares, in a fixed order,
            // with the printing mode appended by its enum name.
            StringBuilder sb = new StringBuilder();
            if (posevent != null) sb.Append(posevent.ToString());
            if (signature != null) sb.Append(signature.ToString());
            if (errors != null) foreach (Error err in errors) sb.Append(err.ToString());
            sb.Append(printVatReceipt);
            return sb.ToString().GetHashCode();
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return json;
        }

        /// <summary>
        /// string representation (in JSON)
        /// </summary>
        /// <returns></returns>
        public string ToString(bool Formatted)
        {
            if (!Formatted) return ToString();
            return Formatter.Format(ToString());
        }
    }
}
