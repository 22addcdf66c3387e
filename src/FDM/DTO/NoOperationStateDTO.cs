/*
 * Pairs a POS terminal with an FDM serial number, a VSC identification number and the FDMMemory90
 * flag. Equality compares all five properties by value, and the hash code is taken from the
 * object's JSON encoding.
 */
namespace FDM.DTO {
  internal class NoOperationStateDTO : DTO {
    public string POSSerialNumber {
      get;
      set;
    }
    public string TerminalId {
      get;
      set;
    }
    public string FDMSerialNumber {
      get;
      set;
    }
    public bool FDMMemory90 {
      get;
      set;
    }
    public string VSCIdentificationNumber {
      get;
      set;
    }
    public override bool Equals(object obj) {
      return this.Equals(obj as NoOperationStateDTO);
    }
    public bool Equals(NoOperationStateDTO dto) {
      if (dto == null) {
        return false;
      }
      if (object.ReferenceEquals(this, dto)) {
        return true;
      }
      // The strings are compared by ordinal value, so a null and an empty string do not match.
      return object.Equals(this.POSSerialNumber, dto.POSSerialNumber) && object.Equals(this.TerminalId, dto.TerminalId) && object.Equals(this.FDMSerialNumber, dto.FDMSerialNumber) && object.Equals(this.FDMMemory90, dto.FDMMemory90) && object.Equals(this.VSCIdentificationNumber, dto.VSCIdentificationNumber);
    }
    public override int GetHashCode() {
      return FDM.JSON.Encoder.Encode(this).GetHashCode();
    }
  }
}
