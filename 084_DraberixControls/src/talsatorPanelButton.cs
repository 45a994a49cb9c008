/*
 * Holds the appearance settings for a paging button bar: the texts of the left and right buttons
 * and the page label, the buttons' default width, the label's border and font, and the panel's
 * border and background color. Each setter stores the new value and then raises PropertyChanged
 * with no arguments. A listener therefore learns that something changed but not which property,
 * and has to reread every value. The object owns the label font and releases it on Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Draberix.Controls
{
    /// <summary>
    /// The designer converts and displays this object through PanelButtonsTypeConverter.
    /// </summary>
    [TypeConverterAttribute(typeof(PanelButtonsTypeConverter))]
    public class talsatorPanelButton : IDisposable
    {
        private BorderStyle _pnBorderStyle = BorderStyle.FixedSingle;
        private Color _pnPanelButtonBackColor = SystemColors.Control;
        private BorderStyle _lblBorderStyle = BorderStyle.Fixed3D;
        private string _btnLeftText = "<<";
        private string _btnRightText = ">>";
        private string _lblPageText = "Pág.:";
        private int _ButtonDefaultWidth = 113;
        /// <summary>
        /// Each instance creates its own font. Dispose releases whichever font this field holds at
        /// that moment.
        /// </summary>
        private Font _lblPageFont = new Font(FontFamily.GenericSansSerif, 10);

        /// <summary>
        /// Raised after every assignment, even when the new value equals the old one. The null
        /// check in each setter skips the call when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [DefaultValue("<<"),
        Category("Layout"),
        Description("Define o texto apresentado pelo botão de paginação esquerdo")]
        public string ButtonLeftText
        {
            get { return _btnLeftText; }
            set
            {
                _btnLeftText = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        [DefaultValue(">>"),
        Category("Layout"),
        Description("Define o texto apresentado pelo botão de paginação direito")]
        public string ButtonRightText
        {
            get { return _btnRightText; }
            set
            {
                _btnRightText = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        /// <summary>
        /// No range check is made, so zero or negative widths are stored as given.
        /// </summary>
        [DefaultValue(113),
        Category("Layout"),
        Description("Define o tamanho do comprimento padrão dos botões de paginação")]
        public int ButtonDefaultWidth
        {
            get { return _ButtonDefaultWidth; }
            set
            {
                _ButtonDefaultWidth = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        [DefaultValue(BorderStyle.Fixed3D),
        Category("Layout"),
        Description("Define a borda do label de paginação")]
        public BorderStyle PageLabelBorderStyle
        {
            get { return _lblBorderStyle; }
            set
            {
                _lblBorderStyle = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        [Category("Layout"),
        Description("Define a font do label de paginação")]
        public Font PageLabelFont
        {
            get { return _lblPageFont; }
            // Assigning a new font does not dispose the previous one. The assigned font becomes
            // the one that Dispose releases.
            set
            {
                _lblPageFont = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        [DefaultValue("Pág.:"),
        Category("Layout"),
        Description("Define o texto do label de paginação")]
        public string PageLabelText
        {
            get { return _lblPageText; }
            set
            {
                _lblPageText = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        [DefaultValue(BorderStyle.FixedSingle),
        Category("Layout"),
        Description("Define a borda do panel de botões")]
        public BorderStyle PanelBorderStyle
        {
            get { return _pnBorderStyle; }
            set
            {
                _pnBorderStyle = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }

        }

        /// <summary>
        /// The default is given as a type and a string, so the designer converts the name "Control"
        /// into a Color that matches SystemColors.Control in the field.
        /// </summary>
        [DefaultValue(typeof(Color),"Control"),
        Category("Layout"),
        Description("Define a cor do panel de botões")]
        public Color PanelBackColor
        {
            get { return _pnPanelButtonBackColor; }
            set
            {
                _pnPanelButtonBackColor = value;
                if (PropertyChanged != null)
                    PropertyChanged();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed font needs releasing, so the finalizer's call with false does nothing.
        /// Dispose calls GC.SuppressFinalize, so the finalizer is skipped once Dispose has run.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _lblPageFont.Dispose();
            }
        }

        ~talsatorPanelButton()
        {
            Dispose(false);
        }
        #endregion
    }
}
