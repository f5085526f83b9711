/*
 * Pairs a local drive letter with a share URL; ToString prints only the URL when no drive letter
 * is set, otherwise "drive - url".
 */
namespace VelbeRio.Core.MapDrive
{
    public class MappedDrive
    {
        public string Drive { get; set; }
        public string Url { get; set; }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Drive))
                return Url;
            return $"{Drive} - {Url}";
        }
    }
}
