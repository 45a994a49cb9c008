/*
 * Simulates a printer driver behind IDUAL without any device: print methods check their input and
 * hand text to FrmEmulador.Print, while the communication, drawer, cutter and beep commands only
 * report success. Results come back as a RetornoDual whose Retorno holds the outcome message and
 * whose Erros list collects error messages, each built by RetornoDual.RetornaMensagem from a
 * codigos member or a raw number. TrataRetorno and the RetornaErro, RetornaAviso and RetornaMetodo
 * tables turn numeric return codes into messages. RetornaStatus sends status codes 1 to 9 to
 * handlers with fixed answers, and print methods catch exceptions and report them as erro.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Draberix.Automacao.Dual.Enumerados;


namespace Draberix.Automacao.Dual.Simulador
{
    public class SIMUDUAL : DUAL, IDUAL
    {
        #region Atributos

        public Structs.ICFGDUAL Configuracao { get; set; }
        
        private Structs.ICFGDUAL configuracao = null;
        
        public bool modoRapido=false;
        #endregion

        #region Construtor

        /// <summary>
        /// Both constructors install a new SIMCFG, so Configuracao is set before any other method
        /// runs.
        /// </summary>
        public SIMUDUAL()
        {
            this.Configuracao = new SIMCFG();
        }

        public SIMUDUAL(bool impressaoRapida)
        {
            this.Configuracao = new SIMCFG();
            this.modoRapido = impressaoRapida;
        }
        #endregion

        #region Tratamento de Resultados

        /// <summary>
        /// Método que trata o resultado dos métodos de comunicação do DUAL
        /// </summary>
        /// <param name="numRetorno">Número do Método que foi executado</param>
        /// <param name="retorno">Retorno do Método que foi executado</param>
        /// <returns>1 se o método foi executado sem erros, 0 caso contrário</returns>
        public int TrataRetorno(int numRetorno, out RetornoDual retorno)
        {
            // Retorno starts as the erro message and is replaced only when numRetorno is 1, so
            // every other code, including unmapped ones, leaves the call marked as an error.
            retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem((int)codigos.erro);

            // None of these three locals changes before the checks below, so avisos and aux1 stay
            // 0 and the flag depends on numRetorno alone.
            Int32 blnRetornaRetorno = 0;
            Int32 aux1 = 0;
            Int32 avisos = 0;

            try
            {
                if (numRetorno == 1)
                {
                    retorno.Retorno = RetornaMetodo(numRetorno);
                }
                else
                {
                    // Zero gets erro_desconhecido instead of RetornaErro(0), which would give the
                    // plain erro message; any other code goes through the RetornaErro table.
                    // Example: -52 adds the impressora_desligada message and Retorno stays erro.
                    if (numRetorno == 0)
                    {
                        retorno.Erros.Add(RetornaErro((int)codigos.erro_desconhecido));
                    }
                    else
                    {
                        retorno.Erros.Add(RetornaErro(numRetorno));
                    }
                }
                // With avisos at 0 this sets the aviso_inicializacao message on success and on
                // failure alike.
                retorno.Aviso = RetornaAviso(avisos);

                // The int result is 1 only when numRetorno equals the numeric value of
                // codigos.sucesso; the other two terms are 0 at this point.
                if (avisos == 0 && aux1 == 0 && numRetorno == (int)codigos.sucesso)
                    blnRetornaRetorno = 1;
                else
                    blnRetornaRetorno = 0;

                return blnRetornaRetorno;
            }
            catch (Exception exe)
            {
                // Code 247 is passed as a raw number together with the exception; the result is 0
                // because the flag is set only after every lookup has finished.
                retorno.Erros.Add(RetornoDual.RetornaMensagem(247, exe));
                retorno.Aviso = RetornaAviso(avisos);
                return blnRetornaRetorno;
            }
        }

        /// <summary>
        /// Método que retorna a mensagem referente a um código de erro
        /// </summary>
        /// <param name="numErro">Número do Erro gerado</param>
        /// <returns>MensagemDual com a interpretação do erro</returns>
        public MensagemDual RetornaErro(Int32 numErro)
        {
            // A code missing from the table, such as 3 or 12, falls to the empty default and
            // returns this blank MensagemDual instead of a message.
            MensagemDual msg = new MensagemDual();

            switch (numErro)
            {
                case -99:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.log_nao_habilitado);
                    break;
                case -52:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.impressora_desligada);
                    break;
                case -51:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.impressora_offline);
                    break;
                // -50, -52 and 7 all give impressora_desligada, so the message alone cannot tell
                // these three codes apart.
                case -50:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.impressora_desligada);
                    break;
                case -4:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.erro_codpag);
                    break;
                case -2:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.ack_eot1_recebido);
                    break;
                case -1:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.ack_eot_recebidos);
                    break;
                // 0 maps to the plain erro message here; TrataRetorno does not use this case,
                // since it maps 0 to erro_desconhecido itself.
                case 0:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                    break;
                case 1:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.sucesso);
                    break;
                case 2:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.parametro_invalido);
                    break;
                case 7:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.impressora_desligada);
                    break;
                case 8:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.fim_papel);
                    break;
                case 9:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.codigo_barra_invalido);
                    break;
                case 10:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.comm_error);
                    break;
                case 11:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.erro_guilhotina);
                    break;
                case 13:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.tampa_aberta);
                    break;
                case 14:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.versao_invalida);
                    break;
                // 17 is passed straight through as a raw number instead of through a codigos
                // member.
                case 17:
                    msg = RetornoDual.RetornaMensagem(17);
                    break;
                case 18:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.sem_conexao_gaveta);
                    break;
                case -27:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.requer_posicao_absoluta);
                    break;
                // 258 produces the same erro_desconhecido message that TrataRetorno uses for a
                // zero code.
                case 258:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.erro_desconhecido);
                    break;
                default:
                    break;
            }

            return msg;
        }

        /// <summary>
        /// Método que retorna a mensagem referente a um código de aviso
        /// </summary>
        /// <param name="numAviso">Número de referente ao aviso gerado</param>
        /// <returns>MensagemDual com a interpretação do aviso</returns>
        public MensagemDual RetornaAviso(Int32 numAviso)
        {
            MensagemDual msg = new MensagemDual();

            // Unlike RetornaErro, an unknown code is not left blank: the default asks
            // RetornaMensagem for -1. Example: 3 yields the message for -1.
            switch (numAviso)
            {
                case 0:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.aviso_inicializacao);
                    break;
                case 1:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.aviso_finalizacao);
                    break;
                // Warning 2 reuses the versao_invalida message that RetornaErro gives for error
                // 14.
                case 2:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.versao_invalida);
                    break;
                case 4:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.aviso_impdoc);
                    break;
                case 5:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.aviso_log);
                    break;
                case 40:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.aviso_problemas_status);
                    break;
                default:
                    msg = RetornoDual.RetornaMensagem(-1);
                    break;
            }

            return msg;
        }

        /// <summary>
        /// Método que retorna a mensagem referente a um código de método
        /// </summary>
        /// <param name="numMetodo">Número do Método</param>
        /// <returns>MensagemDual com a interpretação do método</returns>
        public MensagemDual RetornaMetodo(Int32 numMetodo)
        {
            MensagemDual msg = new MensagemDual();

            // Only 0 and 1 are mapped; any other number returns a blank MensagemDual. TrataRetorno
            // calls this only with 1.
            switch (numMetodo)
            {
                case 0:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                    break;
                case 1:
                    msg = RetornoDual.RetornaMensagem((Int32)codigos.sucesso);
                    break;
            }
            return msg;
        }

        /// <summary>
        /// Método que retorna o status da impressora
        /// </summary>
        /// <param name="codStatus">Código do Status</param>
        /// <returns>RetornoDual com retorno e a mensagem de erro</returns>
        public RetornoDual RetornaStatus(Int32 codStatus)
        {
            // ret keeps this fresh instance only in the default and catch paths; each valid code
            // replaces it with the handler's result.
            RetornoDual ret = new RetornoDual();
            try
            {
                // Every handler gives a fixed message regardless of any simulated state; for
                // example code 3 always yields aviso_status_papel with no Erros entries.
                switch (codStatus)
                {
                    case (1):
                        ret = RetornaStatusDllFabricante();
                        break;
                    case (2):
                        ret = RetornaStatusEcnfOnline();
                        break;
                    case (3):
                        ret = RetornaStatusPapel();
                        break;
                    case (4):
                        ret = RetornaStatusTampa();
                        break;
                    case (5):
                        ret = RetornaStatusGavetaConectada();
                        break;
                    case (6):
                        ret = RetornaStatusImpressoraLigada();
                        break;
                    case (7):
                        ret = RetornaStatusImpDoc();
                        break;
                    case (8):
                        ret = RetornaStatusGuilhotina();
                        break;
                    case (9):
                        ret = RetornaStatusGavetaAberta();
                        break;
                    // An out-of-range code such as 0 or 10 yields Retorno erro with one
                    // parametro_status_invalido entry in Erros.
                    default:
                        ret.Retorno = RetornoDual.RetornaMensagem((int)codigos.erro);
                        ret.Erros.Add(RetornoDual.RetornaMensagem((int)codigos.parametro_status_invalido));
                        break;
                }
            }
            catch (Exception exe)
            {
                ret.Retorno = RetornoDual.RetornaMensagem((int)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((int)codigos.exception, exe));
            }

            return ret;
        }

        /// <summary>
        /// Método que retorna o status de impressão de um documento
        /// </summary>
        /// <returns>RetornoDual com o status de impressão</returns>
        private RetornoDual RetornaStatusImpDoc()
        {
            // Answers with a fixed aviso_status_imprimindo message; no print job is tracked.
            return RetornaCodigo((Int32)codigos.aviso_status_imprimindo);
        }

        private RetornoDual RetornaStatusDllFabricante()
        {
            // Reports the raw code 263 instead of a codigos member; nothing is loaded or checked.
            return RetornaCodigo(263);
        }

        /// <summary>
        /// Retorna se impressora está Online
        /// </summary>
        /// <returns>RetornoDual com True ou False</returns>
        public RetornoDual RetornaStatusEcnfOnline()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_online);
        }

        /// <summary>
        /// Retorna se a impressora está com papel ou não
        /// </summary>
        /// <returns>RetornoDual com True ou False</returns>
        public RetornoDual RetornaStatusPapel()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_papel);
        }

        /// <summary>
        /// Retorna se a tampa da impressora está aberta ou não
        /// </summary>
        /// <returns>RetornoDual com True ou False</returns>
        public RetornoDual RetornaStatusTampa()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_tampa);
        }

        /// <summary>
        /// Retorna se a Gaveta está Conectada ou não
        /// </summary>
        /// <returns>RetornoDual com o status da conexão da gaveta</returns>
        public RetornoDual RetornaStatusGavetaConectada()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_gaveta);
        }

        /// <summary>
        /// Retorna se a gaveta está aberta ou fechada
        /// </summary>
        /// <returns>RetornoDual contendo True ou False</returns>
        public RetornoDual RetornaStatusGavetaAberta()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_gaveta_aberta);
        }

        /// <summary>
        /// Retorna o status da Guilhotina
        /// </summary>
        /// <returns>RetornoDual com o status da guilhotina</returns>
        public RetornoDual RetornaStatusGuilhotina()
        {
            return RetornaCodigo((Int32)codigos.aviso_status_guilhotina);
        }

        /// <summary>
        /// Retorna se a impressora está Ligada ou não
        /// </summary>
        /// <returns>RetornoDual com True ou False</returns>
        public RetornoDual RetornaStatusImpressoraLigada()
        {
            // Like the other status helpers, this never looks at the emulator and always gives the
            // same answer.
            return RetornaCodigo((Int32)codigos.aviso_status_impressora_ligada);
        }
        /// <summary>
        /// Método que monta um RetornoDual com a mensagem do código informado
        /// </summary>
        /// <param name="codigo">Código da mensagem</param>
        /// <returns>RetornoDual com a mensagem do código</returns>
        private RetornoDual RetornaCodigo(Int32 codigo)
        {
            // Shared by the status helpers and the success paths: only Retorno is set here,
            // nothing is added to Erros and Aviso is not assigned.
            RetornoDual ret = new RetornoDual();
            ret.Retorno = RetornoDual.RetornaMensagem(codigo);
            return ret;
        }

        #endregion

        #region Métodos do Fabricante

        /// <summary>
        /// Envia ao emulador os documentos a serem impressos
        /// </summary>
        /// <param name="lstdoc">Coleção de objetos DocDual</param>
        /// <returns>RetornoDual com sucesso ou erro</returns>
        public RetornoDual ImprimeDoc(List<DocDual> lstdoc)
        {
            try
            {                
                // Documents are printed in list order; if one throws, those before it are already
                // shown, the rest are skipped and the catch reports erro. An empty list prints
                // nothing and still reports sucesso, and a null list ends in the catch.
                lstdoc.ForEach(t => FrmEmulador.Print(t.Texto));                           
                return RetornaCodigo((Int32)codigos.sucesso);
            }
            catch (Exception exe)
            {
                RetornoDual ret = new RetornoDual();
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
                return ret;
            }
        }

        public RetornoDual ImprimeDoc(DocDual Doc)
        {
            try
            {
                // Doc and its Texto are not validated; a null Doc throws inside the try and comes
                // back as erro with the exception message.
                FrmEmulador.Print(Doc.Texto);
                return RetornaCodigo((Int32)codigos.sucesso);
            }
            catch (Exception exe)
            {
                RetornoDual ret = new RetornoDual();
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
                return ret;
            }
            
        }

        /// <summary>
        /// Envia ao emulador os textos a serem impressos
        /// </summary>
        /// <param name="texto">Coleção de objetos TextoDual</param>
        /// <returns>RetornoDual com sucesso ou erro</returns>
        public RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            try
            {
                // Same flow as the document list overload: texts are shown in order, and a failure
                // stops the rest and becomes erro.
                texto.ForEach(t => FrmEmulador.Print(t.Texto));
                return RetornaCodigo((Int32)codigos.sucesso);                
            }
            catch (Exception exe)
            {
                RetornoDual ret = new RetornoDual();
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
                return ret;
            }
        }

        /// <summary>
        /// The file is read fully into a list before anything is shown, so the reader is closed
        /// before the emulator gets the first line. Retorno starts as the message for -1 set below;
        /// on success it is replaced with sucesso, and the failure paths replace it with erro.
        /// </summary>
        public RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
        {
            RetornoDual ret = new RetornoDual();
            ret.Retorno = RetornoDual.RetornaMensagem(-1);

            string Linha = " ";
            List<string> lstArquivo = new List<string>();
            StreamReader ArquivoTxt;

            try
            {
                // A null or empty path is reported the same way as a missing file, with erro and
                // arquivo_nao_encontrado, and nothing is opened.
                if (texto.CaminhoCompleto == "" || texto.CaminhoCompleto == null)
                {
                    ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                    ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.arquivo_nao_encontrado));
                }
                else
                {
                    // File.Exists also returns false for invalid paths or when access is denied,
                    // so those cases land in the not-found branch below instead of throwing.
                    if (File.Exists(texto.CaminhoCompleto))
                    {
                        ArquivoTxt = new StreamReader(texto.CaminhoCompleto);
                        // ReadLine strips line terminators and returns null at end of file, so
                        // each list entry is one line without its newline.
                        while ((Linha = ArquivoTxt.ReadLine()) != null)
                        {
                            lstArquivo.Add(Linha);
                        }
                        ArquivoTxt.Close();

                        // Each stored line goes to the emulator separately, and Retorno becomes
                        // sucesso only after all of them have been printed.
                        lstArquivo.ForEach(t => FrmEmulador.Print(t));
                        ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.sucesso);
                    }
                    else
                    {
                        ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                        ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.arquivo_nao_encontrado));
                    }
                }
            }
            catch (UnauthorizedAccessException exe)
            {
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.arquivo_nao_encontrado, exe));
            }
            catch (Exception exe)
            {
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
            }

            return ret;

        }

        /// <summary>
        /// Imprime o conteúdo de um QrCode
        /// </summary>
        /// <param name="qrCode">QrCodeDual a ser Impresso</param>
        /// <returns>RetornoDual com sucesso ou erro</returns>
        public RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            RetornoDual ret = new RetornoDual();
            // Retorno starts as erro and changes to sucesso only when the text passes both checks
            // and has been printed.
            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);

            try
            {
                // A null qrCode throws here and is reported through the catch; a null or empty
                // Texto is rejected with erro_conteudo_vazio.
                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                    ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.erro_conteudo_vazio));
                }
                else
                {
                    // The limit is inclusive: 700 characters are accepted and 701 are rejected
                    // with comprimento_invalido_maximo.
                    if (qrCode.Texto.Length > 700)
                    {
                        ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                        ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.comprimento_invalido_maximo));
                    }
                    else
                    {
                        // The emulator shows the content as plain text under a heading; no QR
                        // image is produced.
                        FrmEmulador.Print("\nConteúdo do QRCODE:\n" + qrCode.Texto);
                        ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.sucesso);
                    }
                }

                return ret;
            }
            catch (Exception exe)
            {
                // A new RetornoDual replaces ret, so anything set before the exception is dropped
                // and only erro with the exception message is returned.
                ret = new RetornoDual();
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
                return ret;
            }
        }

        /// <summary>
        /// Imprime o texto passado
        /// </summary>
        /// <param name="texto">Texto a ser impresso</param>
        /// <returns>Sucesso ou erro</returns>
        public RetornoDual ImprimeTexto(TextoDual texto)
        {
            try
            {
                // Texto is printed as given, with no check for empty content; a null texto comes
                // back as erro with the exception.
                FrmEmulador.Print(texto.Texto);
                return RetornaCodigo((Int32)codigos.sucesso);
            }
            catch (Exception exe)
            {
                RetornoDual ret = new RetornoDual();
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
                return ret;
            }
        }

        /// <summary>
        /// Imprime o Código de Barras passado
        /// </summary>
        /// <param name="codigo">Código de Barras a ser Impresso</param>
        /// <returns>RetornoDual com sucesso ou erro</returns>
        public RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            // blnRetorno and strCod are reused by the branches to hold the validation result and
            // the text being checked.
            Boolean blnRetorno = true;
            String strCod;

            RetornoDual ret = new RetornoDual();
            // Retorno starts as sucesso and each failing check overwrites it with erro and adds
            // exactly one Erros entry, so a passing code keeps sucesso after printing.
            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.sucesso);

            try
            {
                // Empty or null Texto is rejected before the type is looked at; a null codigo
                // throws and is caught below.
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                    ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.erro_conteudo_vazio));
                }
                else
                {
                    // EAN13 needs exactly 12 characters and strCod.IsNumber() returning true.
                    // Example: "789012345678" (12 digits) is printed, while 13 digits or a letter
                    // fails with comprimento_invalido_exato.
                    if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN13))
                    {
                        strCod = codigo.Texto;
                        blnRetorno = strCod.IsNumber();

                        if (codigo.Texto.Length != 12 || blnRetorno.Equals(false))
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                            ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.comprimento_invalido_exato));
                        }
                        else
                        {
                            FrmEmulador.Print("\nCód. Barra: " + codigo.Texto);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.EAN8))
                    {
                        strCod = codigo.Texto;
                        blnRetorno = strCod.IsNumber();

                        if (codigo.Texto.Length != 7 || blnRetorno.Equals(false))
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(33));
                        }
                        else
                        {
                            FrmEmulador.Print("\nCód. Barra: " + codigo.Texto);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.ITF))
                    {
                        if (codigo.Texto.Length > 22)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                            ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.erro_conteudo_cod_barra_limite));
                        }
                        else
                        {
                            FrmEmulador.Print("\nCód. Barra: " + codigo.Texto);
                        }
                    }
                    else if (codigo.Tipo.Equals(TipoCodigoBarraDual.PDF417))
                    {
                        if (codigo.Texto.Length > 24)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(40));
                        }
                        else
                        {
                            strCod = codigo.Texto;
                            blnRetorno = ValidaCodigoBarras(strCod);

                            if (blnRetorno.Equals(false))
                            {
                                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.erro_comprimento_cod_barra));
                            }
                            else
                            {
                                FrmEmulador.Print("\nCód. Barra: " + codigo.Texto);
                            }
                        }
                    }
                    else
                    {
                        if (codigo.Texto.Length > 15)
                        {
                            ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                            ret.Erros.Add(RetornoDual.RetornaMensagem(41));
                        }
                        else
                        {
                            strCod = codigo.Texto;
                            blnRetorno = ValidaCodigoBarras(strCod);

                            if (blnRetorno.Equals(false))
                            {
                                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.erro_comprimento_cod_barra));
                            }
                            else
                            {
                                FrmEmulador.Print("\nCód. Barra: " + codigo.Texto);
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                ret.Retorno = RetornoDual.RetornaMensagem((Int32)codigos.erro);
                ret.Erros.Add(RetornoDual.RetornaMensagem((Int32)codigos.exception, exe));
            }

            return ret;
        }

        /// <summary>
        /// Simula a abertura da comunicação com a impressora
        /// </summary>
        /// <returns>RetornoDual com sucesso</returns>
        public RetornoDual AbreComunicacao(string porta, int velocidade)
        {
            // porta and velocidade are ignored and sucesso is reported; no port is opened.
            return RetornaCodigo((Int32)codigos.sucesso);               
        }

        /// <summary>
        /// Both out values get fixed defaults, as C# requires before returning, and success is
        /// reported without contacting any device.
        /// </summary>
        public RetornoDual AbreComunicacao(out string porta, out int velocidade)
        {
            porta = "";
            velocidade = 0;
            return RetornaCodigo((Int32)codigos.sucesso);            
        }

        /// <summary>
        /// Comando que aciona a abertura de uma gaveta de dinheiro
        /// </summary>
        public RetornoDual AcionaGaveta()
        {
            // No drawer is driven; the call always reports sucesso.
            return RetornaCodigo((Int32)codigos.sucesso);
        }

        /// <summary>
        /// Comando que aciona a abertura física da Guilhotina
        /// </summary>
        public RetornoDual AcionaGuilhotina()
        {
            // Always reports sucesso without any emulator output.
            return RetornaCodigo((Int32)codigos.sucesso);            
        }

        /// <summary>
        /// Produces no sound and no emulator output; it only returns the sucesso message.
        /// </summary>
        public RetornoDual SinalSonoro()
        {
            return RetornaCodigo((Int32)codigos.sucesso);            
        }

        #endregion
    }
}
