/*
 * Plays WAV files found next to a given assembly for sale events. Each public method passes a
 * fixed file name to EmiteSom, which builds the path from the assembly's folder and plays the file
 * only if it exists, so a missing sound is silently skipped.
 */
using System.Reflection;
using Draberix.Framework.Windows.Management;
using System.IO;
using Draberix.Functions;

namespace PDV.BL
{
    public class Sons
    {
        private Assembly _ass;
        public Sons(Assembly ass)
        {
            _ass = ass;
        }


        private void EmiteSom(string ArqSom)
        {
            Sound som = new Sound();
            // If the assembly's Location is empty, the folder is empty too, and the path becomes a
            // backslash followed by the file name.
            string pasta = string.IsNullOrEmpty(_ass.Location) ? "" : Path.GetDirectoryName(_ass.Location);
            if (System.IO.File.Exists(pasta + "\\" + ArqSom))
            {
                Sound.Play(pasta + "\\" + ArqSom);
            }
        }



        /// <summary>
        /// Produto não encontrado
        /// </summary>
        public void ProdutoNaoEncontrado()
        {
            EmiteSom("ProdutoNaoEncontrado.wav");
        }

        /// <summary>
        /// Abertura do cupom fiscal
        /// </summary>
        public void AbreCupom()
        {
            EmiteSom("AbreCupom.wav");
        }

        /// <summary>
        /// Finalização do cupom fiscal
        /// </summary>
        public void FinalizaCupom()
        {
            EmiteSom("FinalizaCupom.wav");
        }

        /// <summary>
        /// Finalização da venda login operador
        /// </summary>
        public void FinalizaVenda()
        {
            EmiteSom("FinalizaVenda.wav");
        }

    }
}
