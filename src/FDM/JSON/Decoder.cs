using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using FDM.DTO;

namespace FDM.JSON
{
    /// <summary>
    /// Single-use recursive-descent JSON reader; one instance per call holds the characters and a
    /// cursor. Every reader takes the shared error flag by ref and returns at once if it is already
    /// set, so a failure deep inside a nested value unwinds through all callers without exceptions.
    /// Unknown member names are rejected, so the JSON must match the DTO shape exactly.
    /// </summary>
    internal class Decoder
    {
        /// <summary>
        /// Copy of the input taken once in the constructor and never modified.
        /// </summary>
        private char[] jsonChars;
        /// <summary>
        /// Cursor into jsonChars. Each reader leaves it just past what it consumed; numeric readers
        /// move it only after a successful parse.
        /// </summary>
        private int index;

        #region HashedAndSignedDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded HashedAndSignedDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out HashedAndSignedDTO DTO)
        {
            // A top-level JSON null yields true with DTO null, so callers must check the out value
            // as well as the result. A null string throws ArgumentNullException from the
            // constructor instead of returning false. Characters after the closing brace are not
            // examined.
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashedAndSignedDTO dto = decoder.GetHashedAndSignedDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded HashedAndSignedListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out HashedAndSignedListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashedAndSignedListDTO dto = decoder.GetHashedAndSignedListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a HashedAndSignedDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The HashedAndSignedDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static HashedAndSignedDTO DecodeHashedAndSignedDTO(string JSON)
        {
            // Throws a plain Exception with no inner detail. The specific cause is only written
            // through Log.Debug by the Unexpected helpers.
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashedAndSignedDTO dto = decoder.GetHashedAndSignedDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for HashedAndSignedDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a HashedAndSignedListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The HashedAndSignedListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static HashedAndSignedListDTO DecodeHashedAndSignedListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashedAndSignedListDTO dto = decoder.GetHashedAndSignedListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for HashedAndSignedListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a HashedAndSignedDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A HashedAndSignedDTO instance, if deserialized successfully, otherwise null.</returns>
        private HashedAndSignedDTO GetHashedAndSignedDTO(ref bool error)
        {
            // Entry guard shared by every reader: once error is set, nothing further is read.
            if (error)
                return null;

            // A literal null is a valid value and yields null without setting error. NextIsNull
            // can also set error at end of input, hence the second test.
            if (NextIsNull(ref error) || error)
                return null;

            // BeginOfObject already sets error on a wrong token. It is forced here as well, so a
            // list reader sees a failure for any element that is not an object.
            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            // Members absent from the JSON keep whatever Init() leaves in them.
            HashedAndSignedDTO dto = new HashedAndSignedDTO().Init();

            while (!error)
            {
                // GetNextName skips one comma, reads the quoted name and consumes the colon. It
                // returns null either at '}', without consuming it, or on error.
                string name = GetNextName(ref error);
                if (name != null)
                {
                    // Names match with ordinal, case-sensitive comparison. A repeated name
                    // overwrites the earlier value.
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "TransactionNumber": dto.TransactionNumber = GetInteger(ref error); break;
                        case "TransactionDateTime": dto.TransactionDateTime = GetDateTime(ref error); break;
                        case "FDMSerialNumber": dto.FDMSerialNumber = GetString(ref error); break;
                        // Nested list: a JSON null leaves VatSplit null, while an empty array
                        // gives an empty list.
                        case "VatSplit": dto.VatSplit = GetVatSplitLineListDTO(ref error); break;
                        case "VSCIdentificationNumber": dto.VSCIdentificationNumber = GetString(ref error); break;
                        case "SignedDateTime": dto.SignedDateTime = GetDateTime(ref error); break;
                        case "PluHash": dto.PluHash = GetString(ref error); break;
                        case "EventLabel": dto.EventLabel = GetString(ref error); break;
                        case "EventTicketCounter": dto.EventTicketCounter = GetInteger(ref error); break;
                        case "TotalTicketCounter": dto.TotalTicketCounter = GetInteger(ref error); break;
                        case "Signature": dto.Signature = GetString(ref error); break;
                        // Any name not listed fails the whole decode, including a name that
                        // differs only in case.
                        default: error = UnexpectedName("HashedAndSignedDTO", name); break;
                    }
                }
                else
                {
                    // A null name with error set means the name or its colon was malformed.
                    if (error)
                        return null;
                    // A null name without error means '}' is next. EndOfObject consumes it and the
                    // object is complete.
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            // Reached only when a value reader set error inside the loop.
            return null;
        }
        /// <summary>
        /// Gets an instance of a HashedAndSignedListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A HashedAndSignedListDTO instance, if deserialized successfully, otherwise null.</returns>
        private HashedAndSignedListDTO GetHashedAndSignedListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            HashedAndSignedListDTO dtos = new HashedAndSignedListDTO();

            while (!error)
            {
                // NextInArray returns false at ']' without consuming it, so an empty array or a
                // trailing comma ends the loop cleanly.
                if (!NextInArray(ref error) || error)
                    break;
                HashedAndSignedDTO dto = GetHashedAndSignedDTO(ref error);
                // A null element decodes without error but is not added, so the list can be
                // shorter than the JSON array. Example: an array of one object and one null gives
                // one item.
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            // Consumes the closing ']'. Anything else there fails the whole list.
            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestStringReplyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestStringReplyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestStringReplyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestStringReplyDTO dto = decoder.GetRestStringReplyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestStringReplyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestStringReplyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestStringReplyListDTO dto = decoder.GetRestStringReplyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestStringReplyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestStringReplyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestStringReplyDTO DecodeRestStringReplyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestStringReplyDTO dto = decoder.GetRestStringReplyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestStringReplyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestStringReplyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestStringReplyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestStringReplyListDTO DecodeRestStringReplyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestStringReplyListDTO dto = decoder.GetRestStringReplyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestStringReplyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestStringReplyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestStringReplyDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestStringReplyDTO GetRestStringReplyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestStringReplyDTO dto = new RestStringReplyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        // ResponseStatus accepts only unquoted lowercase true or false. A quoted
                        // value or a number fails.
                        case "ResponseStatus": dto.ResponseStatus = GetBool(ref error); break;
                        // Errors is a list of RestErrorDTO, read by the same reader as
                        // RestErrorReplyDTO.Errors.
                        case "Errors": dto.Errors = GetRestErrorListDTO(ref error); break;
                        // Data is a plain string: JSON null becomes the empty string, and an
                        // object or array here fails the decode.
                        case "Data": dto.Data = GetString(ref error); break;
                        default: error = UnexpectedName("RestStringReplyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestStringReplyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestStringReplyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestStringReplyListDTO GetRestStringReplyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestStringReplyListDTO dtos = new RestStringReplyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestStringReplyDTO dto = GetRestStringReplyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region PaymentLineDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded PaymentLineDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out PaymentLineDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            PaymentLineDTO dto = decoder.GetPaymentLineDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded PaymentLineListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out PaymentLineListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            PaymentLineListDTO dto = decoder.GetPaymentLineListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a PaymentLineDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The PaymentLineDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static PaymentLineDTO DecodePaymentLineDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            PaymentLineDTO dto = decoder.GetPaymentLineDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for PaymentLineDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a PaymentLineListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The PaymentLineListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static PaymentLineListDTO DecodePaymentLineListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            PaymentLineListDTO dto = decoder.GetPaymentLineListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for PaymentLineListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a PaymentLineDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A PaymentLineDTO instance, if deserialized successfully, otherwise null.</returns>
        private PaymentLineDTO GetPaymentLineDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            PaymentLineDTO dto = new PaymentLineDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "PaymentId": dto.PaymentId = GetString(ref error); break;
                        case "PaymentName": dto.PaymentName = GetString(ref error); break;
                        case "PaymentType": dto.PaymentType = GetString(ref error); break;
                        // Quantity is parsed as Int32, so 2 and 2.0 are accepted while 2.5 or a
                        // value beyond Int32 fails.
                        case "Quantity": dto.Quantity = GetInteger(ref error); break;
                        // PayAmount goes through Decimal.TryParse with exponents allowed, so 1.5e2
                        // becomes 150.
                        case "PayAmount": dto.PayAmount = GetDecimal(ref error); break;
                        case "ForeignCurrencyAmount": dto.ForeignCurrencyAmount = GetDecimal(ref error); break;
                        case "ForeignCurrencyISO": dto.ForeignCurrencyISO = GetString(ref error); break;
                        case "Reference": dto.Reference = GetString(ref error); break;
                        default: error = UnexpectedName("PaymentLineDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a PaymentLineListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A PaymentLineListDTO instance, if deserialized successfully, otherwise null.</returns>
        private PaymentLineListDTO GetPaymentLineListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            PaymentLineListDTO dtos = new PaymentLineListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                PaymentLineDTO dto = GetPaymentLineDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region HashAndSignDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded HashAndSignDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out HashAndSignDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashAndSignDTO dto = decoder.GetHashAndSignDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded HashAndSignListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out HashAndSignListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashAndSignListDTO dto = decoder.GetHashAndSignListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a HashAndSignDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The HashAndSignDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static HashAndSignDTO DecodeHashAndSignDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashAndSignDTO dto = decoder.GetHashAndSignDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for HashAndSignDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a HashAndSignListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The HashAndSignListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static HashAndSignListDTO DecodeHashAndSignListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            HashAndSignListDTO dto = decoder.GetHashAndSignListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for HashAndSignListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a HashAndSignDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A HashAndSignDTO instance, if deserialized successfully, otherwise null.</returns>
        private HashAndSignDTO GetHashAndSignDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            // Deepest nesting in this reader: ProductLines holds product lines, which hold
            // DiscountLines, all sharing one error flag. A bad discount fails the whole
            // HashAndSignDTO.
            HashAndSignDTO dto = new HashAndSignDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "TerminalName": dto.TerminalName = GetString(ref error); break;
                        // OperatorId is Int64, so values above the Int32 range are accepted.
                        // TransactionNumber below is Int32.
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "OperatorName": dto.OperatorName = GetString(ref error); break;
                        case "TransactionNumber": dto.TransactionNumber = GetInteger(ref error); break;
                        case "TransactionDateTime": dto.TransactionDateTime = GetDateTime(ref error); break;
                        case "InvoiceNumber": dto.InvoiceNumber = GetString(ref error); break;
                        // The five flags use GetBool: only unquoted lowercase true or false.
                        case "IsSimplifiedReceipt": dto.IsSimplifiedReceipt = GetBool(ref error); break;
                        case "IsTrainingMode": dto.IsTrainingMode = GetBool(ref error); break;
                        case "IsFinalized": dto.IsFinalized = GetBool(ref error); break;
                        case "IsRefund": dto.IsRefund = GetBool(ref error); break;
                        case "DrawerOpen": dto.DrawerOpen = GetBool(ref error); break;
                        case "DrawerId": dto.DrawerId = GetString(ref error); break;
                        case "DrawerName": dto.DrawerName = GetString(ref error); break;
                        // VAT rates are read as Single, so 21.1 is held as the nearest float,
                        // about 21.1000004, unlike the decimal amounts on the lines.
                        case "VatRateA": dto.VatRateA = GetFloat(ref error); break;
                        case "VatRateB": dto.VatRateB = GetFloat(ref error); break;
                        case "VatRateC": dto.VatRateC = GetFloat(ref error); break;
                        case "VatRateD": dto.VatRateD = GetFloat(ref error); break;
                        case "ProductLines": dto.ProductLines = GetProductLineListDTO(ref error); break;
                        // Same reader as standalone PaymentLineDTO lists; null elements inside are
                        // dropped.
                        case "PaymentLines": dto.PaymentLines = GetPaymentLineListDTO(ref error); break;
                        case "Reference": dto.Reference = GetString(ref error); break;
                        default: error = UnexpectedName("HashAndSignDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a HashAndSignListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A HashAndSignListDTO instance, if deserialized successfully, otherwise null.</returns>
        private HashAndSignListDTO GetHashAndSignListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            HashAndSignListDTO dtos = new HashAndSignListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                HashAndSignDTO dto = GetHashAndSignDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ProductLineDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ProductLineDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ProductLineDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ProductLineDTO dto = decoder.GetProductLineDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ProductLineListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ProductLineListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ProductLineListDTO dto = decoder.GetProductLineListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ProductLineDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ProductLineDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ProductLineDTO DecodeProductLineDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ProductLineDTO dto = decoder.GetProductLineDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ProductLineDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ProductLineListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ProductLineListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ProductLineListDTO DecodeProductLineListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ProductLineListDTO dto = decoder.GetProductLineListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ProductLineListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ProductLineDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ProductLineDTO instance, if deserialized successfully, otherwise null.</returns>
        private ProductLineDTO GetProductLineDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ProductLineDTO dto = new ProductLineDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ProductGroupId": dto.ProductGroupId = GetString(ref error); break;
                        case "ProductGroupName": dto.ProductGroupName = GetString(ref error); break;
                        case "ProductId": dto.ProductId = GetString(ref error); break;
                        case "ProductName": dto.ProductName = GetString(ref error); break;
                        // Quantity is decimal here, unlike the Int32 Quantity of PaymentLineDTO,
                        // so fractional amounts such as 0.75 are accepted.
                        case "Quantity": dto.Quantity = GetDecimal(ref error); break;
                        case "QuantityUnit": dto.QuantityUnit = GetString(ref error); break;
                        case "SellingPrice": dto.SellingPrice = GetDecimal(ref error); break;
                        case "VatRateId": dto.VatRateId = GetString(ref error); break;
                        // A JSON null leaves DiscountLines null rather than an empty list.
                        case "DiscountLines": dto.DiscountLines = GetDiscountLineListDTO(ref error); break;
                        default: error = UnexpectedName("ProductLineDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ProductLineListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ProductLineListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ProductLineListDTO GetProductLineListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ProductLineListDTO dtos = new ProductLineListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ProductLineDTO dto = GetProductLineDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region VatSplitLineDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded VatSplitLineDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out VatSplitLineDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            VatSplitLineDTO dto = decoder.GetVatSplitLineDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded VatSplitLineListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out VatSplitLineListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            VatSplitLineListDTO dto = decoder.GetVatSplitLineListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a VatSplitLineDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The VatSplitLineDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static VatSplitLineDTO DecodeVatSplitLineDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            VatSplitLineDTO dto = decoder.GetVatSplitLineDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for VatSplitLineDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a VatSplitLineListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The VatSplitLineListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static VatSplitLineListDTO DecodeVatSplitLineListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            VatSplitLineListDTO dto = decoder.GetVatSplitLineListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for VatSplitLineListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a VatSplitLineDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A VatSplitLineDTO instance, if deserialized successfully, otherwise null.</returns>
        private VatSplitLineDTO GetVatSplitLineDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            VatSplitLineDTO dto = new VatSplitLineDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "VatRateId": dto.VatRateId = GetString(ref error); break;
                        // VatRate is float while TaxableAmount and VatAmount are decimal.
                        case "VatRate": dto.VatRate = GetFloat(ref error); break;
                        case "TaxableAmount": dto.TaxableAmount = GetDecimal(ref error); break;
                        case "VatAmount": dto.VatAmount = GetDecimal(ref error); break;
                        // Used must be an unquoted lowercase boolean.
                        case "Used": dto.Used = GetBool(ref error); break;
                        default: error = UnexpectedName("VatSplitLineDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a VatSplitLineListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A VatSplitLineListDTO instance, if deserialized successfully, otherwise null.</returns>
        private VatSplitLineListDTO GetVatSplitLineListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            VatSplitLineListDTO dtos = new VatSplitLineListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                VatSplitLineDTO dto = GetVatSplitLineDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestNoOperationReplyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestNoOperationReplyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestNoOperationReplyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestNoOperationReplyDTO dto = decoder.GetRestNoOperationReplyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestNoOperationReplyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestNoOperationReplyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestNoOperationReplyListDTO dto = decoder.GetRestNoOperationReplyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestNoOperationReplyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestNoOperationReplyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestNoOperationReplyDTO DecodeRestNoOperationReplyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestNoOperationReplyDTO dto = decoder.GetRestNoOperationReplyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestNoOperationReplyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestNoOperationReplyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestNoOperationReplyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestNoOperationReplyListDTO DecodeRestNoOperationReplyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestNoOperationReplyListDTO dto = decoder.GetRestNoOperationReplyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestNoOperationReplyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestNoOperationReplyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestNoOperationReplyDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestNoOperationReplyDTO GetRestNoOperationReplyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestNoOperationReplyDTO dto = new RestNoOperationReplyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ResponseStatus": dto.ResponseStatus = GetBool(ref error); break;
                        // Data is a full NoOperationStateDTO object. Any unknown member inside it
                        // fails the whole reply.
                        case "Data": dto.Data = GetNoOperationStateDTO(ref error); break;
                        default: error = UnexpectedName("RestNoOperationReplyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestNoOperationReplyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestNoOperationReplyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestNoOperationReplyListDTO GetRestNoOperationReplyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestNoOperationReplyListDTO dtos = new RestNoOperationReplyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestNoOperationReplyDTO dto = GetRestNoOperationReplyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region DrawerInOutDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded DrawerInOutDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out DrawerInOutDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DrawerInOutDTO dto = decoder.GetDrawerInOutDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded DrawerInOutListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out DrawerInOutListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DrawerInOutListDTO dto = decoder.GetDrawerInOutListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a DrawerInOutDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The DrawerInOutDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static DrawerInOutDTO DecodeDrawerInOutDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DrawerInOutDTO dto = decoder.GetDrawerInOutDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for DrawerInOutDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a DrawerInOutListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The DrawerInOutListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static DrawerInOutListDTO DecodeDrawerInOutListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DrawerInOutListDTO dto = decoder.GetDrawerInOutListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for DrawerInOutListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a DrawerInOutDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A DrawerInOutDTO instance, if deserialized successfully, otherwise null.</returns>
        private DrawerInOutDTO GetDrawerInOutDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            DrawerInOutDTO dto = new DrawerInOutDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "TerminalName": dto.TerminalName = GetString(ref error); break;
                        // TerminalDateTime must be a quoted string; culture and offset handling
                        // follow GetDateTime.
                        case "TerminalDateTime": dto.TerminalDateTime = GetDateTime(ref error); break;
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "OperatorName": dto.OperatorName = GetString(ref error); break;
                        case "DrawerId": dto.DrawerId = GetString(ref error); break;
                        case "DrawerName": dto.DrawerName = GetString(ref error); break;
                        case "PaymentId": dto.PaymentId = GetString(ref error); break;
                        case "PaymentName": dto.PaymentName = GetString(ref error); break;
                        case "Amount": dto.Amount = GetDecimal(ref error); break;
                        case "ForeignCurrencyAmount": dto.ForeignCurrencyAmount = GetDecimal(ref error); break;
                        case "ForeignCurrencyISO": dto.ForeignCurrencyISO = GetString(ref error); break;
                        case "IsOverwrite": dto.IsOverwrite = GetBool(ref error); break;
                        default: error = UnexpectedName("DrawerInOutDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a DrawerInOutListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A DrawerInOutListDTO instance, if deserialized successfully, otherwise null.</returns>
        private DrawerInOutListDTO GetDrawerInOutListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            DrawerInOutListDTO dtos = new DrawerInOutListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                DrawerInOutDTO dto = GetDrawerInOutDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region DiscountLineDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded DiscountLineDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out DiscountLineDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DiscountLineDTO dto = decoder.GetDiscountLineDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded DiscountLineListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out DiscountLineListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DiscountLineListDTO dto = decoder.GetDiscountLineListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a DiscountLineDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The DiscountLineDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static DiscountLineDTO DecodeDiscountLineDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DiscountLineDTO dto = decoder.GetDiscountLineDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for DiscountLineDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a DiscountLineListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The DiscountLineListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static DiscountLineListDTO DecodeDiscountLineListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            DiscountLineListDTO dto = decoder.GetDiscountLineListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for DiscountLineListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a DiscountLineDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A DiscountLineDTO instance, if deserialized successfully, otherwise null.</returns>
        private DiscountLineDTO GetDiscountLineDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            DiscountLineDTO dto = new DiscountLineDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "DiscountId": dto.DiscountId = GetString(ref error); break;
                        case "DiscountName": dto.DiscountName = GetString(ref error); break;
                        case "DiscountType": dto.DiscountType = GetString(ref error); break;
                        // DiscountGrouping is Int32 while DiscountAmount is decimal.
                        case "DiscountGrouping": dto.DiscountGrouping = GetInteger(ref error); break;
                        case "DiscountAmount": dto.DiscountAmount = GetDecimal(ref error); break;
                        default: error = UnexpectedName("DiscountLineDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a DiscountLineListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A DiscountLineListDTO instance, if deserialized successfully, otherwise null.</returns>
        private DiscountLineListDTO GetDiscountLineListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            DiscountLineListDTO dtos = new DiscountLineListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                DiscountLineDTO dto = GetDiscountLineDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ClientKeyServerDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyServerDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyServerDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerDTO dto = decoder.GetClientKeyServerDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyServerListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyServerListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerListDTO dto = decoder.GetClientKeyServerListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyServerDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyServerDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyServerDTO DecodeClientKeyServerDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerDTO dto = decoder.GetClientKeyServerDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyServerDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyServerListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyServerListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyServerListDTO DecodeClientKeyServerListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerListDTO dto = decoder.GetClientKeyServerListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyServerListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ClientKeyServerDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyServerDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyServerDTO GetClientKeyServerDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyServerDTO dto = new ClientKeyServerDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ServerName": dto.ServerName = GetString(ref error); break;
                        // Addresses is a nested list; null gives a null property.
                        case "Addresses": dto.Addresses = GetClientKeyServerAddressListDTO(ref error); break;
                        default: error = UnexpectedName("ClientKeyServerDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ClientKeyServerListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyServerListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyServerListDTO GetClientKeyServerListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyServerListDTO dtos = new ClientKeyServerListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ClientKeyServerDTO dto = GetClientKeyServerDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ClientKeyServerAddressDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyServerAddressDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyServerAddressDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerAddressDTO dto = decoder.GetClientKeyServerAddressDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyServerAddressListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyServerAddressListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerAddressListDTO dto = decoder.GetClientKeyServerAddressListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyServerAddressDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyServerAddressDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyServerAddressDTO DecodeClientKeyServerAddressDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerAddressDTO dto = decoder.GetClientKeyServerAddressDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyServerAddressDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyServerAddressListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyServerAddressListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyServerAddressListDTO DecodeClientKeyServerAddressListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyServerAddressListDTO dto = decoder.GetClientKeyServerAddressListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyServerAddressListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ClientKeyServerAddressDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyServerAddressDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyServerAddressDTO GetClientKeyServerAddressDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyServerAddressDTO dto = new ClientKeyServerAddressDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "Address": dto.Address = GetString(ref error); break;
                        case "AddressType": dto.AddressType = GetString(ref error); break;
                        // Port is read as Int32 with no further range test. 70000 is accepted; a
                        // value beyond Int32 fails.
                        case "Port": dto.Port = GetInteger(ref error); break;
                        default: error = UnexpectedName("ClientKeyServerAddressDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ClientKeyServerAddressListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyServerAddressListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyServerAddressListDTO GetClientKeyServerAddressListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyServerAddressListDTO dtos = new ClientKeyServerAddressListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ClientKeyServerAddressDTO dto = GetClientKeyServerAddressDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestErrorReplyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestErrorReplyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestErrorReplyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorReplyDTO dto = decoder.GetRestErrorReplyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestErrorReplyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestErrorReplyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorReplyListDTO dto = decoder.GetRestErrorReplyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestErrorReplyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestErrorReplyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestErrorReplyDTO DecodeRestErrorReplyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorReplyDTO dto = decoder.GetRestErrorReplyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestErrorReplyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestErrorReplyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestErrorReplyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestErrorReplyListDTO DecodeRestErrorReplyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorReplyListDTO dto = decoder.GetRestErrorReplyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestErrorReplyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestErrorReplyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestErrorReplyDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestErrorReplyDTO GetRestErrorReplyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestErrorReplyDTO dto = new RestErrorReplyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ResponseStatus": dto.ResponseStatus = GetBool(ref error); break;
                        // Same list reader as RestStringReplyDTO.Errors.
                        case "Errors": dto.Errors = GetRestErrorListDTO(ref error); break;
                        default: error = UnexpectedName("RestErrorReplyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestErrorReplyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestErrorReplyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestErrorReplyListDTO GetRestErrorReplyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestErrorReplyListDTO dtos = new RestErrorReplyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestErrorReplyDTO dto = GetRestErrorReplyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ClockOnOffDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClockOnOffDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClockOnOffDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockOnOffDTO dto = decoder.GetClockOnOffDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClockOnOffListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClockOnOffListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockOnOffListDTO dto = decoder.GetClockOnOffListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ClockOnOffDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClockOnOffDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClockOnOffDTO DecodeClockOnOffDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockOnOffDTO dto = decoder.GetClockOnOffDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClockOnOffDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ClockOnOffListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClockOnOffListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClockOnOffListDTO DecodeClockOnOffListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockOnOffListDTO dto = decoder.GetClockOnOffListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClockOnOffListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ClockOnOffDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClockOnOffDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClockOnOffDTO GetClockOnOffDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ClockOnOffDTO dto = new ClockOnOffDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "TerminalName": dto.TerminalName = GetString(ref error); break;
                        case "TransactionNumber": dto.TransactionNumber = GetInteger(ref error); break;
                        case "TransactionDateTime": dto.TransactionDateTime = GetDateTime(ref error); break;
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "OperatorName": dto.OperatorName = GetString(ref error); break;
                        // ClockingType is a free string; its allowed values are not checked here.
                        case "ClockingType": dto.ClockingType = GetString(ref error); break;
                        // VAT rates use the same float reader as HashAndSignDTO.
                        case "VatRateA": dto.VatRateA = GetFloat(ref error); break;
                        case "VatRateB": dto.VatRateB = GetFloat(ref error); break;
                        case "VatRateC": dto.VatRateC = GetFloat(ref error); break;
                        case "VatRateD": dto.VatRateD = GetFloat(ref error); break;
                        default: error = UnexpectedName("ClockOnOffDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ClockOnOffListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClockOnOffListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClockOnOffListDTO GetClockOnOffListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ClockOnOffListDTO dtos = new ClockOnOffListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ClockOnOffDTO dto = GetClockOnOffDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region Private constructor and methods
        /// <summary>
        /// A null argument throws here, so every TryDecode overload throws rather than returning
        /// false for null input.
        /// </summary>
        private Decoder(string JSON)
        {
            if (JSON == null)
            {
                throw new ArgumentNullException("JSON");
            }
            jsonChars = JSON.ToCharArray();
            index = 0;
        }

        /// <summary>
        /// Skips only the four JSON whitespace characters. Other Unicode spaces stop it and are
        /// then reported as unexpected tokens.
        /// </summary>
        private void EatWhitespace()
        {
            while (index < jsonChars.Length)
            {
                switch (jsonChars[index])
                {
                    case ' ':
                    case '\t':
                    case '\n':
                    case '\r':
                        index++; break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Reads a quoted string at the cursor and leaves the cursor after the closing quote. It
        /// returns null with error set on end of input or a missing opening quote.
        /// </summary>
        private string ParseString(ref bool error)
        {
            if (error)
                return null;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return null;
            }

            StringBuilder s = new StringBuilder();

            // The first character is consumed before it is checked, so the index logged for a
            // wrong token is one past it.
            char c = jsonChars[index++];

            if ('"' != c)
            {
                error = UnexpectedToken("\"", c.ToString());
                return null;
            }

            bool complete = false;

            while (!complete)
            {
                if (index == jsonChars.Length)
                {
                    error = UnexpectedEnd();
                    break;
                }

                c = jsonChars[index++];

                // An unescaped quote ends the string. Control characters inside are copied
                // unchanged.
                if ('"' == c)
                {
                    complete = true;
                    break;
                }
                else if ('\\' == c)
                {
                    // A backslash as the last input character counts as an unexpected end.
                    if (index == jsonChars.Length)
                    {
                        error = UnexpectedEnd();
                        break;
                    }

                    c = jsonChars[index++];

                    if ('u' == c)
                    {
                        // Exactly four hex digits must follow. Fewer remaining characters count as
                        // an unexpected end.
                        int remainingLength = jsonChars.Length - index;
                        if (remainingLength >= 4)
                        {
                            uint codePoint;
                            // HexNumber accepts upper and lower case digits. Example: 0041 parses
                            // to 0x41 and appends 'A'.
                            if (!(UInt32.TryParse(new string(jsonChars, index, 4), NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out codePoint)))
                            {
                                error = UnexpectedToken("unicode value", "\\n" + new string(jsonChars, index, 4));
                                break;
                            }
                            // Surrogate halves are appended as single chars, so a pair written as
                            // two escapes, D83D then DE00, rebuilds one character over two
                            // iterations. ConvertFromUtf32 would throw for either half.
                            if (0xD800 <= codePoint && codePoint <= 0xDFFF)
                                s.Append((char)codePoint);
                            else
                                s.Append(ConvertFromUtf32((int)codePoint));
                            // The four digits are skipped only after use; the 'u' itself was
                            // consumed above.
                            index += 4;
                        }
                        else
                        {
                            error = UnexpectedEnd();
                            break;
                        }
                    }
                    else
                    {
                        // Any escape other than these and u is dropped along with its backslash,
                        // without setting error.
                        switch (c)
                        {
                            case '"':
                            case '\\':
                            case '/':
                                s.Append(c); break;
                            case 'b': s.Append('\b'); break;
                            case 'f': s.Append('\f'); break;
                            case 'n': s.Append('\n'); break;
                            case 'r': s.Append('\r'); break;
                            case 't': s.Append('\t'); break;
                        }
                    }
                }
                else
                {
                    s.Append(c);
                }
            }

            // Only a closed string is returned; every break above has set error.
            if (complete)
                return s.ToString();

            return null;
        }

        /// <summary>
        /// Convert a UTF-32 character code to a Unicode string in UTF-16. Surrogate pair.
        /// </summary>
        /// <returns>String of character</returns>
        private static string ConvertFromUtf32(int utf32)
        {
            // Range and surrogate checks match Char.ConvertFromUtf32. From ParseString, only
            // non-surrogate values up to 0xFFFF reach this method.
            if (utf32 < 0 || utf32 > 0x10FFFF)
                throw new ArgumentOutOfRangeException("utf32", "The argument must be from 0 to 0x10FFFF.");
            if (0xD800 <= utf32 && utf32 <= 0xDFFF)
                throw new ArgumentOutOfRangeException("utf32", "The argument must not be in surrogate pair range.");
            // Values below 0x10000 fit in one char.
            if (utf32 < 0x10000)
                return new string((char)utf32, 1);
            // Example for 0x1F600. Subtracting 0x10000 gives 0xF600. The high unit is (0xF600 >>
            // 10) + 0xD800 = 0xD83D and the low unit is 0xF600 % 0x400 + 0xDC00 = 0xDE00.
            utf32 -= 0x10000;
            return new string(new char[] { (char)((utf32 >> 10) + 0xD800), (char)(utf32 % 0x0400 + 0xDC00) });
        }

        /// <summary>
        /// Returns the run of number characters at the cursor without moving it. The typed readers
        /// add its length to index only after their TryParse succeeds, so a failed parse leaves the
        /// cursor on the number.
        /// </summary>
        private string ParseNumber(ref bool error)
        {
            if (error)
                return null;

            EatWhitespace();

            int lastIndex = index;

            // Any mix of these characters is collected and validation is left to the caller's
            // TryParse. A non-number character yields an empty string, which every TryParse
            // rejects.
            while (lastIndex < jsonChars.Length && "0123456789+-.eE".IndexOf(jsonChars[lastIndex]) != -1)
            {
                lastIndex++;
            }

            // Tests the start position, not lastIndex, so a number that runs to the very end of
            // the input is returned normally.
            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return null;
            }

            return new string(jsonChars, index, lastIndex - index);
        }

        /// <summary>
        /// Consumes '{' after whitespace; any other character sets error and is logged.
        /// </summary>
        private bool BeginOfObject(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }
            if ('{' == jsonChars[index])
            {
                index++;
                return true;
            }

            error = UnexpectedToken("{", jsonChars[index].ToString());
            return false;
        }

        /// <summary>
        /// Consumes the '}' that GetNextName left in place.
        /// </summary>
        private bool EndOfObject(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }
            if ('}' == jsonChars[index])
            {
                index++;
                return true;
            }

            error = UnexpectedToken("}", jsonChars[index].ToString());
            return false;
        }

        /// <summary>
        /// Consumes '[' after whitespace; any other character sets error.
        /// </summary>
        private bool BeginOfArray(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }
            if ('[' == jsonChars[index])
            {
                index++;
                return true;
            }

            error = UnexpectedToken("[", jsonChars[index].ToString());
            return false;
        }

        /// <summary>
        /// Consumes the ']' that NextInArray left in place.
        /// </summary>
        private bool EndOfArray(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }
            if (']' == jsonChars[index])
            {
                index++;
                return true;
            }

            error = UnexpectedToken("]", jsonChars[index].ToString());
            return false;
        }

        /// <summary>
        /// Decides whether another element follows. It returns true when the next non-space
        /// character is not ']', whether or not a comma preceded it. It returns false at ']' and
        /// leaves it for EndOfArray. Runs of commas are skipped, so a doubled comma separates just
        /// two elements and a trailing comma before ']' ends the list.
        /// </summary>
        private bool NextInArray(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }

            while (index < jsonChars.Length && ',' == jsonChars[index])
            {
                index++;

                EatWhitespace();

                if (index == jsonChars.Length)
                {
                    error = UnexpectedEnd();
                    return false;
                }

                switch (jsonChars[index])
                {
                    case ',': break;
                    case ']': return false;
                    default: return true;
                }
            }

            // Reached on the first element or when no comma was present. A ']' here means an empty
            // array.
            if (index < jsonChars.Length && ']' == jsonChars[index])
                return false;

            return true;
        }

        /// <summary>
        /// Consumes the four letters when they match, without checking the character after them.
        /// When they do not match the cursor is left untouched, so the caller can read another kind
        /// of value.
        /// </summary>
        private bool NextIsNull(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }

            // The length test comes first, so a short tail such as nul at the end of input is not
            // read past.
            if (index + "null".Length - 1 < jsonChars.Length &&
                'n' == jsonChars[index] &&
                'u' == jsonChars[index + 1] &&
                'l' == jsonChars[index + 2] &&
                'l' == jsonChars[index + 3])
            {
                index += "null".Length;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Member separators are handled here: one comma before the name is consumed, then the
        /// colon after it.
        /// </summary>
        private string GetNextName(ref bool error)
        {
            if (error)
                return null;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return null;
            }

            // '}' is left for EndOfObject; a null return is the signal the object loops rely on.
            if ('}' == jsonChars[index])
            {
                return null;
            }

            if (',' == jsonChars[index])
            {
                index++;
            }

            string name = ParseString(ref error);

            if (error)
                return null;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return null;
            }

            // On a missing colon error is set but the name is still returned. The value reader
            // then returns at once and the object loop ends.
            if (':' != jsonChars[index])
            {
                error = UnexpectedToken(":", jsonChars[index].ToString());
                return name;
            }
            index++;

            return name;
        }

        /// <summary>
        /// A JSON null and an already-set error both give the empty string rather than null, so
        /// after decoding null cannot be told apart from an empty value.
        /// </summary>
        private string GetString(ref bool error)
        {
            if (NextIsNull(ref error) || error)
            {
                return "";
            }
            return ParseString(ref error);
        }

        /// <summary>
        /// Null elements become empty strings and are kept, unlike the DTO list readers, which drop
        /// null elements.
        /// </summary>
        private string[] GetStringArray(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            List<string> strings = new List<string>();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                string s = GetString(ref error);
                if (!error)
                    strings.Add(s);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return strings.ToArray();
        }

        /// <summary>
        /// Accepts only unquoted lowercase true or false; the character after the literal is not
        /// checked.
        /// </summary>
        private bool GetBool(ref bool error)
        {
            if (error)
                return false;

            EatWhitespace();

            if (index == jsonChars.Length)
            {
                error = UnexpectedEnd();
                return false;
            }

            switch (jsonChars[index])
            {
                case 'f':
                    // The length test guards the four look-ahead reads.
                    if (index + "false".Length - 1 < jsonChars.Length &&
                        jsonChars[index + 1] == 'a' &&
                        jsonChars[index + 2] == 'l' &&
                        jsonChars[index + 3] == 's' &&
                        jsonChars[index + 4] == 'e')
                    {
                        index += "false".Length;
                        return false;
                    }
                    break;
                case 't':
                    if (index + "true".Length - 1 < jsonChars.Length &&
                        jsonChars[index + 1] == 'r' &&
                        jsonChars[index + 2] == 'u' &&
                        jsonChars[index + 3] == 'e')
                    {
                        index += "true".Length;
                        return true;
                    }
                    break;
                default:
                    break;
            }

            // Anything else, including quoted booleans and 0 or 1, is an error.
            error = true;
            return false;
        }

        /// <summary>
        /// NumberStyles.Any with InvariantCulture: '.' is the decimal point and signs and exponents
        /// are allowed. On failure it returns 0 with error set.
        /// </summary>
        private decimal GetDecimal(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            decimal d;
            if (!error && Decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
            {
                // The cursor moves only now, because ParseNumber did not advance it.
                index += s.Length;
                return d;
            }

            error = true;
            return 0;
        }

        private double GetDouble(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            double d;
            if (!error && Double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
            {
                index += s.Length;
                return d;
            }

            error = true;
            return 0;
        }

        private float GetFloat(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            float f;
            if (!error && Single.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out f))
            {
                index += s.Length;
                return f;
            }

            error = true;
            return 0;
        }

        /// <summary>
        /// Range 0 to 255; 256 or -1 fails the parse and sets error.
        /// </summary>
        private byte GetByte(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            byte b;
            if (!error && Byte.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out b))
            {
                index += s.Length;
                return b;
            }

            error = true;
            return 0;
        }

        /// <summary>
        /// The first element is read before NextInArray is consulted, so the array must hold at
        /// least one number.
        /// </summary>
        private byte[] GetByteArray(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            List<byte> bytes = new List<byte>();

            while (!error)
            {
                byte b = GetByte(ref error);
                if (!error)
                    bytes.Add(b);
                // After each element NextInArray skips the comma; false at ']' ends the loop.
                if (!NextInArray(ref error) || error)
                    break;
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Range -32768 to 32767; anything outside fails and sets error.
        /// </summary>
        private short GetShort(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            short i;
            if (!error && Int16.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i))
            {
                index += s.Length;
                return i;
            }

            error = true;
            return 0;
        }

        /// <summary>
        /// Int32 with NumberStyles.Any: 12, +12, 1e3 (read as 1000) and 12.0 are accepted, while
        /// 12.5 or values beyond Int32 fail.
        /// </summary>
        private int GetInteger(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            int i;
            if (!error && Int32.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i))
            {
                index += s.Length;
                return i;
            }

            error = true;
            return 0;
        }

        /// <summary>
        /// Same rules as GetInteger over the Int64 range.
        /// </summary>
        private long GetLong(ref bool error)
        {
            if (error)
                return 0;

            string s = ParseNumber(ref error);

            long i;
            if (!error && Int64.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i))
            {
                index += s.Length;
                return i;
            }

            error = true;
            return 0;
        }

        /// <summary>
        /// Expects a quoted string, so a JSON null has no opening quote and fails.
        /// DateTime.TryParse runs with the current culture and no styles: day and month order
        /// follow the machine settings, and text ending in Z or an offset is converted to local
        /// time with Kind Local. On failure it returns DateTime.MinValue with error set.
        /// </summary>
        private DateTime GetDateTime(ref bool error)
        {
            string s = ParseString(ref error);

            DateTime dt;
            if (!error && DateTime.TryParse(s, out dt))
            {
                return dt;
            }

            error = true;
            return DateTime.MinValue;
        }

        /// <summary>
        /// Captures an object or array as unparsed JSON through RawJSON.FromCharArray. endIndex is
        /// added to the cursor as an offset from it. An ArgumentException from that call becomes a
        /// decode error.
        /// </summary>
        private RawJSON GetRawJSON(ref bool error)
        {
            if (NextIsNull(ref error) || error)
            {
                return null;
            }

            char c = jsonChars[index];

            switch (c)
            {
                case '[':
                case '{':
                    try
                    {
                        int endIndex = 0;
                        RawJSON raw = RawJSON.FromCharArray(jsonChars, index, out endIndex);
                        index += endIndex;
                        return raw;
                    }
                    catch (ArgumentException e)
                    {
                        error = true;
                        Log.Debug(e.Message);
                        return null;
                    }
                default:
                    error = UnexpectedToken("{' or '[", jsonChars[index].ToString());
                    return null;
            }
        }

        /// <summary>
        /// The three Unexpected helpers log through Log.Debug and always return true, so their
        /// result can be assigned straight to error.
        /// </summary>
        bool UnexpectedName(string ObjectName, string UnknownName)
        {
            // index is the cursor at the time of the call, just past the offending name.
            Log.Debug("Unexpected name in JSON near index {0}. Object: '{1}', name: '{2}'.", index, ObjectName, UnknownName);
            return true;
        }
        bool UnexpectedToken(string Expected, string Encountered)
        {
            Log.Debug("Unexpected token in JSON near index {0}. Expected: '{1}', encountered: '{2}'.", index, Expected, Encountered);
            return true;
        }
        bool UnexpectedEnd()
        {
            Log.Debug("Unexpected end of JSON string.");
            return true;
        }

        #endregion
        #region Read and Write arrays
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="Values">The decoded string array.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out string[] Values)
        {
            // A top-level null gives true with Values null; null elements become empty strings.
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            string[] values = decoder.GetStringArray(ref error);
            Values = (!error) ? values : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as an array of strings.
        /// </summary>
        /// <param name="JSON">JSON to decode.</param>
        /// <returns>The decoded string array, if one can be deserialized, otherwise throws an error.</returns>
        public static string[] DecodeStringArray(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            string[] value = decoder.GetStringArray(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON as string array.");
            }
            return value;
        }
        #endregion

        #region RestClockOnOffReplyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestClockOnOffReplyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestClockOnOffReplyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestClockOnOffReplyDTO dto = decoder.GetRestClockOnOffReplyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestClockOnOffReplyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestClockOnOffReplyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestClockOnOffReplyListDTO dto = decoder.GetRestClockOnOffReplyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestClockOnOffReplyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestClockOnOffReplyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestClockOnOffReplyDTO DecodeRestClockOnOffReplyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestClockOnOffReplyDTO dto = decoder.GetRestClockOnOffReplyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestClockOnOffReplyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestClockOnOffReplyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestClockOnOffReplyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestClockOnOffReplyListDTO DecodeRestClockOnOffReplyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestClockOnOffReplyListDTO dto = decoder.GetRestClockOnOffReplyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestClockOnOffReplyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestClockOnOffReplyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestClockOnOffReplyDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestClockOnOffReplyDTO GetRestClockOnOffReplyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestClockOnOffReplyDTO dto = new RestClockOnOffReplyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ResponseStatus": dto.ResponseStatus = GetBool(ref error); break;
                        // Data is decoded as ClockedOnOffDTO, which accepts PluDescription and
                        // PluVatRateId.
                        case "Data": dto.Data = GetClockedOnOffDTO(ref error); break;
                        default: error = UnexpectedName("RestClockOnOffReplyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestClockOnOffReplyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestClockOnOffReplyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestClockOnOffReplyListDTO GetRestClockOnOffReplyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestClockOnOffReplyListDTO dtos = new RestClockOnOffReplyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestClockOnOffReplyDTO dto = GetRestClockOnOffReplyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestHashAndSignReplyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestHashAndSignReplyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestHashAndSignReplyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestHashAndSignReplyDTO dto = decoder.GetRestHashAndSignReplyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestHashAndSignReplyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestHashAndSignReplyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestHashAndSignReplyListDTO dto = decoder.GetRestHashAndSignReplyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestHashAndSignReplyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestHashAndSignReplyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestHashAndSignReplyDTO DecodeRestHashAndSignReplyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestHashAndSignReplyDTO dto = decoder.GetRestHashAndSignReplyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestHashAndSignReplyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestHashAndSignReplyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestHashAndSignReplyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestHashAndSignReplyListDTO DecodeRestHashAndSignReplyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestHashAndSignReplyListDTO dto = decoder.GetRestHashAndSignReplyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestHashAndSignReplyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestHashAndSignReplyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestHashAndSignReplyDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestHashAndSignReplyDTO GetRestHashAndSignReplyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestHashAndSignReplyDTO dto = new RestHashAndSignReplyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ResponseStatus": dto.ResponseStatus = GetBool(ref error); break;
                        // Data is decoded as HashedAndSignedDTO, which has no PluDescription or
                        // PluVatRateId case, so either member fails this reply.
                        case "Data": dto.Data = GetHashedAndSignedDTO(ref error); break;
                        default: error = UnexpectedName("RestHashAndSignReplyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestHashAndSignReplyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestHashAndSignReplyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestHashAndSignReplyListDTO GetRestHashAndSignReplyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestHashAndSignReplyListDTO dtos = new RestHashAndSignReplyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestHashAndSignReplyDTO dto = GetRestHashAndSignReplyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region OpenDrawerDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded OpenDrawerDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out OpenDrawerDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            OpenDrawerDTO dto = decoder.GetOpenDrawerDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded OpenDrawerListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out OpenDrawerListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            OpenDrawerListDTO dto = decoder.GetOpenDrawerListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a OpenDrawerDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The OpenDrawerDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static OpenDrawerDTO DecodeOpenDrawerDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            OpenDrawerDTO dto = decoder.GetOpenDrawerDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for OpenDrawerDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a OpenDrawerListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The OpenDrawerListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static OpenDrawerListDTO DecodeOpenDrawerListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            OpenDrawerListDTO dto = decoder.GetOpenDrawerListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for OpenDrawerListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a OpenDrawerDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A OpenDrawerDTO instance, if deserialized successfully, otherwise null.</returns>
        private OpenDrawerDTO GetOpenDrawerDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            OpenDrawerDTO dto = new OpenDrawerDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "TerminalName": dto.TerminalName = GetString(ref error); break;
                        case "TerminalDateTime": dto.TerminalDateTime = GetDateTime(ref error); break;
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "OperatorName": dto.OperatorName = GetString(ref error); break;
                        case "DrawerId": dto.DrawerId = GetString(ref error); break;
                        case "DrawerName": dto.DrawerName = GetString(ref error); break;
                        default: error = UnexpectedName("OpenDrawerDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a OpenDrawerListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A OpenDrawerListDTO instance, if deserialized successfully, otherwise null.</returns>
        private OpenDrawerListDTO GetOpenDrawerListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            OpenDrawerListDTO dtos = new OpenDrawerListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                OpenDrawerDTO dto = GetOpenDrawerDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region NoOperationStateDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded NoOperationStateDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out NoOperationStateDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationStateDTO dto = decoder.GetNoOperationStateDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded NoOperationStateListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out NoOperationStateListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationStateListDTO dto = decoder.GetNoOperationStateListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a NoOperationStateDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The NoOperationStateDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static NoOperationStateDTO DecodeNoOperationStateDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationStateDTO dto = decoder.GetNoOperationStateDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for NoOperationStateDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a NoOperationStateListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The NoOperationStateListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static NoOperationStateListDTO DecodeNoOperationStateListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationStateListDTO dto = decoder.GetNoOperationStateListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for NoOperationStateListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a NoOperationStateDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A NoOperationStateDTO instance, if deserialized successfully, otherwise null.</returns>
        private NoOperationStateDTO GetNoOperationStateDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            NoOperationStateDTO dto = new NoOperationStateDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "FDMSerialNumber": dto.FDMSerialNumber = GetString(ref error); break;
                        // FDMMemory90 must be an unquoted lowercase boolean.
                        case "FDMMemory90": dto.FDMMemory90 = GetBool(ref error); break;
                        case "VSCIdentificationNumber": dto.VSCIdentificationNumber = GetString(ref error); break;
                        default: error = UnexpectedName("NoOperationStateDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a NoOperationStateListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A NoOperationStateListDTO instance, if deserialized successfully, otherwise null.</returns>
        private NoOperationStateListDTO GetNoOperationStateListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            NoOperationStateListDTO dtos = new NoOperationStateListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                NoOperationStateDTO dto = GetNoOperationStateDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region NoOperationDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded NoOperationDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out NoOperationDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationDTO dto = decoder.GetNoOperationDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded NoOperationListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out NoOperationListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationListDTO dto = decoder.GetNoOperationListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a NoOperationDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The NoOperationDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static NoOperationDTO DecodeNoOperationDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationDTO dto = decoder.GetNoOperationDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for NoOperationDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a NoOperationListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The NoOperationListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static NoOperationListDTO DecodeNoOperationListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            NoOperationListDTO dto = decoder.GetNoOperationListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for NoOperationListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a NoOperationDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A NoOperationDTO instance, if deserialized successfully, otherwise null.</returns>
        private NoOperationDTO GetNoOperationDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            NoOperationDTO dto = new NoOperationDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "TerminalName": dto.TerminalName = GetString(ref error); break;
                        case "TerminalDateTime": dto.TerminalDateTime = GetDateTime(ref error); break;
                        default: error = UnexpectedName("NoOperationDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a NoOperationListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A NoOperationListDTO instance, if deserialized successfully, otherwise null.</returns>
        private NoOperationListDTO GetNoOperationListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            NoOperationListDTO dtos = new NoOperationListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                NoOperationDTO dto = GetNoOperationDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ClockedOnOffDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClockedOnOffDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClockedOnOffDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockedOnOffDTO dto = decoder.GetClockedOnOffDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClockedOnOffListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClockedOnOffListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockedOnOffListDTO dto = decoder.GetClockedOnOffListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ClockedOnOffDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClockedOnOffDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClockedOnOffDTO DecodeClockedOnOffDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockedOnOffDTO dto = decoder.GetClockedOnOffDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClockedOnOffDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ClockedOnOffListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClockedOnOffListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClockedOnOffListDTO DecodeClockedOnOffListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClockedOnOffListDTO dto = decoder.GetClockedOnOffListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClockedOnOffListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ClockedOnOffDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClockedOnOffDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClockedOnOffDTO GetClockedOnOffDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ClockedOnOffDTO dto = new ClockedOnOffDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "POSSerialNumber": dto.POSSerialNumber = GetString(ref error); break;
                        case "TerminalId": dto.TerminalId = GetString(ref error); break;
                        case "OperatorId": dto.OperatorId = GetLong(ref error); break;
                        case "TransactionNumber": dto.TransactionNumber = GetInteger(ref error); break;
                        case "TransactionDateTime": dto.TransactionDateTime = GetDateTime(ref error); break;
                        case "FDMSerialNumber": dto.FDMSerialNumber = GetString(ref error); break;
                        case "VatSplit": dto.VatSplit = GetVatSplitLineListDTO(ref error); break;
                        case "VSCIdentificationNumber": dto.VSCIdentificationNumber = GetString(ref error); break;
                        case "SignedDateTime": dto.SignedDateTime = GetDateTime(ref error); break;
                        case "PluHash": dto.PluHash = GetString(ref error); break;
                        // Among the signed results only ClockedOnOffDTO accepts PluDescription and
                        // PluVatRateId.
                        case "PluDescription": dto.PluDescription = GetString(ref error); break;
                        case "PluVatRateId": dto.PluVatRateId = GetString(ref error); break;
                        case "EventLabel": dto.EventLabel = GetString(ref error); break;
                        case "EventTicketCounter": dto.EventTicketCounter = GetInteger(ref error); break;
                        case "TotalTicketCounter": dto.TotalTicketCounter = GetInteger(ref error); break;
                        case "Signature": dto.Signature = GetString(ref error); break;
                        default: error = UnexpectedName("ClockedOnOffDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ClockedOnOffListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClockedOnOffListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClockedOnOffListDTO GetClockedOnOffListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ClockedOnOffListDTO dtos = new ClockedOnOffListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ClockedOnOffDTO dto = GetClockedOnOffDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestRedirectDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestRedirectDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestRedirectDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestRedirectDTO dto = decoder.GetRestRedirectDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestRedirectListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestRedirectListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestRedirectListDTO dto = decoder.GetRestRedirectListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestRedirectDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestRedirectDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestRedirectDTO DecodeRestRedirectDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestRedirectDTO dto = decoder.GetRestRedirectDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestRedirectDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestRedirectListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestRedirectListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestRedirectListDTO DecodeRestRedirectListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestRedirectListDTO dto = decoder.GetRestRedirectListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestRedirectListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestRedirectDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestRedirectDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestRedirectDTO GetRestRedirectDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestRedirectDTO dto = new RestRedirectDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "ServerName": dto.ServerName = GetString(ref error); break;
                        // RedirectCode is read as a quoted string, so an unquoted number here
                        // fails the decode.
                        case "RedirectCode": dto.RedirectCode = GetString(ref error); break;
                        default: error = UnexpectedName("RestRedirectDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestRedirectListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestRedirectListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestRedirectListDTO GetRestRedirectListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestRedirectListDTO dtos = new RestRedirectListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestRedirectDTO dto = GetRestRedirectDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region RestErrorDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestErrorDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestErrorDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorDTO dto = decoder.GetRestErrorDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded RestErrorListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out RestErrorListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorListDTO dto = decoder.GetRestErrorListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a RestErrorDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestErrorDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestErrorDTO DecodeRestErrorDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorDTO dto = decoder.GetRestErrorDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestErrorDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a RestErrorListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The RestErrorListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static RestErrorListDTO DecodeRestErrorListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            RestErrorListDTO dto = decoder.GetRestErrorListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for RestErrorListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a RestErrorDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestErrorDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestErrorDTO GetRestErrorDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            RestErrorDTO dto = new RestErrorDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "Message": dto.Message = GetString(ref error); break;
                        // Code must be an unquoted Int32 number, not a quoted string.
                        case "Code": dto.Code = GetInteger(ref error); break;
                        default: error = UnexpectedName("RestErrorDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a RestErrorListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A RestErrorListDTO instance, if deserialized successfully, otherwise null.</returns>
        private RestErrorListDTO GetRestErrorListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            RestErrorListDTO dtos = new RestErrorListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                RestErrorDTO dto = GetRestErrorDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
        #region ClientKeyDTO
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyDTO dto = decoder.GetClientKeyDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }
        /// <summary>
        /// Decodes JSON values from a char array.
        /// </summary>
        /// <param name="JSON">Char array in JSON format.</param>
        /// <param name="DTO">The decoded ClientKeyListDTO DTO.</param>
        /// <returns>true if successful, otherwise false.</returns>
        public static bool TryDecode(string JSON, out ClientKeyListDTO DTO)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyListDTO dto = decoder.GetClientKeyListDTO(ref error);
            DTO = (!error) ? dto : null;
            return !error;
        }

        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyDTO DecodeClientKeyDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyDTO dto = decoder.GetClientKeyDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyDTO.");
            }
            return dto;
        }
        /// <summary>
        /// Decodes a char array JSON representation, as a ClientKeyListDTO DTO.
        /// </summary>
        /// <param name="JSON">DTO to decode.</param>
        /// <returns>The ClientKeyListDTO DTO, if one can be deserialized, otherwise throws an error.</returns>
        public static ClientKeyListDTO DecodeClientKeyListDTO(string JSON)
        {
            bool error = false;
            Decoder decoder = new Decoder(JSON);
            ClientKeyListDTO dto = decoder.GetClientKeyListDTO(ref error);
            if (error)
            {
                throw new Exception("Failed to decode JSON for ClientKeyListDTO.");
            }
            return dto;
        }

        #region Properties
        /// <summary>
        /// Gets an instance of a ClientKeyDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyDTO GetClientKeyDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfObject(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyDTO dto = new ClientKeyDTO().Init();

            while (!error)
            {
                string name = GetNextName(ref error);
                if (name != null)
                {
                    switch (name)
                    {
                        case "KeyFileGUID": dto.KeyFileGUID = GetString(ref error); break;
                        // CreationUTC goes through GetDateTime, which converts a value carrying Z
                        // or an offset to local time.
                        case "CreationUTC": dto.CreationUTC = GetDateTime(ref error); break;
                        // FDMAuthorizationSalt is kept as the decoded string; JSON null becomes
                        // empty.
                        case "FDMAuthorizationSalt": dto.FDMAuthorizationSalt = GetString(ref error); break;
                        // Servers nests ClientKeyServerDTO and then its Addresses, all under one
                        // error flag.
                        case "Servers": dto.Servers = GetClientKeyServerListDTO(ref error); break;
                        default: error = UnexpectedName("ClientKeyDTO", name); break;
                    }
                }
                else
                {
                    if (error)
                        return null;
                    if (EndOfObject(ref error) && !error)
                        return dto;
                    error = true;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets an instance of a ClientKeyListDTO DTO, deserialized from the string.
        /// </summary>
        /// <param name="error">If true, stops a decoding operation in case of failure.</param>
        /// <returns>A ClientKeyListDTO instance, if deserialized successfully, otherwise null.</returns>
        private ClientKeyListDTO GetClientKeyListDTO(ref bool error)
        {
            if (error)
                return null;

            if (NextIsNull(ref error) || error)
                return null;

            if (!BeginOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            ClientKeyListDTO dtos = new ClientKeyListDTO();

            while (!error)
            {
                if (!NextInArray(ref error) || error)
                    break;
                ClientKeyDTO dto = GetClientKeyDTO(ref error);
                if (!error && dto != null)
                    dtos.Add(dto);
            }

            if (!EndOfArray(ref error) || error)
            {
                error = true;
                return null;
            }

            return dtos;
        }
        #endregion
        #endregion
    }
}
