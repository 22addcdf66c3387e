/*
 * A serializable list of NoOperationDTO items, built on ListDTO.
 */
namespace FDM.DTO {
  [System.Serializable]
  internal class NoOperationListDTO : ListDTO<NoOperationDTO> {
  }
}
