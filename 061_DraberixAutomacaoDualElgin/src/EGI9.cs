using System;
using Draberix.Automacao.Dual.Structs;
using Draberix.Framework.Core;

namespace Draberix.Automacao.Dual.Elgin
{
    /// <summary>
    /// Classe Elgin I9
    /// </summary>
    public class EGI9 : DUAL, IDUAL
    {
        /// <summary>
        /// Objeto da Configuração
        /// </summary>
        public ICFGDUAL Configuracao { get; set; }

        /// <summary>
        /// Método construtor da classe
        /// </summary>
        public EGI9()
        {
            // Every instance gets its own EGCFG, so the font sizes always come from the fixed
            // values there.
            Configuracao = new EGCFG();
            marca = "Elgin";
        }

        /// <summary>
        /// Aciona a Gaveta de Sinal de Venda da Impressora
        /// </summary>
        /// <returns>Mensagem de Erro</returns>
        public override RetornoDual AcionaGaveta()
        {
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;

            try
            {
                //Comandos a serem inseridos:
                //Comando em Hexadecimal: [1B] [61] [00]
                //Comando em Hexadecimal: [1B] [70] [00][3C][78]
                //Descrição da Tag: <drawerkickout>

                string dados = Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
                // ESC a 0 selects left alignment and goes in the same write as the first drawer
                // pulse. In ESC p 0 0x3C 0x78, pin 0 is pulsed. ESC/POS counts the times in 2 ms
                // units, so 0x3C = 60 gives 120 ms on and 0x78 = 120 gives 240 ms off.
                dados = dados + Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString();

                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

                TrataRetorno(rtn, out retorno);

                //Comando em Hexadecimal: [1B] [70] [00][3C][78]
                //Descrição da Tag: <drawerkickout>

                dados = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString();

                // The same pulse goes out again in its own write, so each call sends two kicks.
                // The status of each send is passed to TrataRetorno.
                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

                if (retorno.Erros.Count == 0)
                    TrataRetorno(rtn, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Aciona a Guilhotina da Impressora
        /// </summary>
        /// <returns>Mensagem de Erro</returns>
        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;

            try
            {
                //Comando em Hexadecimal: [1D] [56] [00]
                //Descrição da Tag: <partialcut>
                string dados = Convert.ToChar(29).ToString() + Convert.ToChar(0x56).ToString() + Convert.ToChar(0).ToString();

                rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

                TrataRetorno(rtn, out retorno);
            }
            catch (Exception ex)
            {
                // A failure here reports message -99, while the drawer methods report 0.
                retorno.Retorno = RetornoDual.RetornaMensagem(-99);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Toca o sino da Impressora
        /// </summary>
        public override RetornoDual SinalSonoro()
        {
            RetornoDual retorno = new RetornoDual();
            Int16 rtn = 0;

            // ESC ( A with pL = 5 and pH = 0 declares 5 + 256 * 0 = 5 parameter bytes, which are
            // the 97, 100, 2, 16, 16 that follow. There is no try/catch, so an exception from the
            // send reaches the caller.
            string dados = Convert.ToChar(27).ToString() + Convert.ToChar(40).ToString() + Convert.ToChar(65).ToString() +
                Convert.ToChar(05).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(100).ToString() +
                Convert.ToChar(02).ToString() + Convert.ToChar(16).ToString() + Convert.ToChar(16).ToString();

            rtn = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(dados));

            TrataRetorno(rtn, out retorno);

            return retorno;
        }
    }
}
