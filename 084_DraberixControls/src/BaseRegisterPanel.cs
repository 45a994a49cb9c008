using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{
    /// <summary>
    /// Side panel of the register screens: AddBotao stacks one button per action from the top, each
    /// AlturaBotao high, and keeps them in Botoes.
    /// </summary>
    public class BaseRegisterPanel : Panel
    {
        private int _AlturaBotao = 30;
        private List<BaseRegisterButton> _Botoes = new List<BaseRegisterButton>();

        public BaseRegisterPanel() { }

        public BaseRegisterPanel(System.ComponentModel.IContainer container)
        {
            container.Add(this);
        }

        public int AlturaBotao
        {
            get { return _AlturaBotao; }
            set { _AlturaBotao = value; }
        }

        public List<BaseRegisterButton> Botoes
        {
            get { return _Botoes; }
        }

        public BaseRegisterButton AddBotao(string aTexto, string aNome, EventHandler aFuncao, Image aImagem, Shortcut aAtalho)
        {
            BaseRegisterButton btn = new BaseRegisterButton();
            btn.Text = aTexto;
            btn.Name = aNome;
            btn.Image = aImagem;
            btn.ImageAlign = ContentAlignment.MiddleLeft;
            btn.TextAlign = ContentAlignment.MiddleRight;
            btn.Atalho = aAtalho;
            btn.PonteiroDaFuncao = aFuncao;
            btn.Height = _AlturaBotao;
            btn.Dock = DockStyle.Top;
            btn.BackColor = SystemColors.Control;
            if (aFuncao != null)
                btn.Click += aFuncao;
            _Botoes.Add(btn);
            this.Controls.Add(btn);
            // Docked controls stack from the last added, so the first button must stay on top.
            btn.BringToFront();
            return btn;
        }
    }
}
