/*
 * Wraps a .NET IAsyncResult so COM clients can wait on and poll an asynchronous operation. An
 * instance is built with a COM callback and a state object before the operation's result exists.
 * It is then bound to that result either by SetIAsyncResult or by the first call to
 * CallbackHandler. Until it is bound, Wait, WaitWithTimeout, IsCompleted and
 * CompletedSynchronously all report false. CallbackHandler passes completion on to the COM
 * callback.
 */
namespace FDM.Client.COMInterface {
  [
    System.Runtime.InteropServices.ComVisible(true),
    System.ComponentModel.Browsable(false),
    System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
    System.Runtime.InteropServices.ProgId("FDM.Client.COMAsyncResult"),
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None),
    System.Runtime.InteropServices.Guid("AB9F9E76-62F1-4F7A-81C4-CC7905E79C35")
  ]
  public sealed class COMAsyncResult : ICOMAsyncResult {
    #region Fields

    ICOMAsyncCallback comcallback;
    object state;
    System.IAsyncResult iAsyncResult;

    #endregion

    #region Constructors

    internal COMAsyncResult(ICOMAsyncCallback ComCallback, object State) {
      this.comcallback = ComCallback;
      this.state = State;
      this.iAsyncResult = null;
    }

    #endregion

    /// <summary>
    /// Only the first binding is kept, so a later call leaves the stored result unchanged. The
    /// method returns this so the call can be chained.
    /// </summary>
    internal COMAsyncResult SetIAsyncResult(System.IAsyncResult Result) {
      if (this.iAsyncResult == null) {
        this.iAsyncResult = Result;
      }
      return this;
    }

    internal System.IAsyncResult IAsyncResult {
      get {
        return this.iAsyncResult;
      }
    }

    #region ICOMAsyncResult members

    public object AsyncState {
      get {
        return this.state;
      }
    }
    public bool Wait() {
      if (this.iAsyncResult == null) {
        return false;
      }
      // Make sure async mechanism finishes
      System.Threading.WaitHandle wh = this.iAsyncResult.AsyncWaitHandle;
      if (wh == null) {
        return false;
      }
      // Blocks until the handle is signaled; when nothing is bound or the handle is null it
      // returns false instead of throwing.
      return wh.WaitOne();
    }
    public bool WaitWithTimeout(int Milliseconds) {
      if (this.iAsyncResult == null) {
        return false;
      }
      // Make sure async mechanism finishes
      System.Threading.WaitHandle wh = this.iAsyncResult.AsyncWaitHandle;
      if (wh == null) {
        return false;
      }
      // Returns false if the timeout passes first; a value of -1 waits without limit.
      return wh.WaitOne(Milliseconds);
    }
    public bool CompletedSynchronously {
      get {
        if (this.iAsyncResult == null) {
          return false;
        }
        return this.iAsyncResult.CompletedSynchronously;
      }
    }
    public bool IsCompleted {
      get {
        if (this.iAsyncResult == null) {
          return false;
        }
        return this.iAsyncResult.IsCompleted;
      }
    }

    #endregion

    public override bool Equals(object obj) {
      COMAsyncResult carObj = obj as COMAsyncResult;
      if (carObj == null) {
        return false;
      }
      // Two wrappers are equal when their wrapped results are equal, whatever their callbacks or
      // states.
      return object.Equals(carObj.iAsyncResult, this.iAsyncResult);
    }
    public override int GetHashCode() {
      if (this.iAsyncResult == null) {
        return base.GetHashCode();
      }
      return this.iAsyncResult.GetHashCode();
    }
    public override string ToString() {
      if (this.iAsyncResult == null) {
        return base.ToString();
      }
      return this.iAsyncResult.ToString();
    }

    /// <summary>
    /// The callback can run before SetIAsyncResult is called, so it binds here; the later
    /// SetIAsyncResult call then keeps this first value.
    /// </summary>
    internal void CallbackHandler(System.IAsyncResult ar) {
      if (this.iAsyncResult == null) {
        this.SetIAsyncResult(ar);
      }
      // Any result other than the bound one is ignored, so the COM callback only fires for the
      // wrapped operation.
      if (!object.Equals(ar, this.iAsyncResult)) {
        return;
      }
      if (this.comcallback != null) {
        comcallback.Callback(this);
      }
    }
  }
}
