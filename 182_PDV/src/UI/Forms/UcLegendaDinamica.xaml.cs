/*
 * Shows up to six shortcut legends as pairs of description and key text blocks. Each Legenda or
 * Tecla property writes its text block and makes it visible; CarregarLegendas fills the pairs in
 * list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para UcLegendaDinamica.xaml
    /// </summary>
    public partial class UcLegendaDinamica : UserControl
    {
        /// <summary>
        /// The setter makes the block visible even for a null or empty value; nothing here hides it
        /// again.
        /// </summary>
        public string Legenda1 
        { 
            get
            {
                return legenda1.Text;
            }
            set
            {
                legenda1.Text = value;
                legenda1.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        public string Legenda2
        {
            get
            {
                return legenda2.Text;
            }
            set
            {
                legenda2.Text = value;
                legenda2.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        public string Legenda3
        {
            get
            {
                return legenda3.Text;
            }
            set
            {
                legenda3.Text = value;
                legenda3.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        public string Legenda4
        {
            get
            {
                return legenda4.Text;
            }
            set
            {
                legenda4.Text = value;
                legenda4.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        public string Legenda5
        {
            get
            {
                return legenda5.Text;
            }
            set
            {
                legenda5.Text = value;
                legenda5.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        public string Legenda6
        {
            get
            {
                return legenda6.Text;
            }
            set
            {
                legenda6.Text = value;
                legenda6.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// The Tecla properties hold the key text matching the description slot with the same
        /// number.
        /// </summary>
        public string Tecla1
        {
            get
            {
                return valor1.Text;
            }
            set
            {
                valor1.Text = value;
                valor1.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string Tecla2
        {
            get
            {
                return valor2.Text;
            }
            set
            {
                valor2.Text = value;
                valor2.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string Tecla3
        {
            get
            {
                return valor3.Text;
            }
            set
            {
                valor3.Text = value;
                valor3.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string Tecla4
        {
            get
            {
                return valor4.Text;
            }
            set
            {
                valor4.Text = value;
                valor4.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string Tecla5
        {
            get
            {
                return valor5.Text;
            }
            set
            {
                valor5.Text = value;
                valor5.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string Tecla6
        {
            get
            {
                return valor6.Text;
            }
            set
            {
                valor6.Text = value;
                valor6.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public UcLegendaDinamica()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps list index i to description and key slot i+1. Slots with no matching item keep
        /// their earlier text and visibility, so a second call with a shorter list does not clear
        /// them. A null list throws on Count.
        /// </summary>
        public void CarregarLegendas(List<LegendaAtalhos> atalhos)
        {
            // Caps the count at six: 8 shortcuts fill slots 1 to 6 and ignore the last two, while
            // 2 fill only slots 1 and 2.
            int qtdAtalhos = atalhos.Count <= 6 ? atalhos.Count : 6;

            for (int i = 0; i < qtdAtalhos; i++)
            {
                switch (i)
                {
                    case 0:
                        Legenda1 = atalhos[i].DescAtalho;
                        Tecla1 = atalhos[i].TeclaAtalho;
                        break;
                    case 1:
                        Legenda2 = atalhos[i].DescAtalho;
                        Tecla2 = atalhos[i].TeclaAtalho;
                        break;
                    case 2:
                        Legenda3 = atalhos[i].DescAtalho;
                        Tecla3 = atalhos[i].TeclaAtalho;
                        break;
                    case 3:
                        Legenda4 = atalhos[i].DescAtalho;
                        Tecla4 = atalhos[i].TeclaAtalho;
                        break;
                    case 4:
                        Legenda5 = atalhos[i].DescAtalho;
                        Tecla5 = atalhos[i].TeclaAtalho;
                        break;
                    case 5:
                        Legenda6 = atalhos[i].DescAtalho;
                        Tecla6 = atalhos[i].TeclaAtalho;
                        break;
                }
            }
        }
    }
}
