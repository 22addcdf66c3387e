/*
 * A serializable typed list of ClockedOnOffDTO items, built on ListDTO.
 */
using System;
using System.Collections.Generic;

namespace FDM.DTO
{
    /// <summary>
    /// A List&lt;ClockedOnOffDTO&gt;.
    /// </summary>
    [Serializable()]
    internal class ClockedOnOffListDTO : ListDTO<ClockedOnOffDTO>
    {
        public ClockedOnOffListDTO()
            : base()
        {
        }
    }
}
