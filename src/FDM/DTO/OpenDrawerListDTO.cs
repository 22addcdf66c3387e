/*
 * A serializable list of OpenDrawerDTO items, built on ListDTO.
 */
namespace FDM.DTO {
  [System.Serializable]
  internal class OpenDrawerListDTO : ListDTO<OpenDrawerDTO> {
  }
}
