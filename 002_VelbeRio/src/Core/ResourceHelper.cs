using System.Drawing;
using VelbeRio.Properties;

namespace VelbeRio.Core
{
    public static class ResourceHelper
    {
        /// <summary>
        /// The company's icon (a resource named by its code id), else the console icon.
        /// </summary>
        public static Icon GetFormIcon(string codeId)
        {
            var icon = string.IsNullOrEmpty(codeId) ? null : Resources.ResourceManager.GetObject(codeId) as Icon;
            return icon ?? Resources.Console;
        }
    }
}
