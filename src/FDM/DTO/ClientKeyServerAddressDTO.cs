/*
 * Data object for one server address: host, address type and port. Equality compares those three
 * values, and the hash comes from the JSON encoding.
 */
using System;
using FDM.JSON;

namespace FDM.DTO
{

  internal class ClientKeyServerAddressDTO : DTO
  {

    public override bool Equals(object obj)
    {
      return this.Equals(obj as ClientKeyServerAddressDTO);
    }

    public bool Equals(ClientKeyServerAddressDTO dto)
    {
      // Null is never equal; the same instance is always equal.
      if (dto == null) return false;
      if (object.ReferenceEquals(this, dto)) return true;
      return object.Equals(this.Address, dto.Address) && object.Equals(this.AddressType, dto.AddressType) && object.Equals(this.Port, dto.Port);
    }

    public override int GetHashCode()
    {
      return Encoder.Encode(this).GetHashCode();
    }

    public string Address { get; set; }
    public string AddressType { get; set; }
    public int Port { get; set; }
  }
}
