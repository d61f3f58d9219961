/*
 * Holds app-wide settings in static properties. The static constructor seeds them and RunVersao
 * can overwrite them at run time. It also decodes encoded text by reversing strings and peeling
 * several Base64 layers.
 */
using System;
using System.Text;
using App2.ViewModels;
namespace App2.Helpers
{
    public static class Aplicativo
    {
        static Aplicativo()
        {
            NumeroDaVersao = 18;
            Title = "TV Play";
            LinkApp = "https://play.google.com/store/apps/details?id=com.ralbelor.assistir";
            // URLLista and LinkApp are replaced by RunVersao from the downloaded version record,
            // so these are only starting values.
            URLLista = "https://pastebin.com/raw/BHFAdszu";
            URLVersao = "https://pastebin.com/raw/EBaYas9E";
            URLApi = "YOUR_API_URL";
        }
        public static object Contexto
        {
            get;
            set;
        }
        public static string Title
        {
            get;
            set;
        }

        public static string LinkApp
        {
            get;
            set;
        }

        public static int NumeroDaVersao
        {
            get;
            set;
        }

        public static string URLLista
        {
            get;
            set;
        }

        public static string URLVersao
        {
            get;
            set;
        }

        public static string URLApi
        {
            get;
            set;
        }


        public static ItemsFavoritosViewModel viewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Decoding runs in a fixed order: reverse, decode, reverse, decode twice, reverse, strip
        /// the marker text, then decode once more. Each decode turns Base64 into UTF-8 text.
        /// Malformed input at any layer throws a FormatException, which the catch turns into a
        /// plain Exception.
        /// </summary>
        public static string Descriptografa(string Texto)
        {
            try
            {
                String txt = Inverte(Texto);

                // pega string base64
                Byte[] b = Convert.FromBase64String(txt);

                // converte a string
                txt = Encoding.UTF8.GetString(b);
                txt = Inverte(txt);

                b = Convert.FromBase64String(txt);
                txt = Encoding.UTF8.GetString(b);

                b = Convert.FromBase64String(txt);
                txt = Encoding.UTF8.GetString(b);

                txt = Inverte(txt);

                // Every occurrence of the marker is removed before the final decode.
                txt = txt.Replace("ush63nshgrdf", "");

                b = Convert.FromBase64String(txt);
                txt = Encoding.UTF8.GetString(b);

                return txt;

            }
            catch (Exception ex)
            {
                // Only the message is kept, so callers lose the original exception type and stack
                // trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the reversed string one character at a time from the end; for example, "abc"
        /// gives "cba". An empty string gives an empty string, and a null argument throws at
        /// Texto.Length.
        /// </summary>
        public static string Inverte(String Texto)
        {
            string result = "";
            for (int index = Texto.Length; index > 0; index--)
            {
                result += Texto.Substring(index - 1, 1);
            }
            return result;
        }
    }
}
