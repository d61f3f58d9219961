/*
 * Checks that Aplicativo.Descriptografa gives back what Cifra.Criptografa made, accented text
 * included, and that it throws on an address that was never ciphered.
 */
using System;
using App2.Helpers;
using Xunit;

namespace App2.Tests
{
    public class AplicativoTests
    {
        [Fact]
        public void DescriptografaDevolveAUrlDaLista()
        {
            var url = "http://127.0.0.1/canal/1.m3u8?token=ação";

            Assert.Equal(url, Aplicativo.Descriptografa(Cifra.Criptografa(url)));
            Assert.ThrowsAny<Exception>(() => Aplicativo.Descriptografa("http://127.0.0.1/canal/1.m3u8"));
        }
    }
}
