/*
 * Carries a POS terminal's identity and its clock time. Equality compares all four properties by
 * value. The hash code is taken from the JSON text that FDM.JSON.Encoder produces for the object.
 */
using System;
using System.Text;

namespace FDM.DTO {
  internal class NoOperationDTO : DTO {
    public string POSSerialNumber {
      get;
      set;
    }
    public string TerminalId {
      get;
      set;
    }
    public string TerminalName {
      get;
      set;
    }
    public DateTime TerminalDateTime {
      get;
      set;
    }
    public override bool Equals(object obj) {
      return this.Equals(obj as NoOperationDTO);
    }
    public bool Equals(NoOperationDTO dto) {
      if (dto == null) {
        return false;
      }
      if (object.ReferenceEquals(this, dto)) {
        return true;
      }
      // DateTime equality compares ticks only, so equal times with different Kind values still
      // match.
      return object.Equals(this.POSSerialNumber, dto.POSSerialNumber) && object.Equals(this.TerminalId, dto.TerminalId) && object.Equals(this.TerminalName, dto.TerminalName) && object.Equals(this.TerminalDateTime, dto.TerminalDateTime);
    }
    public override int GetHashCode() {
      return FDM.JSON.Encoder.Encode(this).GetHashCode();
    }
  }
}
