/*
 * Scales a control laid out for an 800x600 screen to a given screen control's size: the
 * constructor stores 800 and 600 divided by its width and height, and Controle divides position,
 * size and font size by them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Draberix.Class;

namespace Draberix.Functions
{
    /// <summary>
    /// Redimensiona para a tela padrão dos clientes 800x600
    /// </summary>
    public class Redimenciona
    {
        private decimal DivHorz = 0;
        private decimal DivVert = 0;

        public Redimenciona(Control Tela)
        {
            // For a 1024-wide screen, DivHorz is 0.78125, so a Left of 100 becomes 128; a zero
            // width or height throws here.
            DivHorz = 800 / Convert.ToDecimal(Tela.Width);
            DivVert = 600 / Convert.ToDecimal(Tela.Height);
        }

        private int ValorRedimensao(decimal Valor, decimal Divisor)
        {
            try
            {
                return Convert.ToInt32(Valor / Divisor);
            }
            catch
            {
                return ConvertValue.ToInt(Valor.ToString("0"));
            }
        }

        public void Controle(Control Controle)
        {
            try
            {              
                if (Controle is Label)
                    ((Label)Controle).AutoSize = false;

                // Fonts other than Courier New lose 5 points after scaling, unless the screen
                // width is 800 or 1024.
                int tipo = (Controle.Font.FontFamily.Name == "Courier New" ? 0 : 5);

                if ((DivHorz == 1M) || (DivHorz == 0.78125M))
                    tipo = 0;

                Controle.Left       = ValorRedimensao(Controle.Left,DivHorz);
                Controle.Top        = ValorRedimensao(Controle.Top,DivVert);
                Controle.Width      = ValorRedimensao(Controle.Width,DivHorz);
                Controle.Height     = ValorRedimensao(Controle.Height,DivVert);
                // A resulting size of zero or less throws and is swallowed, keeping the old font.
                Controle.Font       = new Font(Controle.Font.FontFamily, ValorRedimensao(Convert.ToDecimal(Controle.Font.Size),DivHorz) - tipo, Controle.Font.Style,Controle.Font.Unit, Controle.Font.GdiCharSet, Controle.Font.GdiVerticalFont);
            }
            catch
            {
            }
        }
    }
}
