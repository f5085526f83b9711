using System;

namespace VelbeRio.Core.VersionTools
{
    /// <summary>
    /// Ends an update run as cancelled.
    /// </summary>
    public class CancelException : Exception
    {
    }
}
