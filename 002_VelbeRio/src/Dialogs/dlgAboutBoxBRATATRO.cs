using VelbeRio.Properties;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// About box for BRATATRO, with its splash image.
    /// </summary>
    public class dlgAboutBoxBRATATRO : DlgAboutBox
    {
        public dlgAboutBoxBRATATRO(string installerCodeId) : base(installerCodeId, Resources.FrontScreenBRATATRO)
        {
        }
    }
}
