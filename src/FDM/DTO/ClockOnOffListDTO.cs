/*
 * Serializable list of ClockOnOffDTO items; the class adds nothing to ListDTO.
 */
using System;

namespace FDM.DTO
{
	[Serializable]
	internal class ClockOnOffListDTO
		: ListDTO<ClockOnOffDTO>
	{
	}
}
