/*
 * Shows yes/no, error and information message boxes with captions from the resources, and formats
 * byte counts for display.
 */
using System;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    public static class Utilities
    {
        public static bool Confirm(string confirmMessage)
        {
            return MessageBox.Show(
                confirmMessage,
                Properties.Resources.Caption_ConfirmDialog,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static void Error(string errorMessage)
        {
            MessageBox.Show(
                errorMessage,
                Properties.Resources.Caption_ErrorDialog,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        public static void Info(string message)
        {
            MessageBox.Show(
                message,
                Properties.Resources.Caption_InformationDialog,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Divides by 1024 until the value drops below 1024 or Gb is reached. For example, 1536
        /// gives 1.5 Kb, 5000000 gives 4.77 Mb, and anything larger than Gb stays in Gb. Up to two
        /// decimals are shown in the current culture's format.
        /// </summary>
        public static string GetFileSizeString(double fileLength)
        {
            string[] sizes = { "Bytes", "Kb", "Mb", "Gb" };
            int order = 0;
            while (fileLength >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                fileLength = fileLength / 1024;
            }
            return String.Format("{0:0.##} {1}", fileLength, sizes[order]);
        }
    }
}
