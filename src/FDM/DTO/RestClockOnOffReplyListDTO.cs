/*
 * Serializable list of RestClockOnOffReplyDTO items; all of its behaviour comes from ListDTO.
 */
using System;

namespace FDM.DTO
{
    [Serializable]
    internal class RestClockOnOffReplyListDTO : ListDTO<RestClockOnOffReplyDTO>
    {
    }
}
