/*
 * Models a closed set of three release stages as fixed instances; the private constructor keeps
 * any others from being made, so stages can be compared by reference.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace App.Responses
{
    internal sealed class ReleaseStage
    {
        public static readonly ReleaseStage Primary = new ReleaseStage("Alpha");
        public static readonly ReleaseStage Secondary = new ReleaseStage("Beta");
        public static readonly ReleaseStage Tertiary = new ReleaseStage("GA");
        private string text;
        private ReleaseStage(String value)
        {
            text = value;
        }
        public String Text
        {
            get
            {
                return text;
            }
        }

        public static ReleaseStage Parse(String value)
        {
            // Matching ignores case and surrounding spaces, so " beta " yields Secondary; a null
            // value fails on Trim, and unmatched text throws ArgumentException.
            string normalized = value.Trim().ToLower();
            if (normalized == Primary.text.ToLower())
                return Primary;
            else if (normalized == Secondary.text.ToLower())
                return Secondary;
            else if (normalized == Tertiary.text.ToLower())
                return Tertiary;
            else
                throw new ArgumentException(LocalizedStrings.LocalizedText22(), "myEnum");
        }
    }
}
