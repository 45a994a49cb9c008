using System;
using System.Collections.Generic;
using System.IO;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Helpers;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Automacao.Dual.Enumerados;

namespace Draberix.Automacao.Dual.Bematech2500
{
    /// <summary>
    /// Classe da Impressora Bematech 2500
    /// </summary>
    public class BEMA25:DUAL,IDUAL
    {
        public Structs.ICFGDUAL Configuracao { get; set; }

        #region Construtor da Classe
        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public BEMA25()
        {
            // marca is assigned through the type name, so it is shared by every DUAL instance and
            // the most recently constructed driver sets it.
            DUAL.marca = "Bematech";
            // Defaults to the column widths in BEMA25CFG; the public setter lets callers supply a
            // different configuration.
            this.Configuracao = new BEMA25CFG();
        }
        #endregion

        #region Funções Globais

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Expandido'
        /// onde True Ativa o texto como Expandido e False o retira de Expandido, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto expandido e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoExpandido(bool abre)
        {
            // Returns an empty string whichever way abre is set.
            string ret = "";

            return ret;
        }

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Expandido Negrito'
        /// onde True Ativa o texto como Expandido Negrito e False o retira de Expandido Negrito, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto Expandido Negrito e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoExpandidoNegrito(bool abre)
        {
            string ret = "";
            if (abre)
            {
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(69).ToString() + Convert.ToChar(1).ToString();
            }
            else
            {
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(70).ToString() + Convert.ToChar(0).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Condensado'
        /// onde True Ativa o texto como Condensado e False o retira de Condensado, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto Condensado e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoCondensado(bool abre)
        {
            string ret = "";
            if (abre)
            {
                // Opening sends two sequences: byte 15, then ESC M 1. The close mirrors it with 18
                // and ESC M 0. Change the pair together or condensed mode may be left on.
                ret = Convert.ToChar(15).ToString() + Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            }
            else
            {
                ret = Convert.ToChar(18).ToString() + Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Condensado Negrito'
        /// onde True Ativa o texto como Condensado Negrito e False o retira de Condensado Negrito, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto Condensado Negrito e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoCondensadoNegrito(bool abre)
        {
            string ret = "";
            if (abre)
            {
                // Bold is switched on ahead of the condensed byte and off ahead of its release, so
                // the bold on/off bytes and 15/18 must stay paired.
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(69).ToString() + Convert.ToChar(15).ToString();
            }
            else
            {
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(70).ToString() + Convert.ToChar(18).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Normal'
        /// onde True Ativa o texto como Normal e False o retira de Normal, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto Normal e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoNormal(bool abre)
        {
            string ret = "";
            if (abre)
            {
                // Uses the same ESC M command as DTextoCondensado, selecting font 0 both ways.
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            }
            else
            {
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            }
            return ret;
        }

        /// <summary>
        /// Pertmite ativar ou desativar o tipo de Texto 'Normal Negrito'
        /// onde True Ativa o texto como Normal Negrito e False o retira de Normal Negrito, sendo possivel somente
        /// ativar ou desativar... 
        /// </summary>
        /// <param name="abre">True se é para inicar o texto Normal Negrito e False para terminar.</param>
        /// <returns>Caso true retorna o código para o ativação do estilo de texto
        /// Caso false retorna o código para a desativação do mesmo.</returns>
        public virtual string DTextoNormalNegrito(bool abre)
        {
            string ret = "";
            if (abre)
            {
                // Produces exactly the same bytes as DTextoCondensadoNegrito. Editing one method
                // does not change the other.
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(69).ToString() + Convert.ToChar(15).ToString();
            }
            else
            {
                ret = Convert.ToChar(27).ToString() + Convert.ToChar(70).ToString() + Convert.ToChar(18).ToString();
            }
            return ret;
        }

        
        /// <summary>
        /// Permite formatar algumas caracteristicas do texto  
        /// </summary>
        /// <param name="texto">Texto a ser formatado.</param>
        /// <returns>Retorna a string de texto com os devidos caracteres que irão mudar as caracteristicas do mesmo na impressão do cupom.</returns>
        public virtual string DFormataTexto(TextoDual texto)
        {
            //realiza a formatação da string atribuida ao texto...
            texto.Texto = texto.Texto.NormalizeAccentedCharacters();
            // Every fragment starts with the alignment command, argument 0, so its alignment does
            // not depend on what earlier calls left behind. Example: text printed after a barcode
            // is not centred.
            string str_arg = Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            // Pequeno maps to the condensed sequences, Normal to the normal ones, and any other
            // Tamanho falls into the expanded branch.
            if (texto.Tamanho.Equals(TamanhoTextoDual.Pequeno))
            {
                // This switch has no default. An EstiloFonte other than Normal or Negrito returns
                // only the alignment prefix, and the text is dropped.
                switch (texto.EstiloFonte)
                {
                    //Texto Pequeno Comum
                    case EstiloFonteTextoDual.Normal:
                        str_arg += DTextoCondensado(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoCondensado(false);
                        break;
                    //Texto Pequeno Negrito
                    case EstiloFonteTextoDual.Negrito:
                        // The condensed/bold pairs are opened and then closed in reverse order, so
                        // the style opened last is closed first.
                        str_arg += DTextoCondensadoNegrito(true);
                        str_arg += DTextoCondensado(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoCondensado(false);
                        str_arg += DTextoCondensadoNegrito(false);
                        break;
                }
            }
            else if (texto.Tamanho.Equals(TamanhoTextoDual.Normal))
            {
                switch (texto.EstiloFonte)
                {
                    //Texto Normal Comum
                    case EstiloFonteTextoDual.Normal:
                        str_arg += DTextoNormal(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoNormal(false);
                        break;
                    //Texto Normal Negrito
                    case EstiloFonteTextoDual.Negrito:
                        str_arg += DTextoNormalNegrito(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoNormalNegrito(false);
                        break;
                }
            }
            else
            {
                // This is the only branch that returns an empty string for an unknown EstiloFonte.
                // The other branches still return the alignment prefix.
                switch (texto.EstiloFonte)
                {
                    //Texto Grande Comum
                    case EstiloFonteTextoDual.Normal:
                        str_arg += DTextoExpandido(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoExpandido(false);
                        break;
                    //Texto Grande Negrito
                    case EstiloFonteTextoDual.Negrito:
                        str_arg += DTextoExpandidoNegrito(true);
                        str_arg += DTextoExpandido(true);
                        str_arg += texto.Texto;
                        str_arg += DTextoExpandidoNegrito(false);
                        str_arg += DTextoNegrito(false);
                        break;
                    default:
                        return "";
                }
            }
            return str_arg;
        }

        #endregion

        #region Métodos dos Equipamentos Fiscais

        /// <summary>
        /// Método que permite imprimir um texto especifico em uma determinada lista
        /// </summary>
        public override RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            // The result starts as message -1 and is only replaced by TrataRetorno or by an error
            // path below.
            RetornoDual ret =new RetornoDual();
            ret.Retorno = RetornoDual.RetornaMensagem( -1);
            int callret = 0;
            int i;
            string parattotal = "";
            //Reseta a impressora antes de enviar o texto...
            ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString());
            try
            {
                // An empty list prints nothing more: message 0 plus error 3.
                if (texto.Count.Equals(0))
                {
                    ret.Retorno=RetornoDual.RetornaMensagem(0);
                    ret.Erros.Add(RetornoDual.RetornaMensagem(3));
                }
                else
                {
                    for (i = 0; i < texto.Count; i++)
                    {
                        // When an index passes 35, that entry has its newlines removed and is
                        // appended, and the whole buffer is sent. Example: with 40 entries,
                        // indexes 0 to 35 go out in the first send. The sent entries are then
                        // removed from the caller's list, and the buffer restarts with a line
                        // feed.
                        if ((i + 1) > 35)
                        {
                            texto[i].Texto = texto[i].Texto.Replace("\n", "");
                            parattotal += this.DFormataTexto(texto[i]);
                            callret = ImpressaoDireta.EnviaStringImpressora(parattotal).ToInt16();
                            parattotal = "\n";
                            texto.RemoveRange(0, i);
                            i = 0;
                        }
                        else
                        {
                            parattotal += this.DFormataTexto(texto[i]);
                        }
                }
                    // The remaining buffer is sent here. Only this final send's code reaches
                    // TrataRetorno; codes from earlier batch sends are overwritten.
                    callret = ImpressaoDireta.EnviaStringImpressora(parattotal).ToInt16();
                    TrataRetorno(callret, out ret);
                    TrataRetorno(callret, out ret);
                }            
            }
            catch(Exception e)
            {
                // Any exception, including one from DFormataTexto or the send, becomes message 0
                // plus error 2 carrying the exception.
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2,e));
            }         
            return ret;
        }//método ImprimeTexto

        /// <summary>
        /// Método que permite imprimir um texto especifico
        /// </summary>
        public override RetornoDual ImprimeTexto(TextoDual texto)
        {
            RetornoDual ret = new RetornoDual();
            string parattotal = "";
            try
            {
                ret.Retorno = RetornoDual.RetornaMensagem(-1);
                int callret=0;
                // Both the empty string and null count as no text, giving message 0 plus error 3.
                // Nothing is sent to the printer in that case.
                if (texto.Texto == "" || texto.Texto == null)
                {
                    ret.Retorno =RetornoDual.RetornaMensagem(0);
                    ret.Erros.Add(RetornoDual.RetornaMensagem(3));
                }
                else
                {
                    // Unlike the list overload, no reset is sent first. Only the alignment prefix
                    // from DFormataTexto resets state.
                    parattotal += this.DFormataTexto(texto);
                    callret = ( ImpressaoDireta.EnviaStringImpressora(parattotal).ToInt16());
                    TrataRetorno(callret, out ret);
                }
            }
            catch (Exception e)
            {
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            return ret;
        }//método ImprimeTexto
        
        /// <summary>
        /// Método que realiza a impressão de códigos de barras com base em uma string passada via parametros,
        /// onde a validação do código de barras é realizada internamente, 
        /// portanto não ha necessidade de realizar a validação do codigo de barras antes..
        /// </summary>
        /// <param name="codigo">String contendo o código de barras de até 15 caracteres..</param>
        /// <returns>Um Objeto do tipo RetornoDual Contendo a informação sobre a execução do comando.</returns>
        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string str;
            bool retorno = true;
            string apoio;
            RetornoDual ret = new RetornoDual();
            ret.Retorno = RetornoDual.RetornaMensagem(-1);
            int callret = 0;
            try
            {
                // Empty or null content gives error 4, and the trailing reset below is skipped as
                // well.
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    ret.Retorno = RetornoDual.RetornaMensagem(0);
                    ret.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {
                    if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                    {
                        apoio = codigo.Texto;
                        retorno = apoio.IsNumber();
                        // EAN13 accepts 12 or 13 characters, all passing IsNumber; anything else
                        // gives error 32. Example: "789123456789" (12 digits) passes, while
                        // "78912345678A" fails.
                        if (codigo.Texto.Length < 12 || codigo.Texto.Length > 13 || retorno.Equals(false))
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(32));
                        }
                        else
                        {
                            str = FormataCodeBarBema(codigo);
                            callret = (ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
                            TrataRetorno(callret, out ret);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                    {
                        apoio = codigo.Texto;
                        retorno = apoio.IsNumber();
                        // EAN8 accepts 7 or 8 characters that pass IsNumber; anything else gives
                        // error 33.
                        if (codigo.Texto.Length < 7 || codigo.Texto.Length > 8 || retorno.Equals(false))
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }
                        else
                        {
                            str = FormataCodeBarBema(codigo);
                            callret = (ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
                            TrataRetorno(callret, out ret);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.ITF))
                    {
                        // ITF only has its length checked here, at most 23 characters (error 39).
                        // Its content goes to the bitmap generator as is.
                        if (codigo.Texto.Length > 23)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(39));
                        }
                        else
                        {
                            str = FormataCodeBarBema(codigo);
                            callret = (ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
                            TrataRetorno(callret, out ret);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.Code128))
                    {
                        // Code128 is limited to 24 characters (error 40) and must then pass
                        // ValidaCodigoBarras (error 37).
                        if (codigo.Texto.Length > 24)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(40));
                        }
                        else
                        {
                            apoio = codigo.Texto;
                            retorno = base.ValidaCodigoBarras(apoio);
                            if (retorno.Equals(false))
                            {
                                ret.Retorno = RetornoDual.RetornaMensagem(0);
                                ret.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                str = FormataCodeBarBema(codigo);
                                callret = (ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
                                TrataRetorno(callret, out ret);
                            }
                        }
                    }
                    else
                    {
                        // UPCE and any other type land here: at most 15 characters (error 41),
                        // then ValidaCodigoBarras (error 37). FormataCodeBarBema renders a type it
                        // does not list as ITF.
                        if (codigo.Texto.Length > 15)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(41));
                        }
                        else
                        {
                            apoio = codigo.Texto;
                            retorno = base.ValidaCodigoBarras(apoio);
                            if (retorno.Equals(false))
                            {
                                ret.Retorno = RetornoDual.RetornaMensagem(0);
                                ret.Erros.Add(RetornoDual.RetornaMensagem(37));
                            }
                            else
                            {
                                str = FormataCodeBarBema(codigo);
                                callret = (ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
                                TrataRetorno(callret, out ret);
                            }
                        }
                    }
                    // A reset is sent after every non-empty attempt, even when validation failed.
                    // This clears the centring that FormataCodeBarBema sets before later text. Its
                    // return code is not checked.
                    ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString()).ToInt16();
                }
            }
            catch (Exception e)
            {
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2,e));
            }
            
            return ret;
        }//método ImprimeCodigoBarras

        /// <summary>
        /// Método que realiza a impressão de QRCode com base em um texto passado por parametro
        /// </summary>
        /// <param name="qrCode">Texto a ser impresso a com suas devidas caracteristicas.</param>
        /// <returns>Retorno será um RetornoDual, contendo as informações de erro e retorno caso os mesmos ocorram...</returns>
        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            RetornoDual ret =new RetornoDual();
            ret.Retorno = RetornoDual.RetornaMensagem(-1);
            int callret = 0;
            try
            {
                // Empty or null text gives error 4; text longer than 700 characters gives error
                // 29. Both are checked before any bitmap is generated.
                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    ret.Retorno =RetornoDual.RetornaMensagem(0);
                    ret.Erros.Add(RetornoDual.RetornaMensagem(4));
                }
                else
                {
                    if(qrCode.Texto.Length > 700)
                    {
                        ret.Retorno = RetornoDual.RetornaMensagem(0);
                        ret.Erros.Add(RetornoDual.RetornaMensagem(29));
                    }
                    else
                    {
                        string stq = FormataQrCodeBema(qrCode);
                        // An empty formatted string gives error 44, and nothing is sent in that
                        // case.
                        if (stq.IsNotNullOrEmpty())
                        {
                            callret = ImpressaoDireta.EnviaStringImpressora(stq).ToInt16();
                            TrataRetorno(callret, out ret);
                            // A reset follows the QR data so the centring set in FormataQrCodeBema
                            // does not carry over. Its return code is not checked.
                            ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString()).ToInt16();
                        }
                        else
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem(0);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(44));
                        }
                    }
                }        
            }
            catch (Exception e)
            {
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2,e));
            }
            return ret;
        }//método ImprimeQrCode

        #endregion

        #region Metodos para Solictações de Retorno

        /// <summary>
        /// Método que Aciona a gaveta de dinheiro...
        /// </summary>
        /// <returns>Retorno será um RetornoDual, contendo as informações de erro e retorno caso os mesmos ocorram...</returns>
        public override RetornoDual AcionaGaveta()
        {
            RetornoDual ret =new RetornoDual();
            int callret = 0;
            try
            {
                string str = "";
                // The command bytes are concatenated and sent in one write, in the order listed.
                str = Convert.ToChar(0X1D).ToString() + // GS 
		                  Convert.ToChar(0XF9).ToString()+
			                Convert.ToChar(0X20).ToString()+ // SP
                        Convert.ToChar(0X00).ToString()+
                        Convert.ToChar(0X1B).ToString()+ // ESC
                        Convert.ToChar((byte)116).ToString()+ //Seleciona tabela de códigos
                        Convert.ToChar(0x08).ToString()+ //CODEPAGE 860 - Português
                        Convert.ToChar(0x1B).ToString()+ //ESC
                        Convert.ToChar(118).ToString()+// Tabulação v
                        Convert.ToChar(0x8C).ToString(); // 140 caracteres de tabulação... 
                callret = ImpressaoDireta.EnviaStringImpressora(str).ToInt16();
                TrataRetorno(callret, out ret);
            }
            catch (Exception e)
            {
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2,e));
            }
            return ret;
        }//método AcionaGaveta

        /// <summary>
        /// Método que Aciona a guilhotina
        /// </summary>
        /// <returns>Retorno será um RetornoDual, contendo as informações de erro e retorno caso os mesmos ocorram...</returns>
        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual ret = new RetornoDual();
            int callret = 0;
            try
            {
                string str = str =Convert.ToChar(27).ToString()+ Convert.ToChar(105).ToString();
                callret = ImpressaoDireta.EnviaStringImpressora(str).ToInt16();
                // The send result is mapped into ret by TrataRetorno; exceptions become error 2.
                TrataRetorno(callret, out ret);
            }
            catch (Exception e)
            {
                ret.Retorno = RetornoDual.RetornaMensagem(0);
                ret.Erros.Add(RetornoDual.RetornaMensagem(2,e));
            }             
            return ret;
        }//método AcionaGuilhotina

        /// <summary>
        /// Método que aciona o sinal sonoro da impressora
        /// </summary>
        /// <returns>Retorno será um RetornoDual, contendo as informações de erro e retorno caso os mesmos ocorram...</returns>
        public override RetornoDual SinalSonoro()
        {
            RetornoDual ret = new RetornoDual();
            int callret = 0;         
            string str =Convert.ToChar(27).ToString()+Convert.ToChar(40).ToString()
                        +Convert.ToChar(65).ToString()+Convert.ToChar(5).ToString()
                        +Convert.ToChar(0).ToString()+Convert.ToChar(97).ToString()
                        +Convert.ToChar(100).ToString()+Convert.ToChar(2).ToString()
                        +Convert.ToChar(16).ToString()+Convert.ToChar(16).ToString();

            // There is no try/catch in this method. An exception from EnviaStringImpressora or
            // ToInt16 reaches the caller instead of being recorded in ret.
            callret = ( ImpressaoDireta.EnviaStringImpressora(str).ToInt16());
            TrataRetorno(callret, out ret);

            return ret;
        }//método SinalSonoro
 
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Método Privado para formatar a impressão do QRCode
        /// </summary>
        /// <param name="qrCode">Caracteristica do Texto a ser impresso no QRCode.</param>
        /// <returns>Retorna o texto modificado de acordo com o Impressoão esperada.</returns>
        private string FormataQrCodeBema(QRCodeDual qrCode)
        {
            // The prefix resets the printer and centres the output before the bitmap bytes. The
            // reset comes first, otherwise it would undo the centring.
            string impress = Convert.ToChar(27).ToString()+Convert.ToChar(64).ToString();
            impress += Convert.ToChar(27).ToString()+Convert.ToChar(97).ToString()+Convert.ToChar(1).ToString();
            impress += Convert.ToChar(29).ToString()+Convert.ToChar(111).ToString()+Convert.ToChar(0).ToString();
            int mLargura = 0;
            // The size argument is 2, 3 or 4. Any other Tamanho leaves it at 0, and that 0 is
            // passed to the generator unchanged.
            switch (qrCode.Tamanho)
            {
                case QRCodeTamanhoTextoDual.Pequeno:
                    mLargura = 2;
                    break;
                case QRCodeTamanhoTextoDual.Medio:
                    mLargura = 3;
                    break;
                case QRCodeTamanhoTextoDual.Grande:
                    mLargura = 4;
                    break;
            }
            // The bitmap is written as QrCode.bmp in the process's current directory and read back
            // from there. Every call overwrites the same file, and the directory must be writable.
            string path = Directory.GetCurrentDirectory() + "\\";
            string fileName = "QrCode";
            Image mImg = new Image();
            mImg.GenerateQrCodeBmpDirectory(qrCode.Texto, mLargura, 0, path, fileName);
            // GetStringBitmap is called with true here and with false for barcodes. Keep each
            // call's flag as it is.
            impress += GetStringBitmap(path + fileName + ".bmp", true);
            if (impress.IsNotNullOrEmpty())
            {
                // The line feed goes ahead of the reset, so it is the first thing sent.
                impress = "\n" + impress;
            }
            return impress;
        }//método FormataQrCodeBema

        /// <summary>
        /// Método privado para formatação de código de barras
        /// </summary>
        /// <param name="codBarra">Objetos do tipo CodigoBarraDual.</param>
        /// <returns>Retorna o texto formatado para a impressão do código de barras.</returns>
        private string FormataCodeBarBema(CodigoBarraDual codBarra)
        {
            //cria uma string para armazenar o texto a ser impresso...
            string strtotalret = "";
            //reinicia a impressora
            strtotalret = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
            //alinha ao centro
            strtotalret = strtotalret + Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
            // The bitmap is written as CodeBar.bmp in the current directory and read back right
            // after. Each call overwrites that file.
            string path = Directory.GetCurrentDirectory() + "\\";
            string fileName = "CodeBar";
            Image mImg = new Image();
            CodeBarFormat mTipo;
            switch (codBarra.Tipo)
            {
                case TipoCodigoBarraDual.ITF:
                    mTipo = CodeBarFormat.ITF;
                    break;
                case TipoCodigoBarraDual.UPCE:
                    mTipo = CodeBarFormat.UPCE;
                    break;
                case TipoCodigoBarraDual.Code128:
                    mTipo = CodeBarFormat.Code128;
                    break;
                case TipoCodigoBarraDual.EAN13:
                    mTipo = CodeBarFormat.EAN13;
                    break;
                case TipoCodigoBarraDual.EAN8:
                    mTipo = CodeBarFormat.EAN8;
                    break;
                // Unlisted types are rendered as ITF. That is why ImprimeCodigoBarras applies its
                // generic 15-character check to them.
                default:
                    mTipo = CodeBarFormat.ITF;
                    break;
            }
            // Height defaults to 1. Pequeno, Medio and Grande map to 1, 2 and 3, and any other
            // value keeps 1.
            int mAltura = 1;
            switch (codBarra.Altura)
            {
                case CodigoBarraAlturaTextoDual.Pequeno:
                    mAltura = 1;
                    break;
                case CodigoBarraAlturaTextoDual.Medio:
                    mAltura = 2;
                    break;
                case CodigoBarraAlturaTextoDual.Grande:
                    mAltura = 3;
                    break;
            }
            // MostraTexto is passed straight to the generator, which decides whether the digits
            // appear under the bars.
            mImg.GenerateCodeBarBmpDirectory(codBarra.Texto,codBarra.MostraTexto,mAltura,mTipo,path,fileName);
            strtotalret += GetStringBitmap(path + fileName+".bmp",false);
           
             return strtotalret;
        }//método FormataCodeBarBema

        #endregion
    }//classe BEMA25
}
