/*
 * Holds one drawer-opening event for COM and .NET callers, keeping all values in a private
 * OpenDrawerDTO. Constructors and setters validate input before writing into that DTO, and
 * GetOpenDrawerDTO hands out a clone of it for sending. Equality, hash and text form all work on
 * that clone, so two events holding the same values count as equal.
 */
using System;
using System.Runtime.InteropServices;

using FDM.DTO;
using FDM.JSON;
using FDM.Client.COMInterface;

namespace FDM.Client
{
  /// <summary>
  /// Exposed to COM under a fixed class ID and ProgId. Members are reached only through
  /// IOpenDrawerEvent, because no class interface is generated.
  /// </summary>
  [ComVisible(true)]
  [Guid("D451CCE0-AD36-4A97-B201-E958B6118897")]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("FDM.Client.OpenDrawerEvent")]
  public sealed class OpenDrawerEvent : IOpenDrawerEvent
  {
    /// <summary>
    /// Never null: every constructor sets it by Init or Clone before anything else.
    /// </summary>
    private OpenDrawerDTO dto;

    /// <summary>
    /// Starts from DTOHelper.Clone of the other event's DTO; a null source gives the same default
    /// DTO as the parameterless constructor.
    /// </summary>
    internal OpenDrawerEvent(OpenDrawerEvent Event)
    {
      if (Event != null)
        dto = (OpenDrawerDTO)DTOHelper.Clone(Event.dto);
      else
        dto = (OpenDrawerDTO)DTOHelper.Init(new OpenDrawerDTO());
    }

    /// <summary>
    /// Starts from Init defaults; the validating constructors chain here first and then overwrite
    /// fields.
    /// </summary>
    public OpenDrawerEvent()
    {
      dto = (OpenDrawerDTO)DTOHelper.Init(new OpenDrawerDTO());
    }

    public OpenDrawerEvent(string POSSerialNumber, string TerminalId, string TerminalName, DateTime TerminalDateTime, long OperatorId, string OperatorName)
      : this()
    {
      // Nulls are checked first with ArgumentNullException, then content rules with
      // ArgumentException. TerminalName only has to be non-null and may be empty.
      if (POSSerialNumber == null)
        throw new ArgumentNullException("POSSerialNumber");

      if (TerminalId == null)
        throw new ArgumentNullException("TerminalId");

      if (TerminalName == null)
        throw new ArgumentNullException("TerminalName");

      if (OperatorName == null)
        throw new ArgumentNullException("OperatorName");

      if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
        throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");

      // The serial-number format is checked after the blank check, so a blank value gets the blank
      // message.
      if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
        throw new ArgumentException("Invalid serial number.", "POSSerialNumber");

      if (StringHelper.IsNullOrWhiteSpace(TerminalId))
        throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");

      // Only the two DateTime extremes are rejected, which also catches an unset
      // default(DateTime).
      if (DateTime.MinValue == TerminalDateTime || DateTime.MaxValue == TerminalDateTime)
        throw new ArgumentException("Invalid date or time specified", "TerminalDateTime");

      if (!Operator.ValidateOperatorId(OperatorId))
        throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");

      if (StringHelper.IsNullOrWhiteSpace(OperatorName))
        throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

      // The serial number and terminal fields are stored trimmed, but OperatorName is stored as
      // given here, while the OperatorName setter trims.
      dto.POSSerialNumber = POSSerialNumber.Trim();
      dto.TerminalId = TerminalId.Trim();
      dto.TerminalName = TerminalName.Trim();
      dto.TerminalDateTime = TerminalDateTime;
      dto.OperatorId = OperatorId;
      dto.OperatorName = OperatorName;
    }

    public OpenDrawerEvent(string POSSerialNumber, string TerminalId, string TerminalName, DateTime TerminalDateTime, string OperatorId, string OperatorName)
      : this()
    {
      if (POSSerialNumber == null)
        throw new ArgumentNullException("POSSerialNumber");

      if (TerminalId == null)
        throw new ArgumentNullException("TerminalId");

      if (TerminalName == null)
        throw new ArgumentNullException("TerminalName");

      if (OperatorName == null)
        throw new ArgumentNullException("OperatorName");

      if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
        throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");

      if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
        throw new ArgumentException("Invalid serial number.", "POSSerialNumber");

      if (StringHelper.IsNullOrWhiteSpace(TerminalId))
        throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");

      if (DateTime.MinValue == TerminalDateTime || DateTime.MaxValue == TerminalDateTime)
        throw new ArgumentException("Invalid date or time specified", "TerminalDateTime");

      if (!Operator.ValidateOperatorId(OperatorId))
        throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");

      if (StringHelper.IsNullOrWhiteSpace(OperatorName))
        throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

      // The TryParse result is not checked; the string has already passed ValidateOperatorId
      // above.
      long oid;
      Operator.TryParseSocialSecurityNumber(OperatorId, out oid);

      dto.POSSerialNumber = POSSerialNumber.Trim();
      dto.TerminalId = TerminalId.Trim();
      dto.TerminalName = TerminalName.Trim();
      dto.TerminalDateTime = TerminalDateTime;
      dto.OperatorId = oid;
      dto.OperatorName = OperatorName;
    }

    /// <summary>
    /// Variant without terminal fields: TerminalId and TerminalName keep whatever DTOHelper.Init
    /// gave them, and the time is stored as TerminalDateTime.
    /// </summary>
    public OpenDrawerEvent(string POSSerialNumber, DateTime POSDateTime, long OperatorId, string OperatorName)
      : this()
    {
      if (POSSerialNumber == null)
        throw new ArgumentNullException("POSSerialNumber");

      if (OperatorName == null)
        throw new ArgumentNullException("OperatorName");

      if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
        throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");

      if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
        throw new ArgumentException("Invalid serial number.", "POSSerialNumber");

      if (DateTime.MinValue == POSDateTime || DateTime.MaxValue == POSDateTime)
        throw new ArgumentException("Invalid date or time specified", "POSDateTime");

      if (!Operator.ValidateOperatorId(OperatorId))
        throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");

      if (StringHelper.IsNullOrWhiteSpace(OperatorName))
        throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

      dto.POSSerialNumber = POSSerialNumber.Trim();
      dto.TerminalDateTime = POSDateTime;
      dto.OperatorId = OperatorId;
      dto.OperatorName = OperatorName;
    }

    public OpenDrawerEvent(string POSSerialNumber, DateTime POSDateTime, string OperatorId, string OperatorName)
      : this()
    {
      if (POSSerialNumber == null)
        throw new ArgumentNullException("POSSerialNumber");

      if (OperatorName == null)
        throw new ArgumentNullException("OperatorName");

      if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
        throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");

      if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
        throw new ArgumentException("Invalid serial number.", "POSSerialNumber");

      if (DateTime.MinValue == POSDateTime || DateTime.MaxValue == POSDateTime)
        throw new ArgumentException("Invalid date or time specified", "POSDateTime");

      if (!Operator.ValidateOperatorId(OperatorId))
        throw new ArgumentException("The operator must be identified with a valid social security number.", "OperatorId");

      if (StringHelper.IsNullOrWhiteSpace(OperatorName))
        throw new ArgumentException("OperatorName can not be an empty string.", "OperatorName");

      long oid;
      Operator.TryParseSocialSecurityNumber(OperatorId, out oid);

      dto.POSSerialNumber = POSSerialNumber.Trim();
      dto.TerminalDateTime = POSDateTime;
      dto.OperatorId = oid;
      dto.OperatorName = OperatorName;
    }

    public string POSSerialNumber
    {
      get { return dto.POSSerialNumber; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        // Unlike the constructors, this setter has no blank check before validating the serial
        // number.
        if (!PointOfService.ValidateSerialNumber(value))
          throw new ArgumentException("This is not a valid serial number for a Point of Service.", "value");

        dto.POSSerialNumber = value.Trim();
      }
    }

    public string TerminalId
    {
      get { return dto.TerminalId; }
      // The TerminalId and TerminalName setters only reject null; a blank value is stored as an
      // empty string after trimming.
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        dto.TerminalId = value.Trim();
      }
    }

    public string TerminalName
    {
      get { return dto.TerminalName; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        dto.TerminalName = value.Trim();
      }
    }

    public DateTime TerminalDateTime
    {
      get { return dto.TerminalDateTime; }
      // There is no range check here, so MinValue or MaxValue can be set after construction.
      set { dto.TerminalDateTime = value; }
    }

    public long OperatorId
    {
      get { return dto.OperatorId; }
      set
      {
        if (!Operator.ValidateOperatorId(value))
          throw new ArgumentException("The operator must be identified with a valid social security number.", "value");

        dto.OperatorId = value;
      }
    }

    /// <summary>
    /// String form of the operator ID for COM callers through IOpenDrawerEvent. The setter parses
    /// the value and rejects whatever TryParseSocialSecurityNumber refuses.
    /// </summary>
    string IOpenDrawerEvent.OperatorId
    {
      set
      {
        long oid = 0;
        if (!Operator.TryParseSocialSecurityNumber(value, out oid))
          throw new ArgumentException("The operator must be identified with a valid social security number.", "value");

        dto.OperatorId = oid;
      }
      get
      {
        // An unset ID of 0 reads back as an empty string rather than a formatted number.
        if (0 == dto.OperatorId)
          return string.Empty;

        return Operator.FormatOperatorId(dto.OperatorId);
      }
    }

    public string OperatorName
    {
      get { return dto.OperatorName; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        dto.OperatorName = value.Trim();
      }
    }

    public string DrawerId
    {
      get { return dto.DrawerId; }
      // Drawer fields are stored without trimming and without checks beyond null.
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        dto.DrawerId = value;
      }
    }

    public string DrawerName
    {
      get { return dto.DrawerName; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        dto.DrawerName = value;
      }
    }

    internal OpenDrawerDTO GetOpenDrawerDTO()
    {
      // Callers get the DTOHelper.Clone result rather than the field itself.
      return (OpenDrawerDTO)DTOHelper.Clone(dto);
    }

    public override bool Equals(object obj)
    {
      OpenDrawerEvent that = obj as OpenDrawerEvent;
      if (null == that)
        return false;

      // Compares clones of both DTOs with DTOHelper.Equals; any object that is not an
      // OpenDrawerEvent, including null, is unequal.
      return DTOHelper.Equals(this.GetOpenDrawerDTO(), that.GetOpenDrawerDTO());
    }

    public override int GetHashCode()
    {
      // Hashes the JSON text, which is the same text ToString returns, so the hash changes
      // whenever any stored value changes.
      return Encoder.Encode(this.GetOpenDrawerDTO()).GetHashCode();
    }

    public override string ToString()
    {
      return Encoder.Encode(this.GetOpenDrawerDTO());
    }

    public string ToString(bool Formatted)
    {
      // Formatted output runs the compact JSON through Formatter.Format; false returns the plain
      // JSON.
      if (!Formatted)
        return this.ToString();

      return Formatter.Format(this.ToString());
    }
  }
}
