using System;

namespace FDM.DTO
{
    /// <summary>
    /// Discount line list
    /// </summary>
    [System.Serializable]
    internal class DiscountLineListDTO : ListDTO<DiscountLineDTO>
    {
    }
}
