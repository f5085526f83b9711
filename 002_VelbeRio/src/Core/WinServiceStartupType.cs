/*
 * Windows service startup modes with explicit values; zero means undefined.
 */
namespace VelbeRio.Core
{
    public enum WinServiceStartupType
    {
        Undefinied = 0,
        AutomaticDelayed = 1,
        Automatic = 2,
        Manual = 3,
        Disabled = 4
    }
}
