// Stand-in for the maker's library (Jaltelio.Common): its logging helper and its byte formatter.
// Both do their real work here: NLogHelper hands out NLog loggers, ByteStyler writes bytes as hex text.
using System.Linq;
using NLog;

namespace Jaltelio.Common.Utils.Logging
{
    public static class NLogHelper
    {
        public static ILogger CreateOrGetLogger(string name)
        {
            return LogManager.GetLogger(name);
        }

        /// <summary>
        /// One logger per name; the further name parts (file, folder, ...) are joined into it.
        /// </summary>
        public static ILogger CreateOrGetMultiLogger(string name, string prefix, string folder, string suffix, string extension)
        {
            return LogManager.GetLogger(string.Join(".", new[] { name, prefix, folder, suffix, extension }.Where(p => !string.IsNullOrEmpty(p))));
        }
    }
}

namespace ByteArrayStyle
{
    public static class ByteStyler
    {
        public static string ToString(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
