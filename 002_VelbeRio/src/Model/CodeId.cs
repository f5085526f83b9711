namespace VelbeRio.Model
{
    /// <summary>
    /// Manufacturer codes compared as strings; some differ from their member names.
    /// </summary>
    internal static class CodeId
    {
        public static string Bombardier = "Bombardier";
        public static string BACOMM = "BACOMM";
        public static string Airbus = "Airbus";
        public static string DeHavilland = "DHC-FD";
        public static string MHIRJ = "MHIRJ-FD";
    }
}
