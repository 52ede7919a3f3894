// Stand-in for the maker's NorverioTools file decryption. The GSD profile is encrypted and stays
// so: this stand-in decodes nothing and always refuses.
using System;

namespace NorverioTools
{
    public static class FileDecryptHelper
    {
        public static string DecryptXMLFiles(string path, byte[] key, byte[] iv)
        {
            throw new NotSupportedException("Encrypted GSD profiles are not read by this build: " + path);
        }
    }
}
