/*
 * Fetches the XZ report CSV for one day from the server on a background thread and reports the
 * outcome through IAsyncResult. The constructor starts the thread at once, using raw sockets or
 * HttpWebRequest depending on the owner's WebBrowserMode. Both paths try every address of every
 * server name in turn and stop at the first full reply. Either path ends in CompleteRequest, which
 * marks the object done, signals the wait handle and runs the callback. GetData is then read to
 * get the CSV or the last failure.
 */
using System;
using System.Net;
using System.Threading;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Net.Sockets;

using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
  internal sealed class GetXZReportsAsyncResult : IAsyncResult
  {
    private FDMClient owner;
    private Languages language;
    private AsyncCallback callback;
    private object state;
    /// <summary>
    /// Created only on demand by AsyncWaitHandle; CompleteRequest sets it only if it exists.
    /// </summary>
    private ManualResetEvent waithandle;
    private bool completed;
    private string salt;
    private DateTime date;
    private Thread requestthread;
    /// <summary>
    /// Left null on success; otherwise it takes the last exception seen, which GetData rethrows
    /// wrapped.
    /// </summary>
    private Exception innerException;
    /// <summary>
    /// Starts empty, so GetData returns an empty string if every address ended without a full reply
    /// and without an exception.
    /// </summary>
    private string csv;

    internal GetXZReportsAsyncResult(FDMClient Owner, DateTime Date, AsyncCallback Callback, object State, string Salt)
    {
      owner = Owner;
      date = Date;
      language = owner.Language;
      callback = Callback;
      state = State;
      salt = Salt;
      csv = string.Empty;

      waithandle = null;
      completed = false;
      innerException = null;

      if (owner.WebBrowserMode)
        requestthread = new Thread(this.WebRequestThreadFunction);
      else
        requestthread = new Thread(this.SocketThreadFunction);

      // The thread is a background thread, so it does not keep the process alive, and it is
      // started before the constructor returns, so callers need no separate start call.
      requestthread.SetApartmentState(ApartmentState.STA);
      requestthread.Name = "GetXZReports async request thread.";
      requestthread.IsBackground = true;
      requestthread.Start();
    }

    private void SocketThreadFunction()
    {
      Exception lastexception = null;
      string[] names = owner.GetServerNames();
      foreach (string name in names)
      {
        ServerAddress[] addresses = owner.GetServerAddresses(name);
        if (addresses != null)
        {
          foreach (ServerAddress address in addresses)
          {
            Socket socket = null;
            try
            {
              IPAddress[] ipa = Dns.GetHostAddresses(address.Address);
              // A name that resolves to no addresses is skipped without recording an error.
              if (ipa == null || ipa.Length == 0) continue;

              socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
              socket.Blocking = true;

              socket.NoDelay = true;
              // Timeouts are in milliseconds: a silent server fails this address after 20 seconds,
              // and the loop moves on to the next one.
              socket.ReceiveTimeout = 20000;
              socket.SendTimeout = 20000;

              socket.Connect(ipa, address.Port);

              // This local date is the current time in RFC 1123 form, which is signed below;
              // this.date is the report day, written as yyyyMMdd in the path.
              string date = DateTime.SpecifyKind(DateTime.Now.ToUniversalTime(), DateTimeKind.Utc).ToString("r", CultureInfo.InvariantCulture);

              StringBuilder sb = new StringBuilder();
              sb.Append("GET ");
              sb.Append("/client/XZReports/");
              sb.AppendFormat("{0:yyyyMMdd}", this.date);
              sb.Append(" HTTP/1.1\r\n");
              sb.Append("Accept-Language: ");
              switch (this.language)
              {
                case Languages.Nederlands: sb.Append("nl\r\n"); break;
                case Languages.Français: sb.Append("fr\r\n"); break;
                case Languages.Deutsch: sb.Append("de\r\n"); break;
                default: sb.Append("en\r\n"); break;
              }
              sb.Append("Date: ");
              sb.Append(date);
              sb.Append("\r\n");
              sb.Append("Authorization: FDM ");
              // The signature covers the method, the Date header value and the salt, with an empty
              // body, so the Date header must carry exactly the same string.
              sb.Append(Rest.RestAuthentication.CreateHash("GET", date, salt, string.Empty));
              sb.Append("\r\n");
              sb.Append("Host: ");
              sb.Append(address.Address);
              // Port 80 is the HTTP default, so Host carries a port only for other ports, e.g.
              // "host:8080".
              if (80 != address.Port)
              {
                sb.Append(":");
                sb.Append(address.Port);
              }
              sb.Append("\r\n");
              sb.Append("Connection: Close\r\n");
              sb.Append("\r\n");

              byte[] requestbytes = Encoding.UTF8.GetBytes(sb.ToString());

              int bytessent = socket.Send(requestbytes, SocketFlags.None);
              // A partial send is not retried; this address is given up and the next one is tried.
              if (requestbytes.Length == bytessent)
              {
                SimpleHttpResponseParser parser = new SimpleHttpResponseParser();

                // Receive all data
                byte[] receivebytes = new byte[4096];
                int byteread = socket.Receive(receivebytes, SocketFlags.None);
                parser.ParseBytes(receivebytes, 0, byteread);
                // Reads until the parser has a whole response or the server closes the connection
                // (Receive returns 0). A close before completion drops this address without
                // recording an exception.
                while (0 < byteread && !parser.IsComplete)
                {
                  byteread = socket.Receive(receivebytes, SocketFlags.None);
                  parser.ParseBytes(receivebytes, 0, byteread);
                }

                if (parser.IsComplete)
                {
                  RestStringReplyDTO reply = FDM.JSON.Decoder.DecodeRestStringReplyDTO(parser.GetBody());
                  if (reply.ResponseStatus)
                  {
                    csv = reply.Data;
                  }
                  else
                  {
                    // Error replies become CSV rows "9999;code;message", with semicolons in the
                    // message replaced by commas so each row keeps three fields; e.g. code 12 with
                    // message "a;b" gives "9999;12;a,b".
                    sb = new StringBuilder();

                    foreach (RestErrorDTO ed in reply.Errors)
                    {
                      sb.Append("9999;");
                      sb.Append(ed.Code);
                      sb.Append(";");
                      sb.Append(ed.Message.Replace(';', ','));
                      sb.Append("\r\n");
                    }

                    csv = sb.ToString();
                  }

                  // A success and a server error both end the search, because the reply is final
                  // and no further address is tried.
                  this.CompleteRequest();
                  return;
                }
              }
            }
            catch (Exception exception)
            {
              Log.Debug(exception);
              lastexception = exception;
            }
            finally
            {
              if (socket != null)
                socket.Close();
            }
          }
        }
      }

      // Reached only when no address gave a full reply; lastexception may still be null.
      if (innerException == null)
        innerException = lastexception;

      this.CompleteRequest();
    }

    private void WebRequestThreadFunction()
    {
      Exception lastexception = null;
      string[] names = owner.GetServerNames();

      foreach (string name in names)
      {
        ServerAddress[] addresses = owner.GetServerAddresses(name);
        if (addresses != null)
        {
          foreach (ServerAddress address in addresses)
          {
            WebResponse response = null;
            try
            {
              string date = DateTime.SpecifyKind(DateTime.Now.ToUniversalTime(), DateTimeKind.Utc).ToString("r", CultureInfo.InvariantCulture);

              StringBuilder sb = new StringBuilder();
              sb.Append(address.GetURL());
              sb.Append("/client/XZReports/");
              sb.Append(this.date.ToString("yyyyMMdd"));
              string url = sb.ToString();

              // These ServicePointManager settings are process-wide, not limited to this request.
              ServicePointManager.Expect100Continue = false;
              ServicePointManager.DefaultConnectionLimit = 50;
              ServicePointManager.UseNagleAlgorithm = false;
              ServicePointManager.CheckCertificateRevocationList = false;

              HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
              request.Proxy = null;
              request.Timeout = 20000;
              request.Method = "GET";
              request.KeepAlive = false;
              request.AllowAutoRedirect = false;

              switch (language)
              {
                case Languages.Nederlands: request.Headers["Accept-Language"] = "nl"; break;
                case Languages.Français: request.Headers["Accept-Language"] = "fr"; break;
                case Languages.Deutsch: request.Headers["Accept-Language"] = "de"; break;
                default: request.Headers["Accept-Language"] = "en"; break;
              }

              // The header collection of HttpWebRequest rejects a Date header set through its
              // indexer. The non-public AddWithoutValidate is therefore called by reflection to
              // place the exact string that was signed.
              MethodInfo mi = request.Headers.GetType().GetMethod("AddWithoutValidate", BindingFlags.Instance | BindingFlags.NonPublic);
              mi.Invoke(request.Headers, new string[] { "Date", date });

              request.Headers["Authorization"] = "FDM " + Rest.RestAuthentication.CreateHash("GET", date, salt, string.Empty);

              response = request.GetResponseEvenOnError();
              if (response != null)
              {
                System.IO.Stream responsestream = response.GetResponseStream();
                System.IO.StreamReader responsereader = new System.IO.StreamReader(responsestream);
                // The body is trimmed before decoding; the reader and response are closed here,
                // and the finally block closes the response again.
                string responsejson = responsereader.ReadToEnd().Trim();

                responsereader.Close();
                responsestream.Close();
                responsereader.Dispose();
                responsestream.Dispose();
                response.Close();

                RestStringReplyDTO reply = FDM.JSON.Decoder.DecodeRestStringReplyDTO(responsejson);
                if (reply.ResponseStatus)
                {
                  csv = reply.Data;
                }
                else
                {
                  sb = new StringBuilder();

                  foreach (RestErrorDTO ed in reply.Errors)
                  {
                    sb.Append("9999;");
                    sb.Append(ed.Code);
                    sb.Append(";");
                    sb.Append(ed.Message.Replace(';', ','));
                    sb.Append("\r\n");
                  }

                  csv = sb.ToString();
                }

                this.CompleteRequest();
                return;
              }
            }
            catch (Exception exception)
            {
              Log.Debug(exception);
              lastexception = exception;
            }
            finally
            {
              if (response != null)
                response.Close();
            }
          }
        }
      }

      if (innerException == null)
        innerException = lastexception;

      this.CompleteRequest();
    }

    public object AsyncState
    {
      get { return state; }
    }

    public WaitHandle AsyncWaitHandle
    {
      get
      {
        // Created under the same lock that CompleteRequest takes, and already signalled if the
        // request has finished, so a waiter can't miss the completion.
        lock (this)
          if (waithandle == null)
            waithandle = new ManualResetEvent(this.IsCompleted);

        return waithandle;
      }
    }

    public bool CompletedSynchronously
    {
      get { return false; }
    }

    public bool IsCompleted
    {
      get { return completed; }
    }

    /// <summary>
    /// Sets completed and the handle inside the lock before calling back, so the callback already
    /// sees IsCompleted as true and can call GetData.
    /// </summary>
    private void CompleteRequest()
    {
      lock (this)
      {
        completed = true;

        if (waithandle != null)
          waithandle.Set();
      }

      // The request is done: a failing callback of the caller must not send it again.
      try
      {
        if (callback != null)
          callback(this);
      }
      catch (Exception exception)
      {
        Log.Debug(exception);
      }
    }

    /// <summary>
    /// Meant for use after completion; a stored failure surfaces as GetXZReportsException, with the
    /// original as inner exception.
    /// </summary>
    internal string GetData()
    {
      if (innerException != null)
        throw new GetXZReportsException(innerException);

      return csv;
    }
  }
}
