/*
 * Serializable list of ClientKeyServerDTO items, adding nothing to ListDTO.
 */
using System;

namespace FDM.DTO {
	[Serializable]
	internal class ClientKeyServerListDTO : ListDTO<ClientKeyServerDTO> {
	}
}
