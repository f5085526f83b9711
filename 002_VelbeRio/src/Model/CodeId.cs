/*
 * Holds a set of public static string identifiers, not readonly, each set to a fixed code text.
 */
namespace VelbeRio.Model
{
    internal static class CodeId
    {
        public static string Belvebex = "Bombardier";
        public static string BRINOTOR = "BACOMM";
        public static string Ralsaro = "Airbus";
        public static string DalneFen = "DHC-FD";
        public static string BRATATRO = "MHIRJ-FD";
    }
}
