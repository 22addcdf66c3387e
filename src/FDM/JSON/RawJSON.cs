using System;

namespace FDM.JSON
{
	/// <summary>
	/// A representation of a piece of raw, valid JSON preserving formatting.
	/// </summary>
	internal class RawJSON
	{

		/// <summary>
		/// Holds the text exactly as given, formatting included; it is set only in the constructor
		/// and never changed.
		/// </summary>
		private string json;

		/// <summary>
		/// The empty instance of RawJSON.
		/// </summary>
		internal static RawJSON Empty
		{
			// Each read builds a new instance, so test with IsEmpty or Equals, not by reference.
			get
			{
				return new RawJSON("");
			}
		}

		/// <summary>
		/// The empty array instance of RawJSON.
		/// </summary>
		internal static RawJSON EmptyArray
		{
			get
			{
				return new RawJSON("[]");
			}
		}

		/// <summary>
		/// Creates a new instance of RawJSON from a legal RawJSON instance.
		/// </summary>
		/// <param name="JSON">A RawJSON instance to create an instance from</param>
		/// <returns>A new instance of RawJSON</returns>
		internal static RawJSON FromRawJSON(RawJSON JSON)
		{
			// The text is copied without re-parsing, so an Empty instance stays empty. A null
			// argument throws NullReferenceException.
			return new RawJSON(JSON.ToString());
		}

		/// <summary>
		/// Creates a new instance of RawJSON from a string. If the provided JSON
		/// string contains more than one JSON object/array, the first one is used,
		/// and remainder ignored.
		/// </summary>
		/// <param name="JSON">The string to create an instance from</param>
		/// <returns>A new instance of RawJSON</returns>
		internal static RawJSON FromString(string JSON)
		{
			if (JSON == null)
				throw new ArgumentNullException("JSON");
			int Length = 0;
			// The consumed length is discarded, and any text after the first value is ignored.
			return FromCharArray(JSON.ToCharArray(), 0, out Length);
		}

		/// <summary>
		/// Creates a new instance of RawJSON from a char array. If the provided JSON
		/// char array contains more than one JSON object/array, the first one is used,
		/// and remainder ignored.
		/// </summary>
		/// <param name="JSON">The char array to create an instance from</param>
		/// <returns>A new instance of RawJSON</returns>
		internal static RawJSON FromCharArray(char[] JSON)
		{
			int Length = 0;
			return FromCharArray(JSON, 0, out Length);
		}

		/// <summary>
		/// Creates a new instance of RawJSON from a char array, starting at a given
		/// index in the array, and continues for first JSON object/array encountered.
		/// </summary>
		/// <param name="JSON">The char array to create an instance from</param>
		/// <param name="Start">The index of the first JSON character in the array</param>
		/// <param name="Length">Out. The length of the read JSON object/array, starting at index Start</param>
		/// <returns>A new instance of RawJSON</returns>
		internal static RawJSON FromCharArray(char[] JSON, int Start, out int Length)
		{
			if (JSON == null)
				throw new ArgumentNullException("JSON");
			// Start must index into the array, so an empty array always throws here.
			if (Start < 0 || Start >= JSON.Length)
				throw new ArgumentOutOfRangeException("Start");
			int StartArray = Start, i = Start;
			bool IsString = false;
			int ArrayLevel = 0, ObjectLevel = 0;
			Length = 0;
			// Skips only tab, LF, CR and space. The continue resumes this loop; the break after
			// the switch stops at the first other character.
			for (; i < JSON.Length; i++)
			{
				switch (JSON[i])
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						continue;
				}
				break;
			}
			// Whitespace-only input ends up here.
			if (i >= JSON.Length)
				throw new ArgumentException("Unexpected end of JSON string.", "JSON");
			if (JSON[i] == '[' || JSON[i] == '{')
				StartArray = i;
			else
				throw new ArgumentException(String.Format("Unexpected token in JSON near index {0}. Expected: '{{' or '[', encountered: '{1}'.", i, JSON[i]), "JSON");
			// The opening bracket is not counted in either level, so a closing bracket at level 0
			// ends the value.
			while (++i < JSON.Length)
			{
				switch (JSON[i])
				{
					case '"':
						{
							int Backslashes = 0;
							// Counts the backslashes directly before the quote. An even count
							// means the quote is not escaped, e.g. \\" ends a string. The walk
							// cannot go below StartArray because that character is '[' or '{'.
							while (JSON[i - 1 - Backslashes] == '\\')
								Backslashes++;
							// An escaped quote can only occur inside a string.
							if (Backslashes % 2 == 0)
								IsString = !IsString;
							else if (!IsString)
								throw new ArgumentException(String.Format("Unexpected token in JSON near index {0}. Escaping quotes is not allowed outside of strings.", i), "JSON");
						}
						break;
					case '{':
						// Braces and brackets inside strings are not counted, so "{\"a\":\"}\"}"
						// closes only at the final brace.
						if (!IsString) ObjectLevel++;
						break;
					case '}':
						if (!IsString)
						{
							// A brace at object level 0 ends the value only if it opened with '{'
							// and no array is open. Otherwise the nesting is wrong.
							if (ObjectLevel > 0)
								ObjectLevel--;
							else if (JSON[StartArray] == '{' && ArrayLevel == 0)
							{
								// Length is counted from Start and includes the skipped
								// whitespace, while the text starts at StartArray. For "
								// {\"a\":[1]}" with Start 0, Length is 11 and the text is the 9
								// characters from index 2.
								Length = (i - Start) + 1;
								return new RawJSON(new String(JSON, StartArray, ((i - StartArray) + 1)));
							}
							else
								throw new ArgumentException(String.Format("Unexpected token in JSON near index {0}. Incorrect nesting of arrays and/or objects.", i), "JSON");
						}
						break;
					case '[':
						if (!IsString) ArrayLevel++;
						break;
					case ']':
						if (!IsString)
						{
							// Mirrors the brace case: a bracket at array level 0 ends the value
							// only if it opened with '[' and no object is open.
							if (ArrayLevel > 0)
								ArrayLevel--;
							else if (JSON[StartArray] == '[' && ObjectLevel == 0)
							{
								Length = (i - Start) + 1;
								return new RawJSON(new String(JSON, StartArray, ((i - StartArray) + 1)));
							}
							else
								throw new ArgumentException(String.Format("Unexpected token in JSON near index {0}. Incorrect nesting of arrays and/or objects.", i), "JSON");
						}
						break;
				}
			}
			// The input ran out before the outer bracket closed, e.g. an unterminated string or
			// "[1,2".
			throw new ArgumentException("Unexpected end of JSON string.", "JSON");
		}

		/// <summary>
		/// Every FromDTO overload maps null to Empty rather than to the JSON text null. Encoder
		/// output is wrapped without checking it.
		/// </summary>
		internal static RawJSON FromDTO(FDM.DTO.RestErrorReplyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestErrorReplyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClockOnOffDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClockOnOffListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestClockOnOffReplyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestClockOnOffReplyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.HashedAndSignedDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.HashedAndSignedListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestHashAndSignReplyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestHashAndSignReplyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.OpenDrawerDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.OpenDrawerListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestStringReplyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestStringReplyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.NoOperationStateDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.NoOperationStateListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.PaymentLineDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.PaymentLineListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClockedOnOffDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClockedOnOffListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestRedirectDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestRedirectListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.HashAndSignDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.HashAndSignListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.VatSplitLineDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.VatSplitLineListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestErrorDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestErrorListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestNoOperationReplyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.RestNoOperationReplyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.DrawerInOutDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.DrawerInOutListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.DiscountLineDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.DiscountLineListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.NoOperationDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.NoOperationListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyServerDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyServerListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyServerAddressDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ClientKeyServerAddressListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ProductLineDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		internal static RawJSON FromDTO(FDM.DTO.ProductLineListDTO DTO)
		{
			if (DTO == null)
				return Empty;
			return new RawJSON(Encoder.Encode(DTO));
		}

		/// <summary>
		/// Private constructor
		/// </summary>
		private RawJSON(string JSON)
		{
			this.json = JSON;
		}

		/// <summary>
		/// Gets whether the instance is representing a RawJSON array.
		/// </summary>
		internal bool IsArray
		{
			get
			{
				// Checks only the first character. FromCharArray text always starts with its
				// bracket, and Empty is neither an array nor an object.
				return json.StartsWith("[");
			}
		}

		/// <summary>
		/// Gets whether the instance is representing a RawJSON object.
		/// </summary>
		internal bool IsObject
		{
			get
			{
				return json.StartsWith("{");
			}
		}

		/// <summary>
		/// Gets whether the instance is empty.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				// True for Empty and for any instance built from an empty string.
				return String.IsNullOrEmpty(json);
			}
		}

		/// <summary>
		/// Converts the instance to a stringified representation.
		/// </summary>
		/// <returns>This instance in its stringified JSON representation</returns>
		public override string ToString()
		{
			return json;
		}

		/// <summary>
		/// Determines whether the passed object is a RawJSON holding the same JSON text.
		/// </summary>
		/// <param name="obj">The object to compare to</param>
		/// <returns>Whether or not this instance equals the passed instance</returns>
		public override bool Equals(object obj)
		{
			RawJSON Other = obj as RawJSON;
			if (Other == null)
				return false;
			// Ordinal text comparison, so the same data with different whitespace or key order is
			// unequal.
			return String.Equals(this.json, Other.json);
		}

		/// <summary>
		/// Determines a hashcode from the JSON text.
		/// </summary>
		/// <returns>A hashcode for this instance</returns>
		public override int GetHashCode()
		{
			// Hashes the same text that Equals compares, so the two stay consistent.
			return this.json.GetHashCode();
		}

	}

}
