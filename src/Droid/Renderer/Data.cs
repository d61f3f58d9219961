/*
 * Supplies the database folder path, resolved lazily from the platform's Personal special folder.
 */
using App2.Droid.Renderer;
using App2.Interfaces;
using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(Data))]

namespace App2.Droid.Renderer
{
    public class Data : IData
    {
        private string _diretorioBD;

        public string DiretorioBD
        {
            get
            {
                // The path is computed on first read and cached; an empty result would be looked
                // up again on the next read.
                if (string.IsNullOrEmpty(_diretorioBD))
                {
                    _diretorioBD = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                return _diretorioBD;
            }
        }
    }
}
