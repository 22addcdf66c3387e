using System;

namespace FDM.DTO
{
    /// <summary>
    /// Data transfer object.
    /// </summary>
    [Serializable]
    class NoOperationStateListDTO : ListDTO<NoOperationStateDTO>
    {
    }
}
