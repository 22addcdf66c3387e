/*
 * Serializable list of no-operation reply DTOs, adding nothing to ListDTO.
 */
using System;

using FDM.DTO;

namespace FDM.DTO
{
    [Serializable()]
    internal class RestNoOperationReplyListDTO : ListDTO<RestNoOperationReplyDTO>
    {
    }
}
