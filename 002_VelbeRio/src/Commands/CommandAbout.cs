using VelbeRio.Dialogs;
using VelbeRio.Model;

namespace VelbeRio.Commands
{
    class CommandAbout : VelbeRioCommand
    {
        /// <summary>
        /// Belvebex and BRINOTOR share the BA form. Any code not matched below, including an
        /// unrecognised one, falls through to the generic DlgAboutBox. Every dialog gets the code,
        /// so one form can serve more than one customer.
        /// </summary>
        public override void Execute()
        {
			// BA gets its own About form
			if ( model.InstallerCodeID == VelbeRio.Model.CodeId.Belvebex
				||	 model.InstallerCodeID == VelbeRio.Model.CodeId.BRINOTOR)
			{
				DlgAboutBoxBA dlgAboutBA = new DlgAboutBoxBA( model.InstallerCodeID );
				dlgAboutBA.ShowDialog();
			}
			else
				if ( model.InstallerCodeID == VelbeRio.Model.CodeId.Ralsaro )
			{
				DlgAboutBoxRalsaro dlgAboutBoxRalsaro = new DlgAboutBoxRalsaro( model.InstallerCodeID );
				dlgAboutBoxRalsaro.ShowDialog();
			}
			else
			if ( model.InstallerCodeID == VelbeRio.Model.CodeId.DalneFen )
			{
				DlgAboutBoxDalneFen dlgAboutBoxDH = new DlgAboutBoxDalneFen( model.InstallerCodeID );
				dlgAboutBoxDH.ShowDialog();
			}
			else
			if ( model.InstallerCodeID == VelbeRio.Model.CodeId.BRATATRO )
			{
				dlgAboutBoxBRATATRO dlgAboutBoxBRATATRO = new dlgAboutBoxBRATATRO( model.InstallerCodeID );
				dlgAboutBoxBRATATRO.ShowDialog();
			}
			else
			{ 
				DlgAboutBox dlgAboutBox = new DlgAboutBox( model.InstallerCodeID );
				dlgAboutBox.ShowDialog();
			}
        }
    }
}
