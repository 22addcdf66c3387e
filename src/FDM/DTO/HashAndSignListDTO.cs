/*
 * Serializable list of HashAndSignDTO items, adding nothing beyond ListDTO.
 */
using System;

namespace FDM.DTO
{

  [Serializable]
  internal class HashAndSignListDTO : ListDTO<HashAndSignDTO>
  {
  }
}
