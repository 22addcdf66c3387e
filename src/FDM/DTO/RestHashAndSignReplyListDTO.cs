/*
 * Serializable list of RestHashAndSignReplyDTO items; the class adds nothing to ListDTO.
 */
using System;

namespace FDM.DTO
{
	[Serializable]
	internal class RestHashAndSignReplyListDTO
		: ListDTO<RestHashAndSignReplyDTO>
	{
	}
}
