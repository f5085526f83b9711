using VelbeRio.Properties;

namespace VelbeRio.Dialogs
{
    /// <summary>
    /// About box for Belvebex and BRINOTOR, with its splash image.
    /// </summary>
    public class DlgAboutBoxBA : DlgAboutBox
    {
        public DlgAboutBoxBA(string installerCodeId) : base(installerCodeId, Resources.FrontScreenBA)
        {
        }
    }
}
