using System;

namespace FDM.DTO
{
	/// <summary>
	/// Reply with a status flag, an error list and a string payload; equality compares all three.
	/// </summary>
	internal class RestStringReplyDTO : DTO
	{
		public bool ResponseStatus { get; set; }

		public RestErrorListDTO Errors { get; set; }

		public string Data { get; set; }

		/// <summary>
		/// Overrides System.Object.Equals providing a possibility to compare
		/// DTO instances using the logical equivalence operator.
		/// </summary>
		/// <param name="obj">The object to compare to</param>
		/// <returns>Whether or not this instance equals the passed instance</returns>
		public override bool Equals(object obj)
		{
			// The as-cast gives null for any other type, so the typed overload returns false for
			// it.
			return this.Equals(obj as RestStringReplyDTO);
		}

		/// <summary>
		/// Determines whether this instance compares to the specified RestStringReplyDTO.
		/// </summary>
		/// <param name="DTO">The element to compare to.</param>
		/// <returns>Whether or not this instance equals the passed instance</returns>
		public bool Equals(RestStringReplyDTO DTO)
		{
			if (DTO == null)
				return false;
			if (object.ReferenceEquals(this, DTO))
				return true;
			// object.Equals counts two null Errors or two null Data as equal, and compares Errors
			// through the list's own Equals. GetHashCode hashes the encoded text, so equal
			// instances must encode to identical JSON.
			return ((object.Equals(this.ResponseStatus, DTO.ResponseStatus)) && (object.Equals(this.Errors, DTO.Errors)) && (object.Equals(this.Data, DTO.Data)));
		}

		/// <summary>
		/// Determines a hashcode for this instance.
		/// </summary>
		/// <returns>A hashcode for this instance</returns>
		public override int GetHashCode()
		{
			/* We want to calculate an as unique as possible hashcode based on the state
			 * of this DTO. An elegant and simple way to do this is by simply serializing the
			 * DTO instance to a JSON string, and then using that string's hashcode. This also
			 * makes it future-safe, in that the hashcode will keep working even if DTO
			 * attributes are added/removed in future code revisions. */
			return JSON.Encoder.Encode(this).GetHashCode();
		}
	}

}
