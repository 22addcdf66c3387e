/*
 * String checks for null or blank values; the second also counts the character '0' as blank.
 */
namespace FDM.Client {
  static class StringHelper {
    internal static bool IsNullOrWhiteSpace(this string value) {
      if (value == null || value.Length == 0) {
        return true;
      }
      foreach (char c in value) {
        if (!char.IsWhiteSpace(c)) {
          return false;
        }
      }
      return true;
    }
    internal static bool IsNullOrWhiteSpaceOrAllZeroes(string value) {
      if (value == null || value.Length == 0) {
        return true;
      }
      foreach (char c in value) {
        // For example, " 00 0" returns true and "0a" returns false.
        if (!char.IsWhiteSpace(c) && '0' != c) {
          return false;
        }
      }
      return true;
    }
  }
}
