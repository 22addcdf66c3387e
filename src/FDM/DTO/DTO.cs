using System;


namespace FDM.DTO {
    #region Class
    /// <summary>
    /// Derived DTOs cross AppDomain boundaries by reference, not as copies.
    /// </summary>
    internal abstract class DTO : MarshalByRefObject {
        public override object InitializeLifetimeService() {
            return null; // Ensures remote objects live forever.
        } //InitializeLifetimeService

        protected DTO() { }
    } // DTO class
    #endregion
}
