/*
 * Serializable list of HashedAndSignedDTO items; the class adds nothing to ListDTO.
 */
using System;

namespace FDM.DTO
{
	[Serializable]
	internal class HashedAndSignedListDTO
		: ListDTO<HashedAndSignedDTO>
	{
	}
}
