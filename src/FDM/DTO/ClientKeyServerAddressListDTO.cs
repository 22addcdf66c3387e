/*
 * A serializable typed list of ClientKeyServerAddressDTO items; it adds nothing to ListDTO beyond
 * fixing the element type.
 */
using System;
using System.Collections.Generic;

namespace FDM.DTO
{
    /// <summary>
    /// A List&lt;ClientKeyServerAddressDTO&gt;.
    /// </summary>
    [Serializable()]
    internal class ClientKeyServerAddressListDTO : ListDTO<ClientKeyServerAddressDTO>
    {
        public ClientKeyServerAddressListDTO()
            : base()
        {
        }
    }
}
