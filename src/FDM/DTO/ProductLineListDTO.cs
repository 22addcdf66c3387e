/*
 * Serializable list of product line DTOs, adding nothing to ListDTO.
 */
using System;

using FDM.DTO;

namespace FDM.DTO
{
    [Serializable()]
    internal class ProductLineListDTO : ListDTO<ProductLineDTO>
    {
    }
}
