using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace NorbeVel
{
    internal static class IxveliaSecurity
    {
        /// <summary>
        /// Calculates security hash for retail station password.
        /// </summary>
        /// <exception cref="IxveliaException">Throws exception if it can't create algorithm.</exception>
        public static string GetSecurityHash(string text)
        {
            return GetHash(text, "SHA512", 100);
        }

        /// <summary>
        /// Calculates hash
        /// </summary>
        /// <exception cref="IxveliaException">Throws exception if it can't create algorithm.</exception>
        private static string GetHash(string text, string algorithmName, int passwordLength)
        {
            var textAsBytes = Encoding.UTF8.GetBytes(text);

            using (HashAlgorithm algorithm = (HashAlgorithm)CryptoConfig.CreateFromName(algorithmName))
            {
                if (algorithm == null)
                {
                    throw new IxveliaException("Can't create algorithm " + algorithmName, MethodBase.GetCurrentMethod());
                }

                var hashAsBytes = algorithm.ComputeHash(textAsBytes);

                string result = Convert.ToBase64String(hashAsBytes);
                result += new string('=', passwordLength - result.Length);
                result = result.Substring(0, passwordLength);
                return result;
            }
        }
    }
}
