/*
 * Carries the state shared by the wizard pages: the chosen input path, the current PIN, the DRM
 * document being built or edited, and the mode that picks which flow the pages follow.
 */
using DigitalRightsEditor.Core.Drm;
using System;

namespace DigitalRightsEditor
{
    public class DrmSystemWizardContext
    {
        private DrmFile drmFile;
        private DrmWizardMode mode;
        private string inputObjectPath;
        private string currentPin;

        public string CurrentPin
        {
            get { return currentPin; }
            set { currentPin = value; }
        }

        public string InputObjectPath
        {
            get { return inputObjectPath; }
            set { inputObjectPath = value; }
        }

        public DrmWizardMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public DrmFile DrmFile
        {
            get { return drmFile; }
            set { drmFile = value; }
        }

        /// <summary>
        /// The mode is tested as bit flags, so a combined mode can make more than one of these
        /// properties true; folder mode covers both RestrictFolder and RestrictPublication.
        /// </summary>
        public Boolean IsFileMode
        {
            get
            {
                return (mode & DrmWizardMode.RestrictFile) != 0;
            }
        }

        public Boolean IsFolderMode
        {
            get
            {
                return (mode & DrmWizardMode.RestrictFolder) != 0 ||
                    (mode & DrmWizardMode.RestrictPublication) != 0;
            }
        }

        public Boolean IsEditDrmMode
        {
            get
            {
                return (mode & DrmWizardMode.EditDrm) != 0;
            }
        }
    }
}
