/*
 * Lets an HTTP error status be read as a normal response instead of an exception.
 */
namespace FDM.Client {
  static class ExtensionsMethods {
    public static System.Net.WebResponse GetResponseEvenOnError(this System.Net.HttpWebRequest request) {
      try {
        return request.GetResponse();
      }
      catch (System.Net.WebException ex) {
        if (ex.Response != null) {
          return ex.Response;
        }
        // Rethrows when there is no response at all, such as a connection failure.
        throw;
      }
    }
  }
}
