/// <summary>
/// Specifies the levels of logging.
/// </summary>
internal enum LogLevels
{
    /// <summary>
    /// The values are bit flags. ALL is 31 (1+2+4+8+16), and DEFAULT is 24, which is ERROR plus
    /// FATAL.
    /// </summary>
    NONE = 0,
    DEBUG = 1,
    INFO = 2,
    WARN = 4,
    ERROR = 8,
    FATAL = 16,
    ALL = 31,
    DEFAULT = 24
}
