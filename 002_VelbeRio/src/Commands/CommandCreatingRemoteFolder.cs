using System;
using VelbeRio.Dialogs;
using System.Threading.Tasks;

namespace VelbeRio.Commands
{
    class CommandCreatingRemoteFolder : VelbeRioCommand
    {
        private string _url;
        private DlgProcessing _dlg;
        public CommandCreatingRemoteFolder(string url)
        {
            _dlg = new DlgProcessing("Prepare Remote Directory", "Waiting while remote directory being initialized...");
            // Matches the 5-second timeout passed to WaitForURL in Execute, so the bar fills as
            // the wait runs out.
            _dlg.SetMaximum(5);
            _url = url;
        }
        public bool UrlCreated { get; private set; }
        private void WaitForURL(string path, int NbSecondsTimeout)
        {
            int timeout = 0; // in seconds
            // The assignment stores each check's result, so UrlCreated ends true only if the last
            // check succeeded. With a timeout of 5 there are up to 6 checks, about 5 seconds apart
            // in total.
            while (!(UrlCreated = view.CheckUrl(path)) && (timeout < NbSecondsTimeout))
            {
                System.Threading.Thread.Sleep(1000);

                // This runs on a worker task, so dialog updates must be marshalled to the UI
                // thread.
                if (_dlg.InvokeRequired)
                {
                    _dlg.Invoke(new Action(() => _dlg.Progress(timeout++)));
                }
                else
                    _dlg.Progress(timeout++);
            }

        }
        public override void Execute()
        {
            // The wait runs on a background task so the UI thread can show the dialog. The
            // continuation closes the dialog whether or not the URL appeared.
            Task.Factory.StartNew(() => WaitForURL(this._url, 5)).ContinueWith(t =>
            {
                // Through the view, whose handle exists: when the server answers before ShowView
                // below, the dialog has no handle yet and closing it from here would dispose it.
                view.Invoke(new Action(() => _dlg.CloseView()));
            });

            _dlg.ShowView(view);
        }
    }
}
