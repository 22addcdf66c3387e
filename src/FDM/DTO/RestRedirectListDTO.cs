/*
 * A serializable typed list of RestRedirectDTO items, built on ListDTO.
 */
using System;
using System.Collections.Generic;

namespace FDM.DTO
{
    /// <summary>
    /// A List&lt;RestRedirectDTO&gt;.
    /// </summary>
    [Serializable()]
    internal class RestRedirectListDTO : ListDTO<RestRedirectDTO>
    {
        public RestRedirectListDTO()
            : base()
        {
        }
    }
}
