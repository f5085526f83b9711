/*
 * Declares an empty internal class that has no members or behaviour.
 */
#pragma warning disable 1591

namespace App.Responses
{
    internal class Sentinel
    {
    }
}
