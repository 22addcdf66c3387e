/*
 * Serializable list of DrawerInOutDTO items, adding nothing to ListDTO.
 */
using System;

namespace FDM.DTO {
	[Serializable]
	internal class DrawerInOutListDTO : ListDTO<DrawerInOutDTO> {
	}
}
