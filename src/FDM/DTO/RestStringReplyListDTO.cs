/*
 * A serializable list of RestStringReplyDTO items, built on ListDTO.
 */
namespace FDM.DTO {
  [System.Serializable]
  internal class RestStringReplyListDTO : ListDTO<RestStringReplyDTO> {
  }
}
