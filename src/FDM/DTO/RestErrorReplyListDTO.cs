/*
 * A typed RestErrorReplyDTO list with ListDTO's order-insensitive equality.
 */
using System;

namespace FDM.DTO
{
	[Serializable()]
	internal class RestErrorReplyListDTO : ListDTO<RestErrorReplyDTO>
	{
	}
}
