using System;
using System.IO;
using System.Reflection;
using DigitalRightsEditor.Core.Properties;

// ReSharper disable once CheckNamespace
namespace DigitalRightsEditor.Core
{
    /// <summary>
    /// Utilities
    /// </summary>
    public static class Utilities
    {
        #region CopyStream

        /// <summary>
        /// Copies the bytes in the input stream to byte stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// output
        /// </exception>
        public static void CopyStream(Stream input, Stream output)
        {
            if (input == null) throw new ArgumentNullException("input", Resources.ArgumentNull_InputStream);
            if (output == null) throw new ArgumentNullException("output", Resources.ArgumentNull_OutputStream);

            // The buffer size only changes the chunking, not the bytes copied.
            byte[] buffer = new byte[8192]; // Fairly arbitrary size
            int bytesRead;

            // Copies from the current positions until Read returns 0; neither stream is rewound or
            // flushed here.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        #endregion

        #region ExePath

        /// <summary>
        /// Gets the path relative to the executing assembly.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>A path relative to the assembly path.</returns>
        public static string GetExeRelativePath(string path)
        {
            // A null, empty or relative path is resolved against the directory of the executing
            // assembly, and a rooted path is returned unchanged. "a.xml" becomes that directory
            // plus "a.xml", and null returns the directory itself.
            return (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path)) ?
                Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), path ?? string.Empty) :
                path;
        }

        #endregion
    }
}
