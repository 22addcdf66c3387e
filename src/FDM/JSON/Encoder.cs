/*
 * Turns the DTO objects, strings and string arrays of the FDM namespace into compact JSON text
 * with no whitespace. Each public static Encode overload rejects a null argument, creates a fresh
 * private Encoder and hands the value to the matching private WriteValue overload. The DTO writers
 * emit their properties as name/value pairs and call back into WriteValue for nested DTOs, lists
 * and primitives. All output goes into one StringBuilder. The sep field carries the punctuation
 * owed before the next token, so every writer must go through the Begin/End, WriteName and
 * WriteValue helpers to keep commas and colons right. The finished text is read back through the
 * private ToString.
 */
using System;
using System.Text;
using System.Globalization;

using FDM;
using FDM.DTO;
using FDM.JSON;

namespace FDM.JSON
{
    /// <summary>
    /// Instances exist only inside the static Encode methods, because the constructor is private.
    /// Each instance builds exactly one JSON document and is then dropped, so sb and sep never
    /// carry over from one Encode call to the next, and nothing is shared between threads.
    /// </summary>
    class Encoder
    {
        /// <summary>
        /// Receives every character of the document in write order, and nothing is ever removed
        /// from it. The text is only read back once, through the private ToString, after the
        /// top-level WriteValue call has returned.
        /// </summary>
        StringBuilder sb;
        /// <summary>
        /// Holds the text owed before the next name or value. It is empty at the very start and
        /// right after an opening bracket, a colon after a property name, and a comma after any
        /// completed value or closed container. For example, after BeginObject and WriteName("A")
        /// it holds a colon, so WriteValue(1) appends :1 and leaves a comma for the next name.
        /// </summary>
        string sep = "";

        #region encode public DTO's

        /// <summary>
        /// Encodes one HashedAndSignedDTO as a JSON object whose fourteen keys run from
        /// POSSerialNumber to Signature, in the order fixed by the matching private writer. A null
        /// argument throws ArgumentNullException naming DTO, whereas a null nested inside a DTO is
        /// written as the literal null.
        /// </summary>
        public static string Encode(HashedAndSignedDTO DTO)
        {
            // The check has to come before the private writer runs, because that writer would turn
            // a null DTO into the four characters null, and this method would hand that text back
            // as though it were an encoded object.
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            // A new instance starts with sep empty, so the top-level value is written with no
            // leading comma or colon.
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                // Returns the whole buffer, which holds exactly one JSON value because only one
                // top-level WriteValue call is made on this instance.
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns a JSON array with one object per element, in the list's enumeration order. An
        /// empty list gives [] and a null element gives null at its position, because the element
        /// writer handles nulls itself.
        /// </summary>
        public static string Encode(HashedAndSignedListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the keys ResponseStatus, Errors and Data, in that order. Errors
        /// and Data are encoded by whichever WriteValue overload matches their declared types.
        /// </summary>
        public static string Encode(RestStringReplyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Wraps the reply objects in brackets. Between elements the comma comes from sep, which
        /// EndObject leaves as a comma, so two replies come out as [{...},{...}] with no trailing
        /// comma.
        /// </summary>
        public static string Encode(RestStringReplyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with eight keys, from PaymentId through Reference. Numbers in it are
        /// formatted the same whatever the thread's culture, because the numeric writers pass the
        /// invariant culture.
        /// </summary>
        public static string Encode(PaymentLineDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Only the list itself is checked for null here. Its elements may be null and are then
        /// encoded as null inside the array.
        /// </summary>
        public static string Encode(PaymentLineListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes a HashAndSignDTO as the largest object in this class, with twenty-two keys. The
        /// ProductLines and PaymentLines values are nested inline through their own writers rather
        /// than being quoted as strings.
        /// </summary>
        public static string Encode(HashAndSignDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// A list of two HashAndSignDTO items yields [{...},{...}]. Each element's object is
        /// produced by the same writer that the single-item overload above uses, so the key order
        /// is identical.
        /// </summary>
        public static string Encode(HashAndSignListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with nine keys, from ProductGroupId to DiscountLines. The
        /// DiscountLines value sits as nested JSON inside the product line's braces.
        /// </summary>
        public static string Encode(ProductLineDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Produces an array of product-line objects. Because it starts from a new instance, the
        /// result is a standalone array and not a fragment of a larger HashAndSignDTO document.
        /// </summary>
        public static string Encode(ProductLineListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the five keys VatRateId, VatRate, TaxableAmount, VatAmount and
        /// Used.
        /// </summary>
        public static string Encode(VatSplitLineDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// An empty VatSplitLineListDTO returns the two characters [] and not null. Only a null
        /// list object throws.
        /// </summary>
        public static string Encode(VatSplitLineListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with only ResponseStatus and Data. Unlike RestStringReplyDTO, no
        /// Errors key is written.
        /// </summary>
        public static string Encode(RestNoOperationReplyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Each RestNoOperationReplyDTO in the list becomes one object in the resulting array, in
        /// enumeration order.
        /// </summary>
        public static string Encode(RestNoOperationReplyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with fourteen keys, from POSSerialNumber to IsOverwrite, covering
        /// terminal, operator, drawer, payment and currency fields.
        /// </summary>
        public static string Encode(DrawerInOutDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes a collection of DrawerInOutDTO records as one array, so several drawer movements
        /// can be sent in a single JSON text.
        /// </summary>
        public static string Encode(DrawerInOutListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the keys DiscountId, DiscountName, DiscountType, DiscountGrouping
        /// and DiscountAmount.
        /// </summary>
        public static string Encode(DiscountLineDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Yields an array of discount-line objects. A null entry in the list appears as null in
        /// the array instead of being skipped, so positions are kept.
        /// </summary>
        public static string Encode(DiscountLineListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with ServerName and an Addresses value that is nested through the
        /// overload for its declared type.
        /// </summary>
        public static string Encode(ClientKeyServerDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes a list of servers. Each server's Addresses appear nested inside that server's
        /// object, not flattened into the outer array.
        /// </summary>
        public static string Encode(ClientKeyServerListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the three keys Address, AddressType and Port.
        /// </summary>
        public static string Encode(ClientKeyServerAddressDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// An array of address objects. Its commas come from the shared sep field, which EndObject
        /// sets after every element.
        /// </summary>
        public static string Encode(ClientKeyServerAddressListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with ResponseStatus and Errors. No Data key appears in it.
        /// </summary>
        public static string Encode(RestErrorReplyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Produces an array of error-reply objects. It throws for a null list, but writes null for
        /// null elements.
        /// </summary>
        public static string Encode(RestErrorReplyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with twelve keys, from POSSerialNumber to VatRateD. The four VatRate
        /// keys come last.
        /// </summary>
        public static string Encode(ClockOnOffDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// The top-level value is an array of clock objects. Each is written by the single-item
        /// writer, so the twelve keys and their order match the single overload above.
        /// </summary>
        public static string Encode(ClockOnOffListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with ResponseStatus and Data. Data is nested through whichever
        /// overload matches its declared type.
        /// </summary>
        public static string Encode(RestClockOnOffReplyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes several clock replies as one JSON array, in the list's enumeration order.
        /// </summary>
        public static string Encode(RestClockOnOffReplyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with ResponseStatus followed by Data.
        /// </summary>
        public static string Encode(RestHashAndSignReplyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// A list of hash-and-sign replies becomes an array of two-key objects, or [] when the list
        /// is empty.
        /// </summary>
        public static string Encode(RestHashAndSignReplyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with eight keys: terminal identity and date-time, operator, and drawer
        /// id and name.
        /// </summary>
        public static string Encode(OpenDrawerDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an array in which each OpenDrawerDTO contributes one object of eight keys.
        /// </summary>
        public static string Encode(OpenDrawerListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with five keys, including FDMMemory90 and VSCIdentificationNumber.
        /// </summary>
        public static string Encode(NoOperationStateDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes a list of NoOperationStateDTO values as an array of five-key objects.
        /// </summary>
        public static string Encode(NoOperationStateListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns the smallest request object in this class: POSSerialNumber, TerminalId,
        /// TerminalName and TerminalDateTime.
        /// </summary>
        public static string Encode(NoOperationDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// A list of NoOperationDTO items becomes an array of four-key objects, with null written
        /// for a null entry.
        /// </summary>
        public static string Encode(NoOperationListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with sixteen keys. Compared with HashedAndSignedDTO it adds
        /// PluDescription and PluVatRateId after PluHash.
        /// </summary>
        public static string Encode(ClockedOnOffDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes the list as an array. An element's writer handles any null member inside that
        /// element by writing null, so the array still parses.
        /// </summary>
        public static string Encode(ClockedOnOffListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the keys ServerName and RedirectCode.
        /// </summary>
        public static string Encode(RestRedirectDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an array of redirect objects. An empty list gives [].
        /// </summary>
        public static string Encode(RestRedirectListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with the keys Message and Code, in that order.
        /// </summary>
        public static string Encode(RestErrorDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes a list of RestErrorDTO entries as an array of two-key objects.
        /// </summary>
        public static string Encode(RestErrorListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Returns an object with KeyFileGUID, CreationUTC, FDMAuthorizationSalt and a nested
        /// Servers value.
        /// </summary>
        public static string Encode(ClientKeyDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>
        /// Encodes several client keys as one array. Each key's Servers value is nested inside its
        /// own object.
        /// </summary>
        public static string Encode(ClientKeyListDTO DTO)
        {
            if (DTO == null)
            {
                throw new ArgumentNullException("DTO");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(DTO))
            {
                return ef.ToString();
            }
            return null;
        }

        #endregion encode public DTO's

        #region encode DTO's

        /// <summary>
        /// Only the static Encode methods call this. sep already starts as the empty string from
        /// its field initializer, so only the buffer needs creating here.
        /// </summary>
        private Encoder()
        {
            sb = new StringBuilder();
        }

        /// <summary>
        /// Writes the pending separator before the brace, then clears sep so that the first
        /// property name inside gets no comma. When the object is a property value, the pending
        /// separator is the colon left by WriteName, which gives "Key":{. When it is a later array
        /// element, the separator is the comma left by the previous element.
        /// </summary>
        bool BeginObject()
        {
            sb.Append(sep);
            sb.Append("{");
            sep = "";
            return true;
        }
        /// <summary>
        /// Appends the brace without any separator, because the last value inside has already used
        /// its own. An object with no properties therefore comes out as {}. Setting sep to a comma
        /// afterwards separates any following sibling value or name.
        /// </summary>
        bool EndObject()
        {
            sb.Append("}");
            sep = ",";
            return true;
        }
        /// <summary>
        /// Works like BeginObject for arrays. The pending colon or comma goes before the bracket,
        /// and clearing sep keeps the first element from being preceded by a comma.
        /// </summary>
        bool BeginArray()
        {
            sb.Append(sep);
            sb.Append("[");
            sep = "";
            return true;
        }
        /// <summary>
        /// An empty array comes out as [] because nothing writes to the buffer between BeginArray
        /// and this call. The comma left in sep lets a sibling follow, as in [1],[2] when arrays
        /// sit inside an outer array.
        /// </summary>
        bool EndArray()
        {
            sb.Append("]");
            sep = ",";
            return true;
        }
        bool WriteString(string value)
        {
            sb.Append("\"");
            foreach (char c in value.ToCharArray())
            { switch (c)
               { case '"':
                       sb.Append("\\\"");
                       break;
                   case '\\':
                       sb.Append("\\\\");
                       break;
                   case '\b':
                       sb.Append("\\b");
                       break;
                   case '\f':
                       sb.Append("\\f");
                       break;
                   case '\n':
                       sb.Append("\\n");
                       break;
                   case '\r':
                       sb.Append("\\r");
                       break;
                   case '\t':
                       sb.Append("\\t");
                       break;
                   default:
                       // The forward slash lands here and is copied as is, because it lies in the
                       // printable range and JSON allows it unescaped.
                       int i = (int)c;
                       // Character 127, every character above 126 and every control character
                       // below 32 other than the five named cases take the escape branch.
                       if (i >= 32 && i <= 126)
                       {
                           sb.Append(c);
                       }
                       else
                       {
                           sb.Append("\\u");
                           sb.Append(System.Convert.ToString(i, 16).PadLeft(4, '0'));
                       }
                       break;
               }
            }
            sb.Append("\"");
            return true;
        }
        /// <summary>
        /// Writes a property key: first the pending separator (empty for the first property,
        /// otherwise the comma left by the previous value), then the quoted name. It then sets sep
        /// to a colon so that the next WriteValue becomes this key's value. Exactly one value must
        /// be written between a name and the next name or EndObject. Otherwise the colon would be
        /// written before the following key.
        /// </summary>
        bool WriteName(string name)
        {
            sb.Append(sep);
            if (!WriteString(name))
            {
                return false;
            }
            sep = ":";
            return true;
        }
        /// <summary>
        /// Writes the lowercase literals that JSON requires. Boolean.ToString would give True and
        /// False, which JSON readers reject.
        /// </summary>
        bool WriteValue(bool value)
        {
            sb.Append(sep);
            sb.Append(value ? "true" : "false");
            sep = ",";
            return true;
        }
        /// <summary>
        /// The invariant culture keeps a period as the decimal mark and adds no group separators. A
        /// decimal keeps its scale, so 1.50m is written as 1.50 and 0.000m as 0.000.
        /// </summary>
        bool WriteValue(decimal value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// Formatting with the invariant culture makes the output independent of the thread's
        /// culture. A value of 0.5 is written as 0.5 even where the current culture would show 0,5.
        /// </summary>
        bool WriteValue(double value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// Follows the same invariant-culture path as double, but the float is formatted at its own
        /// precision and is not widened to double first.
        /// </summary>
        bool WriteValue(float value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// Uses StringBuilder.Append(byte), which writes the plain decimal digits of a value
        /// between 0 and 255. No culture-specific characters appear in that range.
        /// </summary>
        bool WriteValue(byte value)
        {
            sb.Append(sep);
            sb.Append(value);
            sep = ",";
            return true;
        }
        /// <summary>
        /// Writes bytes as a JSON array of numbers, not as a Base64 string, so {1, 2, 255} becomes
        /// [1,2,255]. Each element goes through WriteValue(byte), which takes its comma from sep.
        /// </summary>
        bool WriteValue(byte[] value)
        {
            if (!BeginArray())
            {
                return false;
            }
            foreach (byte v in value)
            {
                if (!WriteValue(v))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A short is written with the invariant culture, so a negative value such as -5 keeps a
        /// plain hyphen as its minus sign.
        /// </summary>
        bool WriteValue(short value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// Works the same way as the short writer, with the full int range. Large values never get
        /// thousands separators, so 1000000 stays 1000000.
        /// </summary>
        bool WriteValue(int value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// A long is written with every digit and no exponent, so values up to its maximum of 19
        /// digits stay exact in the text. Readers that parse JSON numbers as doubles may still
        /// round them.
        /// </summary>
        bool WriteValue(long value)
        {
            sb.Append(sep);
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            sep = ",";
            return true;
        }
        /// <summary>
        /// Writes the value as a JSON string in the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss,
        /// which is formatted the same in every culture. Fractional seconds and the DateTimeKind
        /// are dropped, so a UTC time and a local time with the same clock reading encode
        /// identically.
        /// </summary>
        bool WriteValue(System.DateTime value)
        {
            sb.Append(sep);
            // The separator has already been written above, so WriteString only adds the quotes
            // and the text. The "s" pattern contains only digits, hyphens, colons and T, so
            // nothing is escaped.
            if (!WriteString(value.ToString("s")))
            {
                return false;
            }
            sep = ",";
            return true;
        }
        /// <summary>
        /// Writes a null string as the JSON literal null rather than as an empty string, so a
        /// reader can tell the two apart. WriteString never receives null from this path.
        /// </summary>
        bool WriteValue(string value)
        {
            if (value == null)
            {
                return WriteNullValue();
            }
            sb.Append(sep);
            if (!WriteString(value))
            {
                return false;
            }
            sep = ",";
            return true;
        }
        /// <summary>
        /// Trace for {"a", null}: BeginArray writes [ and clears sep; "a" is written with no prefix
        /// and sets sep to a comma; the null element becomes ,null through WriteNullValue; EndArray
        /// appends ], giving ["a",null].
        /// </summary>
        bool WriteValue(string[] value)
        {
            if (!BeginArray())
            {
                return false;
            }
            foreach (string v in value)
            {
                if (!WriteValue(v))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// This allows you to write a raw string into the JSON stream.
        /// You are responsible for making sure that the string represents a
        /// correct JSON value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        bool WriteValue(RawJSON value)
        {
            // A raw value takes the pending separator like any other value, so raw text can sit in
            // an array or after a name. The text comes from the value's ToString and is copied
            // unchanged, with no quoting or escaping.
            sb.Append(sep);
            sb.Append(value.ToString());
            sep = ",";
            return true;
        }

        #region JSON DTO encoding

        /// <summary>
        /// A null DTO is written as null, which is how a missing nested object shows up in its
        /// parent's output. Otherwise the fourteen properties are written as name/value pairs in a
        /// fixed order. Each WriteName leaves a colon in sep, and each value replaces it with a
        /// comma for the next name.
        /// </summary>
        bool WriteValue(HashedAndSignedDTO dto)
        {
            if (dto == null)
            {
                return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            // Right after BeginObject, sep is empty, so this key directly follows the brace:
            // {"POSSerialNumber":. After the value is written, sep holds the comma that introduces
            // ,"TerminalId".
            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("TransactionNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionNumber))
            {
                return false;
            }
            if (!WriteName("TransactionDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionDateTime))
            {
                return false;
            }
            if (!WriteName("FDMSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.FDMSerialNumber))
            {
                return false;
            }
            if (!WriteName("VatSplit"))
            {
                return false;
            }
            // VatSplit is written by the overload matching its declared type, so a nested object
            // or array appears directly after "VatSplit": with no extra quoting.
            if (!WriteValue(dto.VatSplit))
            {
                return false;
            }
            if (!WriteName("VSCIdentificationNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.VSCIdentificationNumber))
            {
                return false;
            }
            if (!WriteName("SignedDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.SignedDateTime))
            {
                return false;
            }
            if (!WriteName("PluHash"))
            {
                return false;
            }
            if (!WriteValue(dto.PluHash))
            {
                return false;
            }
            if (!WriteName("EventLabel"))
            {
                return false;
            }
            if (!WriteValue(dto.EventLabel))
            {
                return false;
            }
            if (!WriteName("EventTicketCounter"))
            {
                return false;
            }
            if (!WriteValue(dto.EventTicketCounter))
            {
                return false;
            }
            if (!WriteName("TotalTicketCounter"))
            {
                return false;
            }
            if (!WriteValue(dto.TotalTicketCounter))
            {
                return false;
            }
            if (!WriteName("Signature"))
            {
                return false;
            }
            if (!WriteValue(dto.Signature))
            {
                return false;
            }

            // The last value left a comma in sep. EndObject does not write it and appends only the
            // brace, so no trailing comma appears before }.
            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The null check comes before BeginArray, so a null list is written as null rather than as
        /// [].
        /// </summary>
        bool WriteValue(HashedAndSignedListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            // Writes the elements in the list's enumeration order. Each element's BeginObject
            // picks up the comma left by the previous element's EndObject, so the first element
            // has none and every later one has exactly one.
            foreach (HashedAndSignedDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the three keys ResponseStatus, Errors and Data. When this reply is itself nested,
        /// the opening brace follows the caller's pending separator.
        /// </summary>
        bool WriteValue(RestStringReplyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ResponseStatus"))
            {
                return false;
            }
            if (!WriteValue(dto.ResponseStatus))
            {
                return false;
            }
            if (!WriteName("Errors"))
            {
                return false;
            }
            if (!WriteValue(dto.Errors))
            {
                return false;
            }
            if (!WriteName("Data"))
            {
                return false;
            }
            if (!WriteValue(dto.Data))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each reply object becomes one array element. If an element writer returns false, the
        /// loop stops at once, the array is left unclosed in the buffer and the Encode wrapper
        /// returns null.
        /// </summary>
        bool WriteValue(RestStringReplyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestStringReplyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes eight keys, from PaymentId to Reference. ForeignCurrencyAmount and
        /// ForeignCurrencyISO are written even when the caller leaves them empty, so readers always
        /// see both keys.
        /// </summary>
        bool WriteValue(PaymentLineDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("PaymentId"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentId))
            {
                return false;
            }
            if (!WriteName("PaymentName"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentName))
            {
                return false;
            }
            if (!WriteName("PaymentType"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentType))
            {
                return false;
            }
            if (!WriteName("Quantity"))
            {
                return false;
            }
            if (!WriteValue(dto.Quantity))
            {
                return false;
            }
            if (!WriteName("PayAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.PayAmount))
            {
                return false;
            }
            if (!WriteName("ForeignCurrencyAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.ForeignCurrencyAmount))
            {
                return false;
            }
            if (!WriteName("ForeignCurrencyISO"))
            {
                return false;
            }
            if (!WriteValue(dto.ForeignCurrencyISO))
            {
                return false;
            }
            if (!WriteName("Reference"))
            {
                return false;
            }
            if (!WriteValue(dto.Reference))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Mirrors the other list writers. A null list gives null, and an empty list gives [].
        /// </summary>
        bool WriteValue(PaymentLineListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (PaymentLineDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes twenty-two keys in a fixed order. The identity and transaction fields come first,
        /// then the flags, the drawer fields, the four VAT rates, the two nested line collections
        /// and finally Reference.
        /// </summary>
        bool WriteValue(HashAndSignDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("TerminalName"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalName))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("OperatorName"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorName))
            {
                return false;
            }
            if (!WriteName("TransactionNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionNumber))
            {
                return false;
            }
            if (!WriteName("TransactionDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionDateTime))
            {
                return false;
            }
            if (!WriteName("InvoiceNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.InvoiceNumber))
            {
                return false;
            }
            if (!WriteName("IsSimplifiedReceipt"))
            {
                return false;
            }
            if (!WriteValue(dto.IsSimplifiedReceipt))
            {
                return false;
            }
            if (!WriteName("IsTrainingMode"))
            {
                return false;
            }
            if (!WriteValue(dto.IsTrainingMode))
            {
                return false;
            }
            if (!WriteName("IsFinalized"))
            {
                return false;
            }
            if (!WriteValue(dto.IsFinalized))
            {
                return false;
            }
            if (!WriteName("IsRefund"))
            {
                return false;
            }
            if (!WriteValue(dto.IsRefund))
            {
                return false;
            }
            if (!WriteName("DrawerOpen"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerOpen))
            {
                return false;
            }
            if (!WriteName("DrawerId"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerId))
            {
                return false;
            }
            if (!WriteName("DrawerName"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerName))
            {
                return false;
            }
            if (!WriteName("VatRateA"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateA))
            {
                return false;
            }
            if (!WriteName("VatRateB"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateB))
            {
                return false;
            }
            if (!WriteName("VatRateC"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateC))
            {
                return false;
            }
            if (!WriteName("VatRateD"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateD))
            {
                return false;
            }
            // ProductLines and PaymentLines are written by the overloads matching their declared
            // types. Whatever they produce, an array, an object or null, is placed directly after
            // the colon.
            if (!WriteName("ProductLines"))
            {
                return false;
            }
            if (!WriteValue(dto.ProductLines))
            {
                return false;
            }
            if (!WriteName("PaymentLines"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentLines))
            {
                return false;
            }
            if (!WriteName("Reference"))
            {
                return false;
            }
            if (!WriteValue(dto.Reference))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The list of HashAndSignDTO items nests two levels of line collections inside each
        /// element. The sep state moves through each level in turn, and EndObject or EndArray
        /// restores a comma on the way out.
        /// </summary>
        bool WriteValue(HashAndSignListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (HashAndSignDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes nine keys, ending with DiscountLines. Because the discount lines come last, the
        /// object's closing brace follows their nested output directly.
        /// </summary>
        bool WriteValue(ProductLineDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ProductGroupId"))
            {
                return false;
            }
            if (!WriteValue(dto.ProductGroupId))
            {
                return false;
            }
            if (!WriteName("ProductGroupName"))
            {
                return false;
            }
            if (!WriteValue(dto.ProductGroupName))
            {
                return false;
            }
            if (!WriteName("ProductId"))
            {
                return false;
            }
            if (!WriteValue(dto.ProductId))
            {
                return false;
            }
            if (!WriteName("ProductName"))
            {
                return false;
            }
            if (!WriteValue(dto.ProductName))
            {
                return false;
            }
            if (!WriteName("Quantity"))
            {
                return false;
            }
            if (!WriteValue(dto.Quantity))
            {
                return false;
            }
            if (!WriteName("QuantityUnit"))
            {
                return false;
            }
            if (!WriteValue(dto.QuantityUnit))
            {
                return false;
            }
            if (!WriteName("SellingPrice"))
            {
                return false;
            }
            if (!WriteValue(dto.SellingPrice))
            {
                return false;
            }
            if (!WriteName("VatRateId"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateId))
            {
                return false;
            }
            if (!WriteName("DiscountLines"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountLines))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each ProductLineDTO is written as an object. A null product line becomes null inside the
        /// array, and its neighbours are unaffected.
        /// </summary>
        bool WriteValue(ProductLineListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ProductLineDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes VatRateId, VatRate, TaxableAmount, VatAmount and Used. Used is written on every
        /// line, so readers always see all five keys.
        /// </summary>
        bool WriteValue(VatSplitLineDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("VatRateId"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateId))
            {
                return false;
            }
            if (!WriteName("VatRate"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRate))
            {
                return false;
            }
            if (!WriteName("TaxableAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.TaxableAmount))
            {
                return false;
            }
            if (!WriteName("VatAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.VatAmount))
            {
                return false;
            }
            if (!WriteName("Used"))
            {
                return false;
            }
            if (!WriteValue(dto.Used))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the VAT split lines as an array of five-key objects.
        /// </summary>
        bool WriteValue(VatSplitLineListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (VatSplitLineDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes only ResponseStatus and Data. Data is nested through whichever overload matches
        /// its declared type.
        /// </summary>
        bool WriteValue(RestNoOperationReplyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ResponseStatus"))
            {
                return false;
            }
            if (!WriteValue(dto.ResponseStatus))
            {
                return false;
            }
            if (!WriteName("Data"))
            {
                return false;
            }
            if (!WriteValue(dto.Data))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the no-operation replies as an array, in the list's enumeration order.
        /// </summary>
        bool WriteValue(RestNoOperationReplyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestNoOperationReplyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes fourteen keys. The drawer movement's amounts and currency fields come after the
        /// payment identifiers, and IsOverwrite comes last.
        /// </summary>
        bool WriteValue(DrawerInOutDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("TerminalName"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalName))
            {
                return false;
            }
            if (!WriteName("TerminalDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalDateTime))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("OperatorName"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorName))
            {
                return false;
            }
            if (!WriteName("DrawerId"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerId))
            {
                return false;
            }
            if (!WriteName("DrawerName"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerName))
            {
                return false;
            }
            if (!WriteName("PaymentId"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentId))
            {
                return false;
            }
            if (!WriteName("PaymentName"))
            {
                return false;
            }
            if (!WriteValue(dto.PaymentName))
            {
                return false;
            }
            if (!WriteName("Amount"))
            {
                return false;
            }
            if (!WriteValue(dto.Amount))
            {
                return false;
            }
            if (!WriteName("ForeignCurrencyAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.ForeignCurrencyAmount))
            {
                return false;
            }
            if (!WriteName("ForeignCurrencyISO"))
            {
                return false;
            }
            if (!WriteValue(dto.ForeignCurrencyISO))
            {
                return false;
            }
            if (!WriteName("IsOverwrite"))
            {
                return false;
            }
            if (!WriteValue(dto.IsOverwrite))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes drawer movements as an array. Each element is a complete object, so a reader can
        /// parse the elements one by one.
        /// </summary>
        bool WriteValue(DrawerInOutListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (DrawerInOutDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes five keys, from DiscountId to DiscountAmount. These objects usually appear nested
        /// inside a product line's DiscountLines value.
        /// </summary>
        bool WriteValue(DiscountLineDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("DiscountId"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountId))
            {
                return false;
            }
            if (!WriteName("DiscountName"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountName))
            {
                return false;
            }
            if (!WriteName("DiscountType"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountType))
            {
                return false;
            }
            if (!WriteName("DiscountGrouping"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountGrouping))
            {
                return false;
            }
            if (!WriteName("DiscountAmount"))
            {
                return false;
            }
            if (!WriteValue(dto.DiscountAmount))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the discount lines as an array. When it is called for a ProductLineDTO, the
        /// pending colon from WriteName("DiscountLines") is written before the bracket.
        /// </summary>
        bool WriteValue(DiscountLineListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (DiscountLineDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes ServerName and then the nested Addresses value.
        /// </summary>
        bool WriteValue(ClientKeyServerDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ServerName"))
            {
                return false;
            }
            if (!WriteValue(dto.ServerName))
            {
                return false;
            }
            if (!WriteName("Addresses"))
            {
                return false;
            }
            if (!WriteValue(dto.Addresses))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes servers as an array. The commas between servers come from EndObject, and the
        /// commas inside each server's Addresses come from that inner writer.
        /// </summary>
        bool WriteValue(ClientKeyServerListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ClientKeyServerDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes Address, AddressType and Port in that order. Each value goes through the overload
        /// matching its declared type.
        /// </summary>
        bool WriteValue(ClientKeyServerAddressDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("Address"))
            {
                return false;
            }
            if (!WriteValue(dto.Address))
            {
                return false;
            }
            if (!WriteName("AddressType"))
            {
                return false;
            }
            if (!WriteValue(dto.AddressType))
            {
                return false;
            }
            if (!WriteName("Port"))
            {
                return false;
            }
            if (!WriteValue(dto.Port))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the addresses as an array of three-key objects.
        /// </summary>
        bool WriteValue(ClientKeyServerAddressListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ClientKeyServerAddressDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes ResponseStatus and Errors only.
        /// </summary>
        bool WriteValue(RestErrorReplyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ResponseStatus"))
            {
                return false;
            }
            if (!WriteValue(dto.ResponseStatus))
            {
                return false;
            }
            if (!WriteName("Errors"))
            {
                return false;
            }
            if (!WriteValue(dto.Errors))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes each error reply as one element of the array.
        /// </summary>
        bool WriteValue(RestErrorReplyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestErrorReplyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes twelve keys. ClockingType is followed by the four VatRate fields, A to D.
        /// </summary>
        bool WriteValue(ClockOnOffDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("TerminalName"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalName))
            {
                return false;
            }
            if (!WriteName("TransactionNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionNumber))
            {
                return false;
            }
            if (!WriteName("TransactionDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionDateTime))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("OperatorName"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorName))
            {
                return false;
            }
            if (!WriteName("ClockingType"))
            {
                return false;
            }
            if (!WriteValue(dto.ClockingType))
            {
                return false;
            }
            if (!WriteName("VatRateA"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateA))
            {
                return false;
            }
            if (!WriteName("VatRateB"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateB))
            {
                return false;
            }
            if (!WriteName("VatRateC"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateC))
            {
                return false;
            }
            if (!WriteName("VatRateD"))
            {
                return false;
            }
            if (!WriteValue(dto.VatRateD))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the clock records as an array of twelve-key objects.
        /// </summary>
        bool WriteValue(ClockOnOffListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ClockOnOffDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes ResponseStatus and Data, with Data nested inline.
        /// </summary>
        bool WriteValue(RestClockOnOffReplyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ResponseStatus"))
            {
                return false;
            }
            if (!WriteValue(dto.ResponseStatus))
            {
                return false;
            }
            if (!WriteName("Data"))
            {
                return false;
            }
            if (!WriteValue(dto.Data))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the clock replies as an array, in enumeration order.
        /// </summary>
        bool WriteValue(RestClockOnOffReplyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestClockOnOffReplyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes ResponseStatus and Data. For nested content, Data follows the same rules as the
        /// other reply writers.
        /// </summary>
        bool WriteValue(RestHashAndSignReplyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ResponseStatus"))
            {
                return false;
            }
            if (!WriteValue(dto.ResponseStatus))
            {
                return false;
            }
            if (!WriteName("Data"))
            {
                return false;
            }
            if (!WriteValue(dto.Data))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the hash-and-sign replies as an array of two-key objects.
        /// </summary>
        bool WriteValue(RestHashAndSignReplyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestHashAndSignReplyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes eight keys: the terminal's identity and date-time, the operator, and the drawer.
        /// </summary>
        bool WriteValue(OpenDrawerDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("TerminalName"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalName))
            {
                return false;
            }
            if (!WriteName("TerminalDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalDateTime))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("OperatorName"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorName))
            {
                return false;
            }
            if (!WriteName("DrawerId"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerId))
            {
                return false;
            }
            if (!WriteName("DrawerName"))
            {
                return false;
            }
            if (!WriteValue(dto.DrawerName))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the open-drawer records as an array.
        /// </summary>
        bool WriteValue(OpenDrawerListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (OpenDrawerDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes five keys: POSSerialNumber, TerminalId, FDMSerialNumber, FDMMemory90 and
        /// VSCIdentificationNumber.
        /// </summary>
        bool WriteValue(NoOperationStateDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("FDMSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.FDMSerialNumber))
            {
                return false;
            }
            if (!WriteName("FDMMemory90"))
            {
                return false;
            }
            if (!WriteValue(dto.FDMMemory90))
            {
                return false;
            }
            if (!WriteName("VSCIdentificationNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.VSCIdentificationNumber))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the state records as an array of five-key objects.
        /// </summary>
        bool WriteValue(NoOperationStateListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (NoOperationStateDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes four keys, all describing the terminal. No operator or transaction fields appear.
        /// </summary>
        bool WriteValue(NoOperationDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("TerminalName"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalName))
            {
                return false;
            }
            if (!WriteName("TerminalDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalDateTime))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the no-operation records as an array.
        /// </summary>
        bool WriteValue(NoOperationListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (NoOperationDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes sixteen keys, with Signature last. PluDescription and PluVatRateId sit between
        /// PluHash and EventLabel.
        /// </summary>
        bool WriteValue(ClockedOnOffDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("POSSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.POSSerialNumber))
            {
                return false;
            }
            if (!WriteName("TerminalId"))
            {
                return false;
            }
            if (!WriteValue(dto.TerminalId))
            {
                return false;
            }
            if (!WriteName("OperatorId"))
            {
                return false;
            }
            if (!WriteValue(dto.OperatorId))
            {
                return false;
            }
            if (!WriteName("TransactionNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionNumber))
            {
                return false;
            }
            if (!WriteName("TransactionDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.TransactionDateTime))
            {
                return false;
            }
            if (!WriteName("FDMSerialNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.FDMSerialNumber))
            {
                return false;
            }
            if (!WriteName("VatSplit"))
            {
                return false;
            }
            if (!WriteValue(dto.VatSplit))
            {
                return false;
            }
            if (!WriteName("VSCIdentificationNumber"))
            {
                return false;
            }
            if (!WriteValue(dto.VSCIdentificationNumber))
            {
                return false;
            }
            if (!WriteName("SignedDateTime"))
            {
                return false;
            }
            if (!WriteValue(dto.SignedDateTime))
            {
                return false;
            }
            if (!WriteName("PluHash"))
            {
                return false;
            }
            if (!WriteValue(dto.PluHash))
            {
                return false;
            }
            if (!WriteName("PluDescription"))
            {
                return false;
            }
            if (!WriteValue(dto.PluDescription))
            {
                return false;
            }
            if (!WriteName("PluVatRateId"))
            {
                return false;
            }
            if (!WriteValue(dto.PluVatRateId))
            {
                return false;
            }
            if (!WriteName("EventLabel"))
            {
                return false;
            }
            if (!WriteValue(dto.EventLabel))
            {
                return false;
            }
            if (!WriteName("EventTicketCounter"))
            {
                return false;
            }
            if (!WriteValue(dto.EventTicketCounter))
            {
                return false;
            }
            if (!WriteName("TotalTicketCounter"))
            {
                return false;
            }
            if (!WriteValue(dto.TotalTicketCounter))
            {
                return false;
            }
            if (!WriteName("Signature"))
            {
                return false;
            }
            if (!WriteValue(dto.Signature))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the clocked records as an array, in the list's enumeration order.
        /// </summary>
        bool WriteValue(ClockedOnOffListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ClockedOnOffDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes ServerName followed by RedirectCode.
        /// </summary>
        bool WriteValue(RestRedirectDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("ServerName"))
            {
                return false;
            }
            if (!WriteValue(dto.ServerName))
            {
                return false;
            }
            if (!WriteName("RedirectCode"))
            {
                return false;
            }
            if (!WriteValue(dto.RedirectCode))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the redirect records as an array of two-key objects.
        /// </summary>
        bool WriteValue(RestRedirectListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestRedirectDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes Message followed by Code. These objects usually appear as the elements of an
        /// Errors value.
        /// </summary>
        bool WriteValue(RestErrorDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("Message"))
            {
                return false;
            }
            if (!WriteValue(dto.Message))
            {
                return false;
            }
            if (!WriteName("Code"))
            {
                return false;
            }
            if (!WriteValue(dto.Code))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the error entries as an array. When it is nested as Errors, the colon from
        /// WriteName is written before the bracket.
        /// </summary>
        bool WriteValue(RestErrorListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (RestErrorDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes KeyFileGUID, CreationUTC, FDMAuthorizationSalt and then the nested Servers value.
        /// </summary>
        bool WriteValue(ClientKeyDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginObject())
            {
                return false;
            }

            if (!WriteName("KeyFileGUID"))
            {
                return false;
            }
            if (!WriteValue(dto.KeyFileGUID))
            {
                return false;
            }
            if (!WriteName("CreationUTC"))
            {
                return false;
            }
            if (!WriteValue(dto.CreationUTC))
            {
                return false;
            }
            if (!WriteName("FDMAuthorizationSalt"))
            {
                return false;
            }
            if (!WriteValue(dto.FDMAuthorizationSalt))
            {
                return false;
            }
            if (!WriteName("Servers"))
            {
                return false;
            }
            if (!WriteValue(dto.Servers))
            {
                return false;
            }

            if (!EndObject())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the client keys as an array. Each element carries its own nested server and
        /// address arrays.
        /// </summary>
        bool WriteValue(ClientKeyListDTO dto)
        {
            if (dto == null)
            {
               return WriteNullValue();
            }
            if (!BeginArray())
            {
                return false;
            }
            foreach (ClientKeyDTO d in dto)
            {
                if (!WriteValue(d))
                {
                    return false;
                }
            }
            if (!EndArray())
            {
                return false;
            }
            return true;
        }

        #endregion JSON DTO encoding

        /// <summary>
        /// Used by every reference-type writer when it receives null. It takes the pending
        /// separator like a real value and leaves a comma, so a null sits in an array or after a
        /// name exactly where the value would have been.
        /// </summary>
        bool WriteNullValue()
        {
            sb.Append(sep);
            sb.Append("null");
            sep = ",";
            return true;
        }

        #endregion encode DTO's

        #region encode public DTO's

        /// <summary>Encodes a string array to JSON.</summary>
        public static string Encode(string[] Values)
        {
            // A null array throws here instead of being encoded as null, as in the DTO overloads.
            // Null elements inside the array are still written as null.
            if (Values == null)
            {
                throw new ArgumentNullException("Values");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(Values))
            {
                return ef.ToString();
            }
            return null;
        }
        /// <summary>Encodes a string to JSON.</summary>
        public static string Encode(string Value)
        {
            // The result is a quoted JSON string literal, not bare text. The input a"b comes back
            // as "a\"b" with the outer quotes, and an empty string gives just two quote
            // characters.
            if (Value == null)
            {
                throw new ArgumentNullException("Value");
            }
            Encoder ef = new Encoder();
            if (ef.WriteValue(Value))
            {
                return ef.ToString();
            }
            return null;
        }

        #endregion encode public DTO's

        #region work internally

        /// <summary>
        /// Declared private with new, so it hides object.ToString only inside this class. The
        /// Encode methods call it on their own instance to read the buffer, and code outside the
        /// class never holds an Encoder, because the constructor is private.
        /// </summary>
        private new string ToString()
        {
            return sb.ToString();
        }

        #endregion work internally
    }
}
