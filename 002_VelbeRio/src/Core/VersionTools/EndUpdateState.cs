/*
 * Outcomes an update run can end with; OK is the default value.
 */
namespace VelbeRio.Core.VersionTools
{
    public enum EndUpdateState
    {
        OK,
        Cancel,
        Error
    }
}
