/*
 * Data object pairing a server name with its list of addresses. Equality checks ServerName and
 * Addresses with object.Equals, so comparing the list rests on the Equals of
 * ClientKeyServerAddressListDTO, and the hash uses the JSON encoding.
 */
using System;
using FDM.JSON;

namespace FDM.DTO
{

  internal class ClientKeyServerDTO : DTO
  {

    public override bool Equals(object obj)
    {
      return this.Equals(obj as ClientKeyServerDTO);
    }

    public bool Equals(ClientKeyServerDTO dto)
    {
      if (dto == null) return false;
      if (object.ReferenceEquals(this, dto)) return true;
      return object.Equals(this.ServerName, dto.ServerName) && object.Equals(this.Addresses, dto.Addresses);
    }

    public override int GetHashCode()
    {
      return Encoder.Encode(this).GetHashCode();
    }

    public string ServerName { get; set; }
    public ClientKeyServerAddressListDTO Addresses { get; set; }

    public ClientKeyServerDTO()
    {
    }
  }
}
