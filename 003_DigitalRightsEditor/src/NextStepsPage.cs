/*
 * Final wizard page that shows a document from the WhatNextFilePath setting in an embedded
 * WebView2 browser. Show sets the browser source each time the page is shown. The Load handler
 * prepares the browser engine. The page lets the user move in either direction.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DigitalRightsEditor.Core;
using DigitalRightsEditor.Properties;

namespace DigitalRightsEditor
{
    public partial class NextStepsPage : UserControl, IWizardPage<DrmSystemWizardContext>
    {
        public NextStepsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setting is read on every call, so a changed value takes effect the next time the
        /// page is shown.
        /// </summary>
        public void Show(DrmSystemWizardContext context)
        {
            // Values starting with "http:" or "https:" and rooted paths are used as they are. Other values go
            // through GetExeRelativePath. new Uri throws unless the result is an absolute URI.
            string sFilePath = Settings.Default.WhatNextFilePath;

            if (sFilePath.StartsWith("http:", StringComparison.InvariantCultureIgnoreCase) == false && sFilePath.StartsWith("https:", StringComparison.InvariantCultureIgnoreCase) == false && Path.IsPathRooted(sFilePath) == false)
            {
                sFilePath = Core.Utilities.GetExeRelativePath(sFilePath);
            }

            webBrowser.Source = new Uri(sFilePath);
        }

        public bool IsGoNext(DrmSystemWizardContext context)
        {
            return true;
        }

        public bool IsGoPrev(DrmSystemWizardContext context)
        {
            return true;
        }

        public string StepTitle
        {
            get { return null; }
        }

        public string StepDescription
        {
            get { return string.Empty; }
        }

        public Control GetControl(DrmSystemWizardContext context)
        {
            return this;
        }

        /// <summary>
        /// This is async void, so exceptions from creating the environment or the engine are not
        /// returned to any caller. Passing three nulls to CreateAsync asks for the default browser
        /// folder, user data folder and options.
        /// </summary>
        private async void NextStepsPage_Load(object sender, EventArgs e)
        {
            var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, null, null);
            await webBrowser.EnsureCoreWebView2Async(env);
        }
    }
}
