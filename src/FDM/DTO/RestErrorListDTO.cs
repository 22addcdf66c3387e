using System;

namespace FDM.DTO
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    [Serializable]
    internal class RestErrorListDTO : ListDTO<RestErrorDTO>
    {
    }
}
