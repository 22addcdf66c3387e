using System;

namespace FDM.DTO
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    internal class ClientKeyDTO : DTO
    {
        #region Public Properties
        /// <summary>
        /// An application specific identifier to allow an updated version of the salt value to be retrieved. 
        /// The identifier is usually the version or date of the salt value.
        /// </summary>
        /// <value>
        /// The key file GUID.
        /// </value>
        public String KeyFileGUID
        {
            get;
            set;
        }
        /// <summary>
        /// The creation time.
        /// </summary>
        /// <value>
        /// The creation date and time in UTC.
        /// </value>
        public DateTime CreationUTC
        {
            get;
            set;
        }
        /// <summary>
        /// The salt key. (base64 encoded)
        /// </summary>
        /// <value>
        /// The FDM authorization salt.
        /// </value>
        public string FDMAuthorizationSalt
        {
            get;
            set;
        }
        /// <summary>
        /// The actual URL endpoints where to send the http requests to.
        /// </summary>
        /// <value>
        /// The URL List.
        /// </value>
        public ClientKeyServerListDTO Servers
        {
            get;
            set;
        }
        #endregion
        #region Overriden Methods
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">Object to compare to.</param>
        /// <returns>
        ///   <c>true</c> if the specified Object is equal to the current Object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any other type, so such objects compare unequal.
            return this.Equals(obj as ClientKeyDTO);
        }
        /// <summary>
        /// Determines whether the specified <see cref="ClientKeyDTO" /> is equal to this instance.
        /// </summary>
        /// <param name="dto">The <see cref="ClientKeyDTO" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="ClientKeyDTO" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ClientKeyDTO dto)
        {
            if (dto == null) return false;

            // The same instance is always equal, so the field comparison is skipped.
            if (Object.ReferenceEquals(this, dto))
                return true;

            // Servers is compared through its own Equals. CreationUTC uses DateTime equality,
            // which compares ticks only, so the same time with a different Kind still matches.
            return Object.Equals(this.KeyFileGUID, dto.KeyFileGUID) &&
                   Object.Equals(this.CreationUTC, dto.CreationUTC) &&
                   Object.Equals(this.FDMAuthorizationSalt, dto.FDMAuthorizationSalt) &&
                   Object.Equals(this.Servers, dto.Servers);
        }
        /// <summary>
        /// Gets the hash code of the current Object.
        /// </summary>
        /// <returns>
        /// Hash code of this instance of the object type.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the JSON text, while Equals checks only these four properties.
            // When adding a property, keep both in step so that equal objects hash alike.
            return JSON.Encoder.Encode(this).GetHashCode();
        }
        #endregion
    }
}
