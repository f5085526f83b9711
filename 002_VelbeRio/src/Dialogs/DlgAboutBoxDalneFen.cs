using VelbeRio.Properties;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// About box for DalneFen, with its splash image.
    /// </summary>
    public class DlgAboutBoxDalneFen : DlgAboutBox
    {
        public DlgAboutBoxDalneFen(string installerCodeId) : base(installerCodeId, Resources.FrontScreenDalneFen)
        {
        }
    }
}
