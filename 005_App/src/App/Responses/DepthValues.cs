/*
 * Holds the literal "infinity" as the only named Depth value.
 */
namespace App.Responses
{
    internal class DepthValues
    {
        internal const string Infinity = "infinity";
    }
}
