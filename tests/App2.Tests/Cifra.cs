using System;
using System.Linq;
using System.Text;

namespace App2.Tests
{
    /// <summary>
    /// Encrypts a url the way the list's format carries it, for test data.
    /// </summary>
    static class Cifra
    {
        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        static string Rev(string s) => new string(s.Reverse().ToArray());

        public static string Criptografa(string url) =>
            Rev(B64(Rev(B64(B64(Rev(B64(url) + "ush63nshgrdf"))))));
    }
}
