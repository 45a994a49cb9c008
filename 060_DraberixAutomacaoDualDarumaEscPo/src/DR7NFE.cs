/*
 * Drives a Daruma printer with raw escape sequences: most public operations build a string or byte
 * array of control codes, send it through ImpressaoDireta, and turn the returned status into a
 * RetornoDual through TrataRetorno. Entry points validate input first. A failure comes back as a
 * RetornoDual whose Retorno holds message 0 and whose Erros list holds a numbered message, and
 * caught exceptions become error 2. Barcodes go from the validating override to the virtual
 * out-parameter overload, QR codes go from ImprimeQrCode through MontaQrCodeBit to ImprimeBit, and
 * styled text goes through FormataTexto and the private bold, condensed and expanded helpers. The
 * constructor writes the static DUAL.marca, so that value is shared by every DUAL object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Automacao.Dual.Daruma;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.DarumaEscPos
{
    /// <summary>
    /// Printer driver that overrides DUAL's operations and adds a virtual barcode overload and a
    /// virtual FormataTexto that subclasses can replace.
    /// </summary>
    public class DR7NFESCPOS : DUAL, IDUAL
    {
        /// <summary>
        /// Configuration object for this driver; the constructor sets it to a new DARUMAESCPOSCFG,
        /// and the public setter can replace it.
        /// </summary>
        public ICFGDUAL Configuracao { get; set; }

        public DR7NFESCPOS()
        {
            // marca is static on DUAL, so creating any instance of this class overwrites the value
            // seen by all DUAL objects, not just this one.
            DUAL.marca = "DARUMAESCPOS";

            Configuracao = new DARUMAESCPOSCFG();            

        }
        /// <summary>
        /// Returns ESC and one code character: char 69 when abre is true and char 70 when false.
        /// Callers pair a true call before the text with a false call after it.
        /// </summary>
        private string TextoNegrito(bool abre)
        {
            string texto = "";

            if (abre)
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(69);
            }
            else
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(70);
            }

            return texto;
        }
        /// <summary>
        /// The opening form has two characters (ESC, 15) and the closing form has three (ESC, 18,
        /// 20), so the two sequences are not mirror images of each other.
        /// </summary>
        private string TextoCondensado(bool abre)
        {
            string texto = "";

            if (abre)
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(15);
            }
            else
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(18) + Convert.ToChar(20);
            }
            return texto;

        }
        /// <summary>
        /// Both forms are ESC, 119 and a flag character, 1 to open and 0 to close; FormataTexto
        /// wraps text of any size other than Pequeno or Medio between them.
        /// </summary>
        private string TextoExpandido(bool abre)
        {
            string texto = "";

            if (abre)
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(119) + Convert.ToChar(1);
            }
            else
            {
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(119) + Convert.ToChar(0);
            }
            return texto;
        }

        /// <summary>
        /// Emits one barcode from a CodigoBarraDual that the public override has already checked
        /// for length and characters. retornoDual is filled only by TrataRetorno from the send
        /// status.
        /// </summary>
        public virtual void ImprimeCodigoBarras(CodigoBarraDual codigo, out RetornoDual retornoDual)
        {
            // Stays 0 when codigo.Tipo matches none of the cases below, and that 0 is still sent
            // as the type character.
            int TipoCodigo = 0;
            // The default of 2 also covers any Altura value outside the three cases listed.
            int Altura = 2;

            ///  tipo Codigo 
            ///  UPC-A     	   65  0x41  ≤ n ≤ 85 	    ≤ n ≤ 85	    12, 13  
            ///  UPC-E        66 0x42	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	6,7,8       
            ///  JAN13 (EAN)  67 0x43	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	12,13     
            ///  JAN8 (EAN)   68 0x44	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	7,8       
            ///  CODE 39      69 0x45	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	1 a 255; *2 
            switch (codigo.Tipo)
            {
                case TipoCodigoBarraDual.ITFC36: TipoCodigo = 5; break;//CODABAR 
                case TipoCodigoBarraDual.Código128: TipoCodigo = 6; break; //CODE 128 
                case TipoCodigoBarraDual.ITF: TipoCodigo = 7; break; // ITF   
                case TipoCodigoBarraDual.EAN13: TipoCodigo = 1; break; //JAN13 (EAN)
                case TipoCodigoBarraDual.EAN8: TipoCodigo = 2; break;//JAN8 (EAN)            
            }

            switch (codigo.Altura)
            {
                case CodigoBarraAlturaTextoDual.Pequeno: Altura = 2; break;
                case CodigoBarraAlturaTextoDual.Medio: Altura = 3; break;
                case CodigoBarraAlturaTextoDual.Grande: Altura = 4; break;
            }

            // Sequence order is 27 106 1, then 27 98 and the type, then the height character and
            // char 50, then the text framed by NUL characters, then a newline. For EAN8 at Medio
            // height the bytes before the text are 1B 6A 01 1B 62 02 03 32 00.
            string CodBarra = Convert.ToChar(27).ToString() + Convert.ToChar(106) + Convert.ToChar(1);           
            CodBarra += Convert.ToChar(27).ToString() + Convert.ToChar(98) + Convert.ToChar(TipoCodigo);        
            CodBarra += Convert.ToChar(Altura).ToString() + Convert.ToChar(50);     
            CodBarra += Convert.ToChar(0) + codigo.Texto + Convert.ToChar(0);
            CodBarra = CodBarra + "\n";

            // The send result is converted with ToInt16 and handed to TrataRetorno unchecked; all
            // status interpretation happens there.
            Int16 retorno = ImpressaoDireta.EnviaStringImpressora(CodBarra).ToInt16();

            TrataRetorno(retorno, out retornoDual);
        }

        /// <summary>
        /// Empty text gives error 4; each type then applies its own limits, and a passing code goes
        /// to the virtual overload, whose out parameter replaces retorno. A null codigo throws on
        /// the first check and is reported as error 2 by the catch block.
        /// </summary>
        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string codigoFormatado = "";
            bool ValidaCodigo = true;
            string valor = "";
            RetornoDual retorno = new RetornoDual();
            //Inicia variável de retorno com número -1 - Aguardando aprovação do retorno das funções
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            Int16 status = 0;

            try
            {
                // Runs before any length test, so the branches below can read codigo.Texto.Length
                // without meeting a null text.
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    return retorno;
                }

                status = ImpressaoDireta.EnviaStringImpressora(codigoFormatado).ToInt16();
                TrataRetorno(status, out retorno);


                //UPC-A     	   65  0x41  ≤ n ≤ 85 	    ≤ n ≤ 85	    12, 13  1
                //UPC-E        66 0x42	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	6,7,8       2   
                //JAN13 (EAN)  67 0x43	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	12,13      0
                //JAN8 (EAN)   68 0x44	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	7,8       1
                //CODE 39      69 0x45	             2  ≤ n ≤ 55	     2  ≤ n ≤ 55	1 a 255; *2 3
                //ITF          70 0x46	             2  ≤ n ≤ 255    2  ≤ n ≤ 255    2 a 254    4
                //CODABAR      71 0x47	             2  ≤ n ≤ 255    2  ≤ n ≤ 255    3 a 254    5 
                //CODE93       72 0x48	             1  ≤ n ≤ 255    1  ≤ n ≤ 255	1 a 255    7 
                //CODE128      73 0x49	             2  ≤ n ≤ 255    2  ≤ n ≤ 255    2 a 255    6

                if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                {
                    /// 1. 12 ou 13 caracteres
                    /// 2- São números
                    valor = codigo.Texto;
                    // IsNumber and the length test together require 12 or 13 digits.
                    // "7891234567895" passes, while "789123456789A" or an 11-digit code returns
                    // error 32.
                    ValidaCodigo = valor.IsNumber();

                    if ((codigo.Texto.Length < 12 || codigo.Texto.Length > 13) || ValidaCodigo.Equals(false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                        return retorno;
                    }
                    ImprimeCodigoBarras(codigo, out retorno);
                    
                }
                else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                {
                    valor = codigo.Texto;
                    // Same rule for EAN8 with 7 or 8 digits; a 9-digit or non-numeric value
                    // returns error 33.
                    ValidaCodigo = valor.IsNumber();

                    if ((codigo.Texto.Length < 7 || codigo.Texto.Length > 8) || ValidaCodigo.Equals(false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                        return retorno;
                    }
                    ImprimeCodigoBarras(codigo, out retorno); 
                }
                else if (codigo.Tipo.Equals(TipoCodigoBarraDual.ITFC36))
                {
                    // This type is limited only by length, at most 23 characters, with no
                    // character check before printing.
                    if (codigo.Texto.Length > 23)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                        return retorno;
                    }
                    ImprimeCodigoBarras(codigo, out retorno); 
                }
                else if (codigo.Tipo.Equals(TipoCodigoBarraDual.ITF))
                {
                    // ITF allows up to 24 characters (error 40 beyond that) and must then pass
                    // ValidaCodigoBarras, otherwise error 37.
                    if (codigo.Texto.Length > 24)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                        return retorno;
                    }

                    valor = codigo.Texto;
                    ValidaCodigo = ValidaCodigoBarras(valor);

                    if (ValidaCodigo.Equals(false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                        return retorno;
                    }
                    ImprimeCodigoBarras(codigo, out retorno); 
                }
                else
                {
                    // Every other type, Código128 included, lands here with a 15-character limit
                    // (error 41) and the same ValidaCodigoBarras check as ITF.
                    if (codigo.Texto.Length > 15)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                        return retorno;
                    }

                    valor = codigo.Texto;
                    ValidaCodigo = ValidaCodigoBarras(valor);

                    if (ValidaCodigo.Equals(false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                        return retorno;
                    }
                    ImprimeCodigoBarras(codigo, out retorno); 
                }


            }
            catch (Exception ex)
            {
                // Appends to whichever retorno is current at the time of the exception, so any
                // errors it already holds stay in the list.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Rejects empty text (error 4) and text over 700 characters (error 29), builds bytes with
        /// MontaQrCodeBit and sends them through ImprimeBit, whose RetornoDual becomes the result.
        /// </summary>
        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            RetornoDual retorno = new RetornoDual();
            //Inicia variável de retorno com número -1 - Aguardando aprovação do retorno das funções
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            try
            {
                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    return retorno;
                }
                else if (qrCode.Texto.Length > 700)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(29));
                    return retorno;
                }

                // MontaQrCodeBit is virtual; a subclass version that returns null leads to error
                // 44 below.
                byte[] isByteArray = MontaQrCodeBit(qrCode);

                if (isByteArray != null)
                {
                    retorno = ImprimeBit(isByteArray);
                }
                else
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(44));
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Unlike the other operations, retorno starts without the -1 message; Retorno is set only
        /// by TrataRetorno or by the catch block.
        /// </summary>
        public override RetornoDual AcionaGaveta()
        {
            RetornoDual retorno = new RetornoDual();
            try
            {
                string texto = "";
                // Both ESC p commands are always sent, first with 0 and then with 1. A failure of
                // the first send is kept; otherwise the status of the second reaches TrataRetorno.
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(0) + Convert.ToChar(25) + Convert.ToChar(250); //esc p 0
                Int16 status = ImpressaoDireta.EnviaStringImpressora(texto).ToInt16();
                TrataRetorno(status, out retorno);

                texto = "";
                texto = Convert.ToChar(27).ToString() + Convert.ToChar(112) + Convert.ToChar(1) + Convert.ToChar(25) + Convert.ToChar(250);  //ESC p 1
                status = ImpressaoDireta.EnviaStringImpressora(texto).ToInt16();

                if (retorno.Erros.Count == 0)
                    TrataRetorno(status, out retorno);

                //Descrição da função
                //Assunto:Comando ESC/POS para abertura da gaveta de dinheiro
                //
                //Descrição:Este comando envia uma mensagem de abertura da gaveta conectada 
                //ao seu equipamento.
                //
                //Formato:
                //ESC p m a b
                //
                //Pâmetros:
                //m:    Conector da gaveta:
                //• Caso for conectada no conector 2: 
                //          m = 0x37 ou m=37, ou seja, x7 
                //• Caso for conectada no conector 1: 
                //          m = 0x30 ou m=30, ou seja, x0 
                //a:    Parâmetro de tempo liga 
                //b:    Parâmetro de tempo desliga
                //
                //Resposta: 
                //N/A
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Sends the two-character ESC m cut sequence; the result comes entirely from TrataRetorno
        /// or, on exception, from message 0 plus error 2.
        /// </summary>
        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual retorno = new RetornoDual();
            try
            {
                string texto = Convert.ToChar(27).ToString() + Convert.ToChar(109); //Esc - m
                Int16 status = ImpressaoDireta.EnviaStringImpressora(texto).ToInt16();

                TrataRetorno(status, out retorno);

                //Descrição da função
                //Assunto:Comando ESC/POS para corte total
                //
                //Descrição:Realiza o corte total no papel até o final do texto atual
                //
                //Formato:
                //ESC m 
                //
                //Pâmetros:
                //N/A
                //
                //Resposta: 
                //N/A
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// This method has no try block, so an exception from EnviaStringImpressora or ToInt16
        /// reaches the caller instead of becoming error 2.
        /// </summary>
        public override RetornoDual SinalSonoro()
        {
            RetornoDual retorno = new RetornoDual();
            // Matches the example configuration below byte for byte: 1B 28 41 05 00 61 64 02 10
            // 10.
            string texto = Convert.ToChar(27).ToString() + Convert.ToChar(40) + Convert.ToChar(65)
                + Convert.ToChar(5) + Convert.ToChar(0) + Convert.ToChar(97) + Convert.ToChar(100) + Convert.ToChar(2) 
                + Convert.ToChar(16) + Convert.ToChar(16);

            Int16 status = ImpressaoDireta.EnviaStringImpressora(texto).ToInt16();

            TrataRetorno(status, out retorno);

            //Descrição da função
            //Assunto:Comando ESC/POS para emissão de sinal sonoro
            //
            //Formato:
            //ESC ( A p1 p2 a n m t1 t2 
            //
            //Resposta: 
            //N/A
            //
            //Exemplo de configuração: 
            //<<x 1B 28 41 05 00 61 64 02 10 10 >> 

            return retorno;
        }

        /// <summary>
        /// All items are formatted into one string and sent in a single call, so they print in list
        /// order and one status covers the whole list. An empty list returns error 3, and a null
        /// list throws and is reported as error 2.
        /// </summary>
        public override RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            string textoFormatado = "";
            //Inicia variável de retorno com número -1 - Aguardando aprovação do retorno das funções
            RetornoDual retorno = new RetornoDual() { Retorno = RetornoDual.RetornaMensagem(-1) };
            try
            {
                if (texto.Count.Equals(0))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                    return retorno;

                }
                else
                {
                    for (int i = 0; i < texto.Count; i++)
                    {
                        // FormataTexto replaces each item's Texto with its accent-normalized form,
                        // which changes the caller's objects. An item whose size and style have no
                        // matching case adds nothing to the string.
                        textoFormatado += FormataTexto(texto[i]);
                    }
                    Int16 rorno = ImpressaoDireta.EnviaStringImpressora(textoFormatado).ToInt16();
                    TrataRetorno(rorno, out retorno);
                }

            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }


        /// <summary>
        /// Método que imprime um teto completo que seja enviado
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        public override RetornoDual ImprimeTexto(TextoDual texto)
        {
            // Empty or null Texto returns error 3 before anything is sent to the printer.
            RetornoDual retorno = new RetornoDual();
            string textoFormatado = "";

            try
            {
                //Inicia variável de retorno com número -1 - Aguardando aprovação do retorno das funções
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);
                Int16 rorno = 0;

                if (texto.Texto == "" || texto.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                    return retorno;
                }

                // Calls TextoDual's own FormataTexto, not this class's virtual FormataTexto, so
                // overriding the latter leaves this path unchanged.
                textoFormatado += texto.FormataTexto();

                rorno = ImpressaoDireta.EnviaStringImpressora(textoFormatado).ToInt16();

                TrataRetorno(rorno, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;

        }

        /// <summary>
        /// Pequeno wraps text in condensed codes, Medio sends it plain, and any other size wraps it
        /// in expanded codes; Reduzido adds bold codes in each case. A style with no case yields an
        /// empty string, so that text is dropped. The input object is modified because its Texto is
        /// overwritten with the accent-normalized text.
        /// </summary>
        public virtual string FormataTexto(TextoDual texto)
        {
            texto.Texto = texto.Texto.NormalizeAccentedCharacters();
            string txtFormatado = "";

            if (texto.Tamanho.Equals(TamanhoTextoDual.Pequeno))
            {
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:

                        //LIGA CONDENSADO
                        txtFormatado += TextoCondensado(true);

                        //IMPRIME TEXTO
                        txtFormatado += texto.Texto;


                        //FIM DO CONDENSADO
                        txtFormatado += TextoCondensado(false);

                        break;
                    // Codes open bold first and then condensed, and close bold first and then
                    // condensed. For "ABC" the result is ESC 69, ESC 15, "ABC", ESC 70, ESC 18 20.
                    case EstiloFonteTextoDual.Reduzido:

                        //IMPRIME TEXTO NEGRITO 
                        //LIGA NEGRITO
                        txtFormatado += TextoNegrito(true);

                        //LIGA CONDENSADO
                        txtFormatado += TextoCondensado(true);

                        //IMPRIME TEXTO
                        txtFormatado += texto.Texto;

                        //FIM DO NEGRITO
                        txtFormatado += TextoNegrito(false);

                        //FIM DO CONDENSADO
                        txtFormatado += TextoCondensado(false);
                        break;

                }

            }
            else if (texto.Tamanho.Equals(TamanhoTextoDual.Medio))
            {
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        txtFormatado += texto.Texto;
                        break;
                    case EstiloFonteTextoDual.Reduzido:
                        //IMPRIME TEXTO NEGRITO 

                        //LIGA NEGRITO
                        txtFormatado += TextoNegrito(true);

                        //IMPRIME TEXTO
                        txtFormatado += texto.Texto;

                        //FIM DO NEGRITO
                        txtFormatado += TextoNegrito(false);
                        break;
                    default: return "";
                }
            }
            else
            {
                // Reached for Grande and for any other Tamanho value that is neither Pequeno nor
                // Medio.
                switch (texto.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        //IMPRIME TEXTO EXPANDIDO

                        //LIGA EXPANDIDO
                        txtFormatado += TextoExpandido(true);

                        //IMPRIME TEXTO
                        txtFormatado += texto.Texto;

                        //FIM DO EXPANDIDO
                        txtFormatado += TextoExpandido(false);

                        break;
                    case EstiloFonteTextoDual.Reduzido:
                        //IMPRIME TEXTO EXPANDIDO

                        //LIGA NEGRITO
                        txtFormatado += TextoNegrito(true);

                        //LIGA EXPANDIDO
                        txtFormatado += TextoExpandido(true);

                        //IMPRIME TEXTO
                        txtFormatado += texto.Texto;

                        //FIM DO NEGRITO
                        txtFormatado += TextoNegrito(false);

                        //FIM DO EXPANDIDO
                        txtFormatado += TextoExpandido(false);

                        break;
                    default: return "";
                }
            }
            return txtFormatado;
        }

        /// <summary>
        /// Sends the byte array unchanged through EnviaByteImpressora; ImprimeQrCode uses this for
        /// the array built by MontaQrCodeBit.
        /// </summary>
        public override RetornoDual ImprimeBit(byte[] texto)
        {
            RetornoDual retorno = new RetornoDual();
            try
            {
                //Inicia variável de retorno com número -1 - Aguardando aprovação do retorno das funções
                retorno.Retorno = RetornoDual.RetornaMensagem(-1);

                Int16 rorno = ImpressaoDireta.EnviaByteImpressora(texto).ToInt16();

                TrataRetorno(rorno, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        
        }

        /// <summary>
        /// Applies the same checks as ImprimeQrCode but hands back the FormataQrCodeBmp text
        /// through the ref parameter instead of printing. Retorno starts as message 1, not -1, so a
        /// success with no errors keeps message 1. On an early validation return, qrCodeFormatado
        /// keeps the caller's value.
        /// </summary>
        public override RetornoDual MontaQrCode(QRCodeDual qrCode,ref string qrCodeFormatado)
        {
            RetornoDual retorno = new RetornoDual() { Retorno = RetornoDual.RetornaMensagem(1) };
            try
            {             

                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    return retorno;
                }
                else if (qrCode.Texto.Length > 700)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(29));
                    return retorno;
                }

                // An empty or null result is reported as error 44, the same code ImprimeQrCode
                // uses when byte building fails.
                qrCodeFormatado = FormataQrCodeBmp(qrCode);

                if (qrCodeFormatado.IsNullOrEmpty())
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(44));
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Builds the QR payload without validating it: a null Texto throws here, so callers such
        /// as ImprimeQrCode check the text first.
        /// </summary>
        public override byte[] MontaQrCodeBit(QRCodeDual qrCode)
        {

            // Número de bytes de todos os comandos consecutivos

            int tamanho_comandos_consecutivos = qrCode.Texto.Length + 3;

            List<byte> DadosPorComando = new List<byte>();

            //// **************  Script para gerar o QRcode **************  
            DadosPorComando.AddRange(new byte[] { 0x1b, 0x6a, 0x31}); // Tipo Laser 

            // **************  Script para imprimir QR===== // **************
                               
            DadosPorComando.AddRange(new byte[] { 0x1b, 0x81 });  // Comando para impressao 
            // The length is the character count of Texto plus 3, split into a low byte and then a
            // high byte. A 300-character text gives 303, sent as 0x2F then 0x01; the 700-character
            // limit gives 703, sent as 0xBF then 0x02.
            DadosPorComando.Add((byte)(tamanho_comandos_consecutivos % 0x100)); // tamanho envio - BYTE_1
            DadosPorComando.Add((byte)(tamanho_comandos_consecutivos / 0x100)); // tamanho envio - BYTE_2
            DadosPorComando.Add(0x3); // C1

            DadosPorComando.AddRange(new byte[] { 0x4d }); // CodPage
            
            // The payload is the UTF-8 encoding of Texto, placed after the 0x4D byte. For text
            // made only of ASCII characters, its byte count equals the character count used in the
            // length above.
            DadosPorComando.AddRange(System.Text.Encoding.UTF8.GetBytes(qrCode.Texto)); //Texto

            return DadosPorComando.ToArray();

        }
    }

    /// <summary>
    /// Has no members of its own, so all behavior comes from DRFRCFGDUAL; the DR7NFESCPOS
    /// constructor assigns a new instance to Configuracao.
    /// </summary>
    public class DARUMAESCPOSCFG : DRFRCFGDUAL, ICFGDUAL
    {
    }
}
