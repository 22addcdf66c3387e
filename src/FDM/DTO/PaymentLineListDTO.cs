/*
 * Serializable list of PaymentLineDTO items; the class adds nothing to ListDTO.
 */
using System;

namespace FDM.DTO
{
	[Serializable]
	internal class PaymentLineListDTO
		: ListDTO<PaymentLineDTO>
	{
	}
}
