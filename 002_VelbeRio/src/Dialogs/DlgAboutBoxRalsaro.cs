using VelbeRio.Properties;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// About box for Ralsaro, with its splash image.
    /// </summary>
    public class DlgAboutBoxRalsaro : DlgAboutBox
    {
        public DlgAboutBoxRalsaro(string installerCodeId) : base(installerCodeId, Resources.FrontScreenRalsaro)
        {
        }
    }
}
