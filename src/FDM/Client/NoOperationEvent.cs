/*
 * Wraps a NoOperationDTO for a point of service terminal in a COM-visible object, using the same
 * layout as ClockOnOffEvent. It has one private dto field, a parameterless constructor that
 * initialises it through DTOHelper.Init, and checking constructors that chain to that one. It
 * holds only the serial number, terminal details and a timestamp, with no operator, transaction or
 * VAT data. Equality, hashing and text output all work on the value returned by GetNoOperationDTO,
 * and hashing and text use its JSON encoding.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FDM.Client
{
    [ComVisible(true)]
    [Guid("DA1FC81F-2100-4DD2-9F38-3D4C14488678")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FDM.Client.NoOperationEvent")]
    public sealed class NoOperationEvent : COMInterface.INoOperationEvent
    {
        #region Properties
        private FDM.DTO.NoOperationDTO dto = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Internal copy constructor. A non-null source has its dto passed through DTOHelper.Clone.
        /// A null source gives the same state as the parameterless constructor.
        /// </summary>
        internal NoOperationEvent(NoOperationEvent Event)
        {
            if (null != Event)
            {
                this.dto = FDM.DTO.DTOHelper.Clone(Event.dto);
            }
            else
            {
                this.dto = FDM.DTO.DTOHelper.Init(new FDM.DTO.NoOperationDTO());
            }
        }

        public NoOperationEvent()
        {
            this.dto = FDM.DTO.DTOHelper.Init(new FDM.DTO.NoOperationDTO());
        }

        /// <summary>
        /// Null checks for all three strings run before the content checks. TerminalName is only
        /// null-checked, so a blank name is stored as an empty string after Trim.
        /// </summary>
        public NoOperationEvent(string POSSerialNumber, string TerminalId, string TerminalName, DateTime TerminalDateTime)
            :this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }
            if (null == TerminalId) { throw new ArgumentNullException("TerminalId"); }
            if (null == TerminalName) { throw new ArgumentNullException("TerminalName"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (StringHelper.IsNullOrWhiteSpace(TerminalId))
            {
                throw new ArgumentException("TerminalId can not be an empty string.", "TerminalId");
            }

            // default(DateTime) equals MinValue, so an unset timestamp is refused here. Any value
            // other than the two extremes passes.
            if (DateTime.MinValue == TerminalDateTime || DateTime.MaxValue == TerminalDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "TerminalDateTime");
            }

            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalId = TerminalId.Trim();
            this.dto.TerminalName = TerminalName.Trim();
            this.dto.TerminalDateTime = TerminalDateTime;
        }

        /// <summary>
        /// Serial-number-only form. The POSDateTime argument is stored in TerminalDateTime, and
        /// TerminalId and TerminalName keep the values DTOHelper.Init gave them.
        /// </summary>
        public NoOperationEvent(string POSSerialNumber, DateTime POSDateTime)
            : this()
        {
            if (null == POSSerialNumber) { throw new ArgumentNullException("POSSerialNumber"); }

            if (StringHelper.IsNullOrWhiteSpace(POSSerialNumber))
            {
                throw new ArgumentException("POSSerialNumber can not be an empty string.", "POSSerialNumber");
            }

            if (!PointOfService.ValidateSerialNumber(POSSerialNumber))
            {
                throw new ArgumentException("Invalid serial number.", "POSSerialNumber");
            }

            if (DateTime.MinValue == POSDateTime || DateTime.MaxValue == POSDateTime)
            {
                throw new ArgumentException("Invalid date or time specified", "POSDateTime");
            }

            this.dto.POSSerialNumber = POSSerialNumber.Trim();
            this.dto.TerminalDateTime = POSDateTime;
        }
        #endregion

        #region Public Accessors
        public string POSSerialNumber
        {
            get { return this.dto.POSSerialNumber; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                // ValidateSerialNumber also returns false for blank text, so a blank value throws
                // here with this message instead of the constructors' empty-string one.
                if (!PointOfService.ValidateSerialNumber(value))
                {
                    throw new ArgumentException("This is not a valid serial number for a Point of Service.", "value");
                }
                this.dto.POSSerialNumber = value.Trim();
            }
        }

        public string TerminalId
        {
            get { return this.dto.TerminalId; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                this.dto.TerminalId = value.Trim();
            }
        }

        public string TerminalName
        {
            get { return this.dto.TerminalName; }
            set
            {
                if (null == value) { throw new ArgumentNullException("value"); }
                this.dto.TerminalName = value.Trim();
            }
        }

        /// <summary>
        /// Stored without the MinValue and MaxValue check that both constructors apply.
        /// </summary>
        public DateTime TerminalDateTime
        {
            get { return this.dto.TerminalDateTime; }
            set { this.dto.TerminalDateTime = value; }
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Equals, GetHashCode and ToString all read the DTO through this method instead of the
        /// field.
        /// </summary>
        internal FDM.DTO.NoOperationDTO GetNoOperationDTO()
        {
            return FDM.DTO.DTOHelper.Clone(this.dto);
        }

        public override bool Equals(object obj)
        {
            NoOperationEvent rEvent = obj as NoOperationEvent;
            if (null == rEvent) { return false; }

            return FDM.DTO.DTOHelper.Equals(this.GetNoOperationDTO(), rEvent.GetNoOperationDTO());
        }

        /// <summary>
        /// The hash is that of the JSON text, so it changes whenever any encoded field is set.
        /// </summary>
        public override int GetHashCode()
        {
            return FDM.JSON.Encoder.Encode(this.GetNoOperationDTO()).GetHashCode();
        }

        public override string ToString()
        {
            return FDM.JSON.Encoder.Encode(this.GetNoOperationDTO());
        }

        public string ToString(bool Formatted)
        {
            if (!Formatted)
            {
                return this.ToString();
            }

            return FDM.JSON.Formatter.Format(this.ToString());
        }
        #endregion
    }
}
