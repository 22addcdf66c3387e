/*
 * A serializable typed list of VatSplitLineDTO items, built on ListDTO.
 */
using System;
using System.Collections.Generic;

namespace FDM.DTO
{
    /// <summary>
    /// A List&lt;VatSplitLineDTO&gt;.
    /// </summary>
    [Serializable()]
    internal class VatSplitLineListDTO : ListDTO<VatSplitLineDTO>
    {
        public VatSplitLineListDTO()
            : base()
        {
        }
    }
}
