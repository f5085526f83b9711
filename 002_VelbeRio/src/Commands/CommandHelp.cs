/*
 * Opens the training help page for the signed-in account in the system's default web handler.
 * Execute picks one absolute address from model.CodeID: two codes share one address, three other
 * codes each have their own, and every other code gets a fallback. It then starts that address as
 * a process.
 */
using VelbeRio.Dialogs;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace VelbeRio.Commands
{
    /// <summary>
    /// Reads only model.CodeID, model.IsPubFleet and model.SpecialLoginTable, and changes no state.
    /// </summary>
    class CommandHelp : VelbeRioCommand
    {
        public override void Execute()
        {
            // Every branch below overwrites this, so the empty start value never reaches the Uri
            // constructor.
            string _tmpUrl = "";
            // Inside each code branch, the public-fleet, login-table and default cases all assign
            // the same address, so only CodeID decides the result.
            if (model.CodeID == VelbeRio.Model.CodeId.Belvebex || (model.CodeID == VelbeRio.Model.CodeId.BRINOTOR))
            {
                if (model.IsPubFleet == "Y")
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training/Index.html";
                }
                else if (model.SpecialLoginTable)
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training/Index.html";
                }
                else
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training/Index.html";
                }
            }
            else if (model.CodeID == VelbeRio.Model.CodeId.Ralsaro)
            {
                if (model.IsPubFleet == "Y")
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-A/Index.html";
                }
                else if (model.SpecialLoginTable)
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-A/Index.html";
                }
                else
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-A/Index.html";
                }
            }
            else if (model.CodeID == VelbeRio.Model.CodeId.DalneFen)
            {
                if (model.IsPubFleet == "Y")
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-D/Index.html";
                }
                else if (model.SpecialLoginTable)
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-D/Index.html";
                }
                else
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-D/Index.html";
                }
            }
            else if (model.CodeID == VelbeRio.Model.CodeId.BRATATRO)
            {
                if (model.IsPubFleet == "Y")
                {
                    _tmpUrl = "https://www.docsportal.example/INFO/Fleet-Manager-Training-M/Index.html";
                }
                else if (model.SpecialLoginTable)
                {
                    _tmpUrl = "https://www.docsportal.example/INFO/Fleet-Manager-Training-M/Index.html";
                }
                else
                {
                    _tmpUrl = "https://www.docsportal.example/INFO/Fleet-Manager-Training-M/Index.html";
                }
            }
            else
            {
                // Any CodeID not matched by the branches above lands here.
                if(model.IsPubFleet == "Y")
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-G/Index.html";
                }
                else if (model.SpecialLoginTable)
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-G/Index.html";
                }
                else
                {
                    _tmpUrl = "https://www.docsportal.example/info/Fleet-Manager-Training-G/Index.html";
                }
            }

            // RelativeOrAbsolute accepts either form, but AbsoluteUri on the next line needs an
            // absolute address; every address assigned above is absolute.
            Uri uri = new Uri(_tmpUrl, UriKind.RelativeOrAbsolute);
            // The address is passed as FileName, so the start depends on shell execution handing
            // it to the registered browser instead of running a program; with EnableRaisingEvents
            // false, no Exited event is raised.
            Process proc = new Process { EnableRaisingEvents = false, StartInfo = { FileName = uri.AbsoluteUri } };
            // The Process object is neither kept nor waited on, so Execute returns as soon as the
            // start call does.
            proc.Start();
        }
    }
}
