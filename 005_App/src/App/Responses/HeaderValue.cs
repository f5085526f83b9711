using System;
using System.Security.Cryptography.X509Certificates;

namespace App.Responses
{
    internal sealed class HeaderValue
    {
        public static readonly HeaderValue Primary = new HeaderValue("Alpha");
        public static readonly HeaderValue Secondary = new HeaderValue("Beta");
        public static readonly HeaderValue Tertiary = new HeaderValue("GA");
        private string text;
        private HeaderValue(String value)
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

        public static HeaderValue Parse(String value)
        {
            // Matching trims the input and ignores case, so " ga " returns Tertiary, and the value
            // must not be null. Known values return the shared instances, so reference comparison
            // works, and anything else throws ArgumentException.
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
