/*
 * Carries the fields of an open drawer request to the server. Equality compares all eight
 * properties by value, and hashing goes through the JSON encoding.
 */
using System;
using System.Text;

namespace FDM.DTO
{
    /// <summary>
    /// A POST open drawer DTO.
    /// </summary>
    /// <remarks>
    /// This class is used to send a open drawer request to the server.
    /// </remarks>
    internal class OpenDrawerDTO : DTO
    {
        public string POSSerialNumber { get; set; }
        public string TerminalId { get; set; }
        public string TerminalName { get; set; }
        public DateTime TerminalDateTime { get; set; }
        public long OperatorId { get; set; }
        public string OperatorName { get; set; }
        public string DrawerId { get; set; }
        public string DrawerName { get; set; }

        public override bool Equals(object obj)
        {
            // An argument that is not an OpenDrawerDTO becomes null and compares unequal.
            return Equals(obj as OpenDrawerDTO);
        }

        public bool Equals(OpenDrawerDTO dto)
        {
            if (null == dto)
                return false;

            if (object.ReferenceEquals(this, dto))
                return true;

            // TerminalDateTime is compared with DateTime.Equals, which looks at ticks and ignores
            // Kind, so a local and a UTC value with the same ticks are equal.
            return (
                    (object.Equals(POSSerialNumber, dto.POSSerialNumber) &&
                    object.Equals(TerminalId, dto.TerminalId) &&
                    object.Equals(TerminalName, dto.TerminalName) &&
                    object.Equals(TerminalDateTime, dto.TerminalDateTime) &&
                    object.Equals(OperatorId, dto.OperatorId) &&
                    object.Equals(OperatorName, dto.OperatorName) && 
                    object.Equals(DrawerId, dto.DrawerId) && 
                    object.Equals(DrawerName, dto.DrawerName))
                );
        }

        public override int GetHashCode()
        {
            // The hash is taken from the JSON text of the whole object.
            return JSON.Encoder.Encode(this).GetHashCode();
        }
    }
}
