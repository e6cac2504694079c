/*
 * SHA-512 gives 64 bytes, whose Base64 is 88 characters ending in "==". GetSecurityHash pads that
 * with 12 more "=" to exactly 100 characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void GetSecurityHash_IsBase64OfSha512_PaddedTo100()
        {
            string expected = Convert.ToBase64String(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes("κωδικός 1234")));

            string hash = IxveliaSecurity.GetSecurityHash("κωδικός 1234");

            Assert.Equal(expected + new string('=', 100 - expected.Length), hash);
        }
    }
}
