/*
 * Holds a server name and redirect code. Equality compares both strings, and the hash code is
 * taken from the JSON encoding.
 */
namespace FDM.DTO {
  internal class RestRedirectDTO : DTO {
    public string ServerName {
      get;
      set;
    }
    public string RedirectCode {
      get;
      set;
    }
    public override bool Equals(object obj) {
      return this.Equals(obj as RestRedirectDTO);
    }
    public bool Equals(RestRedirectDTO dto) {
      if (dto == null) {
        return false;
      }
      if (object.ReferenceEquals(this, dto)) {
        return true;
      }
      return object.Equals(this.ServerName, dto.ServerName) && object.Equals(this.RedirectCode, dto.RedirectCode);
    }
    public override int GetHashCode() {
      return FDM.JSON.Encoder.Encode(this).GetHashCode();
    }
  }
}
