/*
 * Checks Crc32Calculator on the ASCII digits "123456789" against the standard CRC-32 check value
 * named by the test.
 */
using System.IO;
using System.Text;
using DigitalRightsEditor.Core.Cryptography;
using Xunit;

namespace FrontEnd.Tests.DrmCore
{
    public class Crc32Tests
    {
        [Fact]
        public void StandardCheckValue()
        {
            var calculator = new Crc32Calculator();
            Assert.Equal(3421780262u, calculator.ComputeCrc32(new MemoryStream(Encoding.ASCII.GetBytes("123456789"))));
        }
    }
}
