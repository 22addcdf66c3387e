/*
 * Posts a drawer in/out event as JSON to the "/client/DrawerInOut" path as soon as the object is
 * built, then keeps the reply as a DrawerInOutResult. The constructor sends the request, the two
 * ProcessReply overrides fill the result, and GetDrawerInOutResult either hands it out or rethrows
 * a stored failure.
 */
using System;
using System.Net;
using System.Text;

using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
  internal sealed class DrawerInOutAsyncResult : AsyncResultBase
  {
    private DrawerInOutEvent drawerinoutevent;
    private DrawerInOutResult result;

    internal DrawerInOutAsyncResult(FDMClient Owner, DrawerInOutEvent Event, AsyncCallback Callback, object State, string Salt)
      : base(Owner, Callback, State, Salt)
    {
      drawerinoutevent = Event;
      DrawerInOutDTO dto = drawerinoutevent.GetDrawerInOutDTO();
      string requestjson = FDM.JSON.Encoder.Encode(dto);
      this.SendRequest("/client/DrawerInOut", requestjson, drawerinoutevent.POSSerialNumber, drawerinoutevent.TerminalId);
    }

    protected override bool ProcessReply(string ServerVersion, HttpStatusCode Status, string JSON)
    {
      switch (Status)
      {
        case HttpStatusCode.OK:
        case HttpStatusCode.Created:
          // Only 200 and 201 count as success; any other status returns false and leaves result
          // null.
          result = new DrawerInOutResult(drawerinoutevent, JSON);
          return true;

        default:
          return false;
      }
    }

    protected override bool ProcessReply(string ServerVersion, HttpStatusCode Status, RestErrorReplyDTO Reply)
    {
      result = new DrawerInOutResult(drawerinoutevent, Reply);
      return true;
    }

    /// <summary>
    /// Read after completion: a stored failure is thrown wrapped in DrawerInOutException.
    /// </summary>
    internal DrawerInOutResult GetDrawerInOutResult()
    {
      if (innerException != null)
        throw new DrawerInOutException(innerException);

      return result;
    }
  }
}
