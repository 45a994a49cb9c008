/*
 * Builds, sends, records and cancels model 65 NFC-e invoices for the point-of-sale terminal. It
 * works entirely through the shared static state in bsPdv: the current sale, company, terminal
 * settings, local and server databases, and the remote NFC-e service. VendaNFCe drives a sale.
 * PreenchePacoteNFCe assembles the package, the service sends it, and GravaVendaBancoPDV stores
 * the outcome in pdv_venda_cf_nfce and pdv_nfce with a status letter. Rejections lead to denial
 * handling, retries or Contingencia, which either moves the sale to SAT or sends it as contingency
 * with status 'O' so VerificaEnviaNFCesPendentes and ReenviarNFCe can resend it later. Numbering
 * reads pdv_nfce, so rows must be inserted in emission order, an order
 * VerificaCarregaTabelaVendaNFCe keeps when it seeds an empty table from the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Draberix.Automacao.SAT;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using DRABERIX.NFe40.Classes.Estrutura;
using Draberix.Solus.GT;
using PDV.BL.Classes;
using PDV.DL;
using PDV.DL.Tabelas;

namespace PDV.BL
{
    public class bsNfce
    {
        /// <summary>
        /// ICMS lookup helper created once per instance with bsPdv.TrataErro as its error callback;
        /// preencherIcms uses it to load the origin and taxation records by code.
        /// </summary>
        Draberix.Solus.GT.BsIcms bsIcms;
        /// <summary>
        /// CFOP lookup helper, created the same way, that preencherIcms uses to load the product's
        /// fiscal operation record.
        /// </summary>
        Draberix.Solus.GT.BsCfop bsCfop;

        /// <summary>
        /// Creates the two tax lookup helpers; they are only used while product taxation is being
        /// filled.
        /// </summary>
        public bsNfce()
        {
            bsIcms = new Draberix.Solus.GT.BsIcms(bsPdv.TrataErro, null);
            bsCfop = new Draberix.Solus.GT.BsCfop(bsPdv.TrataErro, null);
        }

        /// <summary>
        /// Connects to the NFC-e service once and runs the start-up checks. Returns false when the
        /// service reports a blocking problem, the checks throw, the local invoice table cannot be
        /// seeded, or the operator refuses to continue in the test environment. When
        /// bsPdv.ServicoNFCe is already set, only the environment confirmation runs, so a later
        /// call does not repeat the series and table checks.
        /// </summary>
        public bool InicializaWebService()
        {
            Exception err;

            // A non-null service means an earlier call already connected; everything inside runs
            // only until a connection object exists.
            if (bsPdv.ServicoNFCe == null)
            {
                if (bsPdv.ArqConfigPdv.UrlSrvSynoza.Contains("localhost"))
                {
                    // A local service gets a one-day timeout; remote URLs use the default of
                    // ConectaServicoSynoza.
                    FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, new TimeSpan(1, 0, 0, 0),
                        out bsPdv.ServicoNFCe, out err);
                }
                else
                {
                    // The connection error out-parameter is not examined; if the service is left
                    // null, the VerificaConexao call below throws and the catch reports a
                    // connection error.
                    FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out err);
                }

                try
                {
                    // A thrown error here, like any other in this block, ends in the generic
                    // connection message of the catch.
                    bsPdv.ServicoNFCe.VerificaConexao();

                    string msg = "";

                    // A false result blocks start-up with msg as the reason; a true result can
                    // still carry a non-empty msg, which is then shown as a warning only.
                    if (!bsPdv.ServicoNFCe.VerificacoesInicializacaoNFCe(out msg))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {msg});

                        return false;
                    }

                    if (msg.IsNotNullOrEmpty()) // Aviso
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string>() {msg});
                    }

                    // Runs after the service checks so a series exists before the table seeding
                    // and numbering that depend on it; the series check may close the application.
                    VerificaSerieInicializacaoPdv();

                    if (!VerificaCarregaTabelaVendaNFCe())
                        return false;
                }
                catch (Exception e)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }

                    // Any exception from the checks, including a failed connection, is reduced to
                    // this one message and start-up fails.
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"Erro na conexão com o serviço de NFCe."});
                    return false;
                }
            }

            // Environment 2 is the homologation environment described in the question text; the
            // operator must confirm on every call, even when the service was already connected.
            if (bsPdv.Pdv.AmbienteNFCe == 2)
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgConfirmacao();
                }

                if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_NFCE,
                    "O ambiente de homologação deve ser utilizado apenas para treinamento"
                    + " ou demonstração, pois não tem validade fiscal." + Environment.NewLine + " Deseja continuar?", false))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Requires a configured NFC-e series in param_local. When the stored series converts to 0,
        /// the series screen opens; if it returns false, a message is shown and the application is
        /// closed. A series that converts to a positive number passes without prompting.
        /// </summary>
        public void VerificaSerieInicializacaoPdv()
        {
            if (RetornaSerieAtual().ToInt32() == 0)
            {
                if (!bsPdv.ExibirTelaControleSerieNfce())
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"Para utilização da NFCe uma série deve ser configurada."});
                    FNC.FecharAplicacao();
                }
            }
        }

        /// <summary>
        /// Seeds an empty local pdv_nfce table from the server, so numbering continues where this
        /// terminal left off. Returns false when a row insert fails or any exception occurs. A
        /// table that already has rows, or a server with no history for this terminal, returns true
        /// with nothing written.
        /// </summary>
        private bool VerificaCarregaTabelaVendaNFCe()
        {
            var retorno = true;

            try
            {
                var ds = bsPdv.dbLocal.GetDataSet("Select * from pdv_nfce");

                // Seeding happens only when the local table is completely empty; a table with even
                // one row is left as it is.
                if (ds.Tables[0].Rows.Count < 1)
                {
                    // Takes this terminal's 50 most recent NFC-e records from the server export
                    // tables, newest emission first.
                    var selectSql = "select top 50 numero, serie, status from exp_pdv_venda_cf_nfce nfce inner join exp_pdv_venda_cf cf on cf.id_pdv_venda_cf = nfce.id_pdv_venda_cf where cf.cod_pdv = " + bsPdv.Pdv.CodPdv + "order by datahora_emissao desc";

                    var dsVenda = bsPdv.dbServer.GetDataSet(selectSql);

                    if (dsVenda.Tables[0].Rows.Count > 0)
                    {
                        // Iterates backwards so the oldest record is inserted first and the newest
                        // gets the highest local id. For example, rows numbered 120 down to 71 are
                        // inserted 71 first and 120 last. RetornaProximoNumDocumento reads the
                        // series of the highest id, so the opposite order would make it see the
                        // oldest series.
                        for (var i = dsVenda.Tables[0].Rows.Count - 1; i >= 0; i--)
                        {
                            // Inserts in insert mode with the server's status letter; the first
                            // failed insert stops the seeding and leaves the rows already inserted
                            // in place.
                            if (!GravaPdvNFCe(dsVenda.GetRowCell<char>(i, "status"), dsVenda.GetRowCell<int>(i, "numero"), dsVenda.GetRowCell<int>(i, "serie"), false))
                                return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retorno = false;
                FNC.GravaLogInfo("Erro no método bsNfce VerificaCarregaTabelaVendaNFCe: " + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Maps a payment form to a two-character payment code by searching its description. A
        /// description containing "dinheiro" gives "01", one containing "cheque" after accent
        /// removal gives "02", and anything else, for example "Cartão Débito", gives "99". The
        /// first match wins, so a description with both words yields "01".
        /// </summary>
        public string RetornaCodFormaPagamento(_FormaPGTO pagto)
        {
            var codPagto = "";

            // The cash test only lowers the case, while the cheque test also removes accents, so
            // "Chéque" still maps to "02".
            if (pagto.Descricao.ToLower().Contains("dinheiro"))
            {
                codPagto = "01";
            }
            else if (pagto.Descricao.ToLower().NormalizeAccentedCharacters().Contains("cheque"))
            {
                codPagto = "02";
            }
            else
            {
                codPagto = "99";
            }

            return codPagto;
        }

        /// <summary>
        /// Strips spaces, hyphens, parentheses, dots and slashes so that documents, postal codes
        /// and phone numbers reach the package as bare characters. For example, "(11) 3456-7890"
        /// becomes "1134567890" and "12.345.678/0001-90" becomes "12345678000190". Letters and
        /// other symbols stay. Null or empty input returns an empty string, which the recipient
        /// code relies on when no consumer exists.
        /// </summary>
        public string LimpaCaracteres(string texto)
        {
            if (texto.IsNotNullOrEmpty())
            {
                var textoFormatado = texto.Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "")
                    .Replace(".", "")
                    .Replace("/", "");
                
                return textoFormatado;
            }else
                return "";
        }
        
        /// <summary>
        /// Fills the recipient from the current sale, always starting from a new empty
        /// Destinatario. With a registered customer that has a municipality and district, the full
        /// address is used only when the consumer's document equals the customer's CPF after
        /// cleaning. Otherwise, or when there is no such registered address, only name, document
        /// and email are set. A sale with no consumer document keeps the empty recipient, apart
        /// from a possible email.
        /// </summary>
        private void PreencheCliente(ref PacoteEnvio pacote)
        {
            pacote.Destinatario = new Destinatario();

            // The address branch needs a registered customer whose municipality and district are
            // both filled; a customer missing either goes to the else branch, which never copies
            // address fields.
            if (!bsPdv.VendaPdv.cadClienteVenda.IsNull() && bsPdv.VendaPdv.cadClienteVenda.Municipio.IsNotNullOrEmpty() && bsPdv.VendaPdv.cadClienteVenda.Bairro.IsNotNullOrEmpty())
            {
                // The null-conditional lets a missing consumer pass here; LimpaCaracteres turns
                // the resulting null into an empty string, which fails the check below.
                var cpfCnpj =LimpaCaracteres(bsPdv.VendaPdv.Consumidor?.CpfCnpj);
                
                if (!bsPdv.VendaPdv.Consumidor.IsNull() &&
                    cpfCnpj.IsNotNullOrEmpty())
                {
                    // Only the customer's CPF is compared, so a customer registered by CNPJ never
                    // matches and takes the name-and-document branch instead.
                    if (cpfCnpj == LimpaCaracteres(bsPdv.VendaPdv.cadClienteVenda.Cpf))
                    {
                        pacote.Destinatario = new Destinatario();
                        pacote.Destinatario.Bairro = bsPdv.VendaPdv.cadClienteVenda.Bairro;
                        pacote.Destinatario.Cep = LimpaCaracteres(bsPdv.VendaPdv.cadClienteVenda.Cep);
                        pacote.Destinatario.Cidade = bsPdv.VendaPdv.cadClienteVenda.Municipio;
                        pacote.Destinatario.Cnpj = LimpaCaracteres(bsPdv.VendaPdv.cadClienteVenda.Cnpj);
                        // Keeps only the last four characters of the customer's central bank code;
                        // for example, "01058" becomes "1058".
                        pacote.Destinatario.CodBacen = bsPdv.VendaPdv.cadClienteVenda.CodBacen.GetRight(4);
                        pacote.Destinatario.CodIbge = bsPdv.VendaPdv.cadClienteVenda.CodIbge;
                        pacote.Destinatario.Complemento = bsPdv.VendaPdv.cadClienteVenda.Complemento;
                        pacote.Destinatario.Cpf = LimpaCaracteres(bsPdv.VendaPdv.cadClienteVenda.Cpf);
                        pacote.Destinatario.Email = bsPdv.VendaPdv.cadClienteVenda.EmailContato;
                        pacote.Destinatario.NomeCliente = bsPdv.VendaPdv.cadClienteVenda.Nome;
                        pacote.Destinatario.Numero = bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco;
                        pacote.Destinatario.Rua = bsPdv.VendaPdv.cadClienteVenda.Logradouro;
                        pacote.Destinatario.Telefone = LimpaCaracteres(bsPdv.VendaPdv.cadClienteVenda.NumeroContato);
                        pacote.Destinatario.UF = bsPdv.VendaPdv.cadClienteVenda.UF;
                        pacote.Destinatario.IndicadorIE = 2;
                    }
                    else
                    {
                        // Consumer and customer documents differ: the consumer's name and document
                        // are used, and the customer's email is added only when it is filled.
                        pacote.Destinatario.NomeCliente = bsPdv.VendaPdv.Consumidor.RazaoSocial;
                        pacote.Destinatario.IndicadorIE = 2;

                        // A cleaned document of exactly 14 characters is treated as CNPJ and any
                        // other length as CPF. For example, "12.345.678/0001-90" cleans to 14
                        // digits and goes to Cnpj, while "123.456.789-09" cleans to 11 and goes to
                        // Cpf.
                        if (cpfCnpj.Length == 14)
                        {
                            pacote.Destinatario.Cnpj = cpfCnpj;
                        }
                        else
                        {
                            pacote.Destinatario.Cpf = cpfCnpj;
                        }

                        if (bsPdv.VendaPdv.cadClienteVenda.EmailContato.IsNotNullOrEmpty())
                        {
                            pacote.Destinatario.Email = bsPdv.VendaPdv.cadClienteVenda.EmailContato;
                        }
                    }
                }
            }
            else
            {
                // No usable registered address: the recipient is built from the consumer alone,
                // and only when a document is present.
                var cpfCnpj =LimpaCaracteres(bsPdv.VendaPdv.Consumidor?.CpfCnpj);
                if (!bsPdv.VendaPdv.Consumidor.IsNull() && cpfCnpj.IsNotNullOrEmpty())
                {
                    pacote.Destinatario = new Destinatario();

                    pacote.Destinatario.NomeCliente = bsPdv.VendaPdv.Consumidor.RazaoSocial;
                    pacote.Destinatario.IndicadorIE = 2;

                    if (cpfCnpj.Length == 14)
                    {
                        pacote.Destinatario.Cnpj = cpfCnpj;
                    }
                    else
                    {
                        pacote.Destinatario.Cpf = cpfCnpj;
                    }
                }

                // Runs even without a consumer document, so the recipient can end up holding only
                // an email.
                if (!bsPdv.VendaPdv.cadClienteVenda.IsNull() && bsPdv.VendaPdv.cadClienteVenda.EmailContato.IsNotNullOrEmpty())
                {
                    pacote.Destinatario.Email = bsPdv.VendaPdv.cadClienteVenda.EmailContato;
                }
            }
        }

        /// <summary>
        /// Copies the company from bsPdv.Empresa into the issuer block. The postal code and phone
        /// are cleaned, but the CNPJ is not; getChaveAcesso strips it separately when it builds the
        /// key. Must run before PreencheInfoNota, which reads Emitente.CodIbge and Emitente.Cnpj.
        /// </summary>
        private void PreencheEmitente(ref PacoteEnvio pacote)
        {
            pacote.Emitente = new Emitente();

            pacote.Emitente.Bairro = bsPdv.Empresa.Bairro;
            pacote.Emitente.Cep = LimpaCaracteres(bsPdv.Empresa.Cep);
            pacote.Emitente.Cidade = bsPdv.Empresa.Municipio;
            pacote.Emitente.Cnpj = bsPdv.Empresa.Cnpj;
            pacote.Emitente.CodBacen = bsPdv.Empresa.CodBacen;
            pacote.Emitente.CodIbge = bsPdv.Empresa.CodIbge;

            // The tax regime text decides the CRT code. An exact "simples nacional" in any case
            // gives "1", a longer text containing it such as "Simples Nacional - ME" gives "2",
            // and any other regime gives "3". The exact test must come first, because the
            // containment test would also match the exact value.
            if (bsPdv.Empresa.RegimeTributacao.ToLower() == "simples nacional")
            {
                pacote.Emitente.Crt = "1";
            }
            else if (bsPdv.Empresa.RegimeTributacao.ToLower().Contains("simples nacional"))
            {
                pacote.Emitente.Crt = "2";
            }
            else
            {
                pacote.Emitente.Crt = "3";
            }

            pacote.Emitente.Fantasia = bsPdv.Empresa.Fantasia;
            pacote.Emitente.IE = bsPdv.Empresa.IE;
            pacote.Emitente.IM = bsPdv.Empresa.IM;
            pacote.Emitente.Numero = bsPdv.Empresa.NumeroEndereco;
            pacote.Emitente.Pais = "Brasil";
            pacote.Emitente.RazaoSocial = bsPdv.Empresa.RazaoSocial;
            pacote.Emitente.Rua = bsPdv.Empresa.Logradouro;
            pacote.Emitente.Telefone = LimpaCaracteres(bsPdv.Empresa.NumeroContato);
            pacote.Emitente.UF = bsPdv.Empresa.UF;
        }

        /// <summary>
        /// Builds one payment entry per payment form of the sale, in list order. For each form, the
        /// amount allotted to it and the amount the customer handed over are kept as separate
        /// values.
        /// </summary>
        private void PreenchePagamentos(ref PacoteEnvio pacote)
        {
            pacote.FormasPagto = new FormasPagto();
            // Change comes from the sale totals, not from the payment entries built below.
            pacote.FormasPagto.vlrTroco = bsPdv.VendaPdv.Valores.Troco;
            var lista = new List<FormaPgto>();

            foreach (var pagto in bsPdv.VendaPdv.FormasList)
            {
                var formaPgto = new FormaPgto();
                formaPgto.VlrFormapgto = pagto.ValorForma;
                formaPgto.VlrRecebidoCliente = pagto.ValorPago;
                formaPgto.CodFormapgto = RetornaCodFormaPagamento(pagto);
                // A free-text description is sent only with code "99" and only when it has at
                // least two characters. A null description is skipped because the null-conditional
                // comparison is false.
                if (formaPgto.CodFormapgto == "99" && pagto.Descricao?.Length > 1)
                {
                    formaPgto.DescrFormapgto = pagto.Descricao;
                }

                lista.Add(formaPgto);
            }

            pacote.FormasPagto.FormaPgto = lista;
        }

        /// <summary>
        /// Fills the note header and computes the 44-digit access key. It takes the next document
        /// number, stamps the emission time on both the package and the current sale, and chooses
        /// emission type 9 for contingency or 1 otherwise. The emitter block must already be filled
        /// because the key uses its IBGE code and CNPJ.
        /// </summary>
        private void PreencheInfoNota(ref PacoteEnvio pacote, bool contingencia)
        {
            pacote.Nota = new Nota();
            pacote.Nota.Ambiente = bsPdv.Pdv.AmbienteNFCe;
            pacote.Nota.CodModeloDocumentoFiscal = "65";
            // The same timestamp is stored on the sale so later database updates agree with the
            // key's yyMM part; DataHoraEntradaSaida reads the clock separately and can differ by
            // milliseconds.
            pacote.Nota.DataHoraEmissao = bsPdv.VendaPdv.datahora_emissao_cupom = DateTime.Now;
            pacote.Nota.DataHoraEntradaSaida = DateTime.Now;
            pacote.Nota.FinalidadeEmissao = 1; //Normal
            pacote.Nota.IdentificadorLocalDestino = 1; // Interna
            pacote.Nota.IndicadorConsumidorFinal = 1; //Sim
            pacote.Nota.IndicadorPresenca = 1; //Operacao presencial
            pacote.Nota.NaturezaOperacao = "Venda Consumidor final";
            // Reads pdv_nfce on every call, so building again without a new pdv_nfce row returns
            // the same number; VendaNFCe writes an 'E' or 'D' row before rebuilding when a new
            // number is needed.
            pacote.Nota.NumDocumento = RetornaProximoNumDocumento();

            // The document number is passed in so the random code can never equal it.
            var codNf = geraCodigoNF(pacote.Nota.NumDocumento);

            pacote.Nota.ProcessoEmissao = 0; //Aplicativo do contribuinte
            pacote.Nota.Serie = RetornaSerieAtual();
            pacote.Nota.TipoDanfe = 4; //DANFE NFC-e
            pacote.Nota.TipoEmissao = contingencia ? 9 : 1;
            
            pacote.Nota.TipoEntradaSaida = "S";
            pacote.Nota.VersaoLeiaute = "4.00"; //Versao do Layout
            pacote.Nota.VersaoProcesso = bsPdv.AssFileVersion;
            pacote.Nota.JustificativaContingencia =
                contingencia ? bsPdv.Parametros.JustContingenciaNfce : "";
            
            // The first two digits of the emitter's IBGE code and the four-digit yyMM of the
            // emission time open the key, followed by CNPJ, model, series, number, emission type
            // and the random code.
            pacote.Nota.ChaveAcesso = getChaveAcesso(pacote.Emitente.CodIbge.GetLeft(2), pacote.Nota.DataHoraEmissao.ToString("yyMM"), pacote.Emitente.Cnpj,
                pacote.Nota.CodModeloDocumentoFiscal, pacote.Nota.Serie.ToString(), pacote.Nota.NumDocumento.ToString(), pacote.Nota.TipoEmissao.ToString(), codNf);
            // Supplementary information is always an empty object at this stage.
            pacote.Nota.InfoSupl = new InformacoesSuplementares();
        }

        /// <summary>
        /// Produces the 8-digit random code of the access key with a cryptographic generator. Each
        /// draw maps a random 32-bit value into 1..99999998 by modulo and adding one. It redraws
        /// while the value is in the rejected set, which holds repeated and sequential patterns
        /// plus the document number. The result is zero-padded, so 4521 becomes "00004521".
        /// </summary>
        private string geraCodigoNF (int codNota) {
            // Rejected values; the document number is added as the last element so the code cannot
            // repeat it.
            HashSet<int> codigos = new HashSet<int>() {
                0, 11111111, 22222222, 33333333, 44444444, 55555555, 66666666, 77777777, 88888888, 99999999,
                12345678, 23456789, 34567890, 45678901, 56789012, 67890123, 78901234, 89012345, 90123456, 1234567, codNota
            };
            int codNf = 0;
            using (var rng = RandomNumberGenerator.Create()) {
                var bytes = new byte[4];
                do {
                    rng.GetBytes(bytes);
                    // The modulo is taken on the unsigned value, so the result is not negative
                    // before the cast. For example, a draw of 100000000 gives 100000000 % 99999998
                    // = 2, plus one = 3.
                    codNf = (int)(BitConverter.ToUInt32(bytes, 0) % 99999998) + 1;
                } while (codigos.Contains(codNf));
            }
            
            var codNfString = codNf.ToString().PadLeft(8, '0');
            return codNfString;
        }

        /// <summary>
        /// Assembles the access key by left-padding each part to a fixed width: UF 2, yyMM 4, CNPJ
        /// 14, model 2, series 3, number 9, emission type 1, random code 8. That gives 43 digits,
        /// and the check digit makes 44. PadLeft never shortens, so an over-long part, such as a
        /// number above nine digits, lengthens the key instead of being cut.
        /// </summary>
        public string getChaveAcesso(string uf, string aammEmissao,
         string cnpj, string modelo, string serieNf, string nrNfe, string formaEmissao, string codNF)
        {
            string chaveacesso = "";

            string UFSt              = uf.PadLeft(2,'0');
            string DataEmissaoAAMMSt = aammEmissao.PadLeft(4, '0');
            // Separators are removed from the CNPJ before padding, so "12.345.678/0001-90"
            // contributes "12345678000190".
            string CNPJSt            = cnpj.Replace(" ", "").Replace(".", "").Replace(",", "").Replace(",", "").Replace("-", "").Replace("/", "").PadLeft(14, '0');
            string ModeloSt          = modelo.PadLeft(2, '0');
            string SerieSt           = serieNf.PadLeft(3, '0');
            // For example, series "1" becomes "001" and number "58" becomes "000000058".
            string NrDocFiscalSt     = nrNfe.PadLeft(9, '0');
            string FormaEmissaoSt    = formaEmissao.PadLeft(1, '0');
            string CodNFSt           = codNF.PadLeft(8, '0');

            chaveacesso = chaveacesso + UFSt + DataEmissaoAAMMSt + CNPJSt + ModeloSt + SerieSt + NrDocFiscalSt + FormaEmissaoSt + CodNFSt;

            string digitoVerificador = getDigitoVerificChaveAcesso(chaveacesso);

            return chaveacesso + digitoVerificador;
        }

        /// <summary>
        /// Computes the modulo-11 check digit. Digits are weighted 2 through 9 starting from the
        /// rightmost one and cycling back to 2 after 9, and the remainder of the weighted sum by 11
        /// decides the result. Worked example for "123": 3×2 + 2×3 + 1×4 = 16, 16 % 11 = 5, digit
        /// 11 − 5 = 6. Each character is converted on its own, so the input is expected to contain
        /// only digits.
        /// </summary>
        public string getDigitoVerificChaveAcesso(string chaveacesso)
        {
            int total   = 0;
            int peso    = 2;
            int resto   = 0;
            int digito  = 0; ;

            //Multiplica os algarismos da Chave de Acesso com os pesos de 2 a 9 começando pelo ultimo digito.
            for (int i = (chaveacesso.Length - 1); i >= 0; i--)
            {
                int numero  = chaveacesso[i].ToString().ToInt32();
                total       = total + (numero * peso);
                peso        = peso + 1;

                // After weight 9 the cycle restarts, so the ninth digit from the right gets weight
                // 2 again.
                if (peso == 10)
                    peso = 2;
            }

            resto = total % 11;

            // Remainders 0 and 1 would give 11 and 10, which are not single digits, so both map to
            // 0; any other remainder r gives 11 − r.
            if (resto > 1)
                digito = 11 - resto;
            else
                digito = 0;

            return digito.ToString();
        }

        /// <summary>
        /// Fills the invoice totals. Tax bases, ICMS, FCP and discounts are summed over the
        /// products already in pacote.Produto, so PreencheProdutos must run first. Surcharge,
        /// COFINS, subtotal and the tax total come straight from the sale. The grand total is
        /// amount paid minus change; for example, 50.00 paid with 7.50 change gives 42.50.
        /// </summary>
        private void PreencheTotal(ref PacoteEnvio pacote)
        {
            pacote.Total = new Total();

            // Acrescimo2 goes to the surcharge field, while Acrescimo fills both the
            // accessory-expense field and the total-surcharge field.
            pacote.Total.VlrAcrescimo = bsPdv.VendaPdv.Valores.Acrescimo2;
            pacote.Total.VlrDespAcessorias = bsPdv.VendaPdv.Valores.Acrescimo;
            pacote.Total.VlrAcrescimoTotal = bsPdv.VendaPdv.Valores.Acrescimo;
            
            foreach(var prod in pacote.Produto)
            {
                pacote.Total.VlrBaseIcms += prod.Tributacao.Icms.VlrBaseIcms;
                pacote.Total.VlrBaseIcmsSt += prod.Tributacao.Icms.VlrBaseIcmsSt;
                pacote.Total.VlrIcms += prod.Tributacao.Icms.VlrIcms;
                pacote.Total.VlrIcmsDesonerado += prod.Tributacao.Icms.VlrIcmsDesonerado;
                pacote.Total.VlrIcmsSt += prod.Tributacao.Icms.VlrIcmsSt;
                // Each item discount is added to both discount totals, so the two always end
                // equal.
                pacote.Total.VlrDescontoTotal += prod.Item.VlrDesconto;
                pacote.Total.VlrDesconto += prod.Item.VlrDesconto;
                // Uses each item's VlrLiquidoTotal, which PreencheProdutos sets to the gross value
                // or, for a fee line, to the fee amount.
                pacote.Total.VlrProdutosServicos += prod.Item.VlrLiquidoTotal;
                pacote.Total.VlrFCP += prod.Tributacao.Icms.ValorFCP;
                pacote.Total.VlrFCPST += prod.Tributacao.Icms.ValorFCPST;
            }
            
            pacote.Total.VlrCofins = bsPdv.VendaPdv.vlr_cofins;
            pacote.Total.VlrSubtotal = bsPdv.VendaPdv.vlr_subtotal;
            pacote.Total.VlrTotal = bsPdv.VendaPdv.Valores.Pago - bsPdv.VendaPdv.Valores.Troco;
            pacote.Total.VlrTotalTributos = bsPdv.VendaPdv.vlr_total_tributos;
        }

        /// <summary>
        /// Turns the sale's product list into invoice items, in order. Inactive lines are skipped.
        /// Fee lines, marked by prodTaxa, are included only when their fee is positive, while
        /// ordinary products are always included. Each item's taxation comes from
        /// PreencheTributacaoProduto, which can show an ICMS error screen.
        /// </summary>
        private void PreencheProdutos(ref PacoteEnvio pacote)
        {
            var listaProdutos = new List<DRABERIX.NFe40.Classes.CRUD.DADOS.Produto>();

            //Verifica produtos que não sejam taxas de serviço ou garçom, taxa de embalagem podem ser emitidos junto aos itens
            foreach (var produto in bsPdv.VendaPdv.listaProd)
            {
                // Inactive lines never reach the invoice, whether they are products or fees.
                if(produto.Inativo) continue;
                // Includes every non-fee line, and a fee line only when its fee is above zero; a
                // fee of 0 drops the line.
                if((produto.prodTaxa && produto.vlrProdTaxa > 0) || !produto.prodTaxa) {
                    var prod = new DRABERIX.NFe40.Classes.CRUD.DADOS.Produto();
        
                    prod.Item = new Item();
                    prod.Tributacao = new Tributacao();
        
                    // Only barcodes of 8, 12, 13 or 14 characters are sent; any other length,
                    // including a null or 7-character code, is replaced by "SEM GTIN".
                    if (new int[] { 8, 12, 13, 14 }.Contains(produto.Prod.CodBarra?.Length ?? 0)) {
                        prod.Item.CodBarra = produto.Prod.CodBarra;
                    } else {
                        prod.Item.CodBarra = "SEM GTIN"; // ORIENTAÇÃO da SEFAZ
                    }
                    prod.Item.CodigoProduto = produto.Prod.IdProduto.ToString();
                    prod.Item.Descricao = produto.Prod.DescricaoPDV;
                    // The indicator is "A" when the system rule is Arredonda and "T" for any other
                    // rule.
                    prod.Item.Iat = bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? "A" : "T";
                    prod.Item.IndTotal = 1; //Todo valor sera somado ao valor
                    prod.Item.Qtde = produto.Prod.QtdeVenda;
                    prod.Item.QtdeTrib = produto.Prod.QtdeVenda;
                    prod.Item.Und = produto.Prod.UndVenda;
                    prod.Item.UndTrib = produto.Prod.UndVenda;
                    prod.Item.VlrAcrescimo = produto.VlrAcrescimo;
                    prod.Item.VlrDespAcessorias = produto.VlrAcrescimoTotal;
                    prod.Item.VlrBruto = produto.Prod.VlrBruto;
                    prod.Item.VlrDesconto = produto.VlrDescontoTotal;
                    prod.Item.VlrDescontoTotal = produto.VlrDescontoTotal;
                    prod.Item.VlrLiquido = produto.VlrLiquido;
                    // The net total starts as the product's gross value; the fee override below
                    // replaces it for fee lines.
                    prod.Item.VlrLiquidoTotal = produto.Prod.VlrBruto;
                    prod.Item.VlrUnit = produto.Prod.VlrPrecoVenda;
        
                    prod.InfoAdic = new InfoAdicItem();
                    // Serial and prescription numbers are joined with no separator into one
                    // free-text field; a null part counts as empty in string concatenation.
                    prod.InfoAdic.InfoComplementar = produto.NrSerie + produto.NrReceita;
        
                    // Replaces the empty Tributacao created above with the computed one.
                    prod.Tributacao = PreencheTributacaoProduto(produto);
                    // On a fee line, unit value, net value and net total all become the fee
                    // amount, so a fee of 5.00 is sent as 5.00 whatever the product's price fields
                    // hold.
                    if (produto.prodTaxa && produto.vlrProdTaxa > 0) {
                        prod.Item.VlrLiquido = produto.vlrProdTaxa;
                        prod.Item.VlrLiquidoTotal = produto.vlrProdTaxa;
                        prod.Item.VlrUnit = produto.vlrProdTaxa;
                    }
        
                    listaProdutos.Add(prod);
                }
            }

            pacote.Produto = listaProdutos;
        }
        
        /// <summary>
        /// Builds the complete send package for the current sale. The order of the fill steps
        /// matters: the emitter must come before the note header, which computes the key, and the
        /// products before the totals. When denegado is true, the recipient step is skipped;
        /// VendaNFCe uses this to resend a denied invoice without customer data. Each call sets a
        /// new emission time and writes it to the sale row.
        /// </summary>
        public PacoteEnvio PreenchePacoteNFCe(bool contingencia, bool denegado)
        {
            var pacote = new PacoteEnvio();
            pacote.Assinatura = "";

            PreencheEmitente(ref pacote);
            if (!denegado)
            {
                PreencheCliente(ref pacote);
            }

            PreencheProdutos(ref pacote);
            PreenchePagamentos(ref pacote);
            PreencheTotal(ref pacote);
            PreencheInfoNota(ref pacote, contingencia);

            // Stores the emission time just set by PreencheInfoNota on the sale row, so the
            // database matches the key being sent.
            AlteraDataEmissaoCupomBancoPDV(pacote.Nota.DataHoraEmissao);

            return pacote;
        }

        /// <summary>
        /// Builds the cancellation event for a stored invoice. When numero is true, idVenda is
        /// taken as the NFC-e number; otherwise it is the sale id. The row comes from joining
        /// pdv_venda_cf_nfce with pdv_nfce on number and series. When number or series does not
        /// read as positive, the event is returned unfilled with id 0. An exception shows a message
        /// and returns null.
        /// </summary>
        public EventoCancelamento PreenchePacoteCancelamento(int idVenda, bool numero, out int id_pdv_venda_cf)
        {
            var ds = new DataSet();
            var pacote = new EventoCancelamento();
            var sql = "";
            id_pdv_venda_cf = 0;
            try
            {
                if (numero)
                {
                    sql = "select cfn.id_pdv_venda_cf, cfn.numero, cfn.serie, cfn.chave_acesso, cfn.protocolo_autorizacao, n.status from pdv_venda_cf_nfce cfn, pdv_nfce n where cfn.numero = n.numero and cfn.serie = n.serie and cfn.numero = " + idVenda.ToString();
                }
                else
                {
                    sql = "select cfn.id_pdv_venda_cf, cfn.numero, cfn.serie, cfn.chave_acesso, cfn.protocolo_autorizacao, n.status from pdv_venda_cf_nfce cfn, pdv_nfce n where cfn.numero = n.numero and cfn.serie = n.serie and cfn.id_pdv_venda_cf = " + idVenda.ToString();
                }

                ds = bsPdv.dbLocal.GetDataSet(sql);

                // Both number and series must be positive before any field is filled; otherwise
                // the event stays empty and the id stays 0.
                if (ds.GetCell<int>("numero") > 0 && ds.GetCell<int>("serie") > 0)
                {
                    pacote.Justificativa = "Cancelamento de venda";
                    pacote.NrNota = ds.GetCell<int>("numero");
                    pacote.Serie = ds.GetCell<int>("serie");
                    pacote.Protocolo = ds.GetCell<string>("protocolo_autorizacao");
                    pacote.Status = ds.GetCell<string>("status");
                    pacote.ChaveAcesso = ds.GetCell<string>("chave_acesso");
                    // The issuing body is the first two digits of the company's IBGE code as an
                    // integer; for example, "1234567" gives 12.
                    pacote.Orgao = bsPdv.Empresa.CodIbge.Substring(0, 2).ToInt32();
                    id_pdv_venda_cf = ds.GetCell<int>("id_pdv_venda_cf");
                }
            }
            catch (Exception e)
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"Erro ao cancelar venda"});
                FNC.GravaLogInfo("Erro ao cancelar venda: " + e.Message);
                // A null event makes CancelamentoNFCe return false without showing another
                // message.
                pacote = null;
                id_pdv_venda_cf = 0;
            }

            return pacote;
        }

        /// <summary>
        /// Combines the ICMS values computed by preencherIcms with the product's stored NCM, CEST,
        /// benefit, PIS and COFINS data into one taxation block. When preencherIcms returns false,
        /// this method sets none of these fields on the new Tributacao. ISS, sharing, transfer, IPI
        /// and II blocks are created empty. FCP fields are filled last because they read the ICMS
        /// base and percentages set here.
        /// </summary>
        private Tributacao PreencheTributacaoProduto(Produto produto)
        {
            var result = new Tributacao();

            MdIcms icms;

            // The product's stored taxation fields are copied only when all ICMS lookups
            // succeeded.
            if (preencherIcms(produto, out icms))
            {
                result.CodCfop = icms.Cfop.Codigo;
                result.CodNcm = produto.Prod.Tributacao.CodNcm;
                result.VlrTotalTributos = produto.VlrTotalTributos;
                result.CodCEST = produto.Prod.Tributacao.CodCest;
                result.CodBenef = produto.Prod.Tributacao.CodBenef;

                result.Icms = new DRABERIX.NFe40.Classes.CRUD.DADOS.Icms();
                result.Icms.CodOrigemIcms = icms.Origem.Codigo;
                result.Icms.CodTributacao = icms.Tributacao.Codigo;
                // The base-calculation mode is stored as a number on the product and sent as its
                // string form.
                result.Icms.ModalidadeBcIcms = produto.Prod.Tributacao.ModalidadeBcIcms.ToString();
                result.Icms.PercAliquotaIcms = icms.Tributo.Aliquota.PercAliquota;
                result.Icms.VlrBaseIcms = icms.Tributo.VlrBase;
                result.Icms.VlrIcms = icms.Tributo.VlrTributo;
                result.Icms.VlrPautaIcms = produto.Prod.Tributacao.VlrPautaIcms;
                result.Icms.PercFCP = produto.Prod.Tributacao.AliqFCP;

                result.Icms.PercAliquotaReducaoBcIcms = icms.Tributo.Reducao.AliquotaReducao;
                result.Icms.VlrReducaoBcIcms = icms.Tributo.Reducao.VlrReducaoBase;
                result.Icms.MotivoDesoneracao = produto.Prod.Tributacao.MotivoDesoneracaoIcms;
                result.Icms.PercAliquotaIcmsDesonerado = icms.Tributo.Desoneracao.Aliquota.PercAliquota;
                result.Icms.VlrIcmsDesonerado = icms.Tributo.Desoneracao.VlrTributo;

                result.Pis = new PisCofins();
                result.Pis.CodCst = produto.Prod.Tributacao.CodCstPis;
                result.Pis.PercAliquota = produto.Prod.Tributacao.PercAliquotaPis;
                // PIS and COFINS both use the quantity sold as their standard-unit quantity.
                result.Pis.QtdeUnidPadrao = produto.Prod.QtdeVenda;
                result.Pis.Vlr = produto.Prod.Tributacao.VlrAliqPis;
                result.Pis.VlrBase = produto.Prod.Tributacao.VlrBaseCalcPis;

                result.Cofins = new PisCofins();
                result.Cofins.CodCst = produto.Prod.Tributacao.CodCstCofins;
                result.Cofins.PercAliquota = produto.Prod.Tributacao.PercAliquotaCofins;
                result.Cofins.QtdeUnidPadrao = produto.Prod.QtdeVenda;
                result.Cofins.Vlr = produto.Prod.Tributacao.VlrAliqCofins;
                result.Cofins.VlrBase = produto.Prod.Tributacao.VlrBaseCalcCofins;

                result.Iss = new Iss();
                result.Partilha = new Partilha();
                result.Repasse = new Repasse();
                result.Ipi = new IPI();
                result.II = new II();
                
                // Must come after the Icms block is built, since preencherIcmsFcp reads
                // VlrBaseIcms, PercFCP and PercFCPST from it.
                preencherIcmsFcp(icms.Tributacao.Codigo, result);
            }

            return result;
        }
        
        /// <summary>
        /// Sets the FCP fields of the ICMS block according to the taxation code, each value
        /// computed as base × percent / 100 and passed through ToDecimal(2). Codes 00, 20 and 51
        /// get FCP on the ICMS base. Codes 10, 70 and 90 get both FCP and FCP-ST. Codes 30, 201,
        /// 202, 203 and 900 get FCP-ST only. Codes 60 and 500 get retained FCP-ST, and any unlisted
        /// code has its FCP values zeroed.
        /// </summary>
        private void preencherIcmsFcp(string codTributacao, Tributacao tributacao)
        {
           
            switch (codTributacao)
            {
                // 00 - ICMS - Tributacao Integral Normal
                case "00":
                   
                    // Example: a base of 100.00 with PercFCP 2 gives 100.00 × 0.02 = 2.00. Code 00
                    // leaves the FCP base at 0, while 20 and 51 below copy the ICMS base into it.
                    tributacao.Icms.ValorFCP = (tributacao.Icms.VlrBaseIcms * (tributacao.Icms.PercFCP / 100)).ToDecimal(2);
                    tributacao.Icms.ValorBaseCalculoFCP = 0;
                    tributacao.Icms.ValorBaseCalculoFCPST = 0;
                    tributacao.Icms.ValorFCPST = 0;
                    tributacao.Icms.PercST = 0;
                    tributacao.Icms.ValorFCPSTRet = 0;
                    tributacao.Icms.PercFCPSTRet = 0;
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = 0;
                    
                    break;
                // 20 - Reducao da BC ICMS
                // 51 - Diferimento - CST 51 apenas no caso de realmente haver diferimento, com recolhimento do imposto
                case "20":
                case "51":
                    tributacao.Icms.ValorFCP = (tributacao.Icms.VlrBaseIcms * (tributacao.Icms.PercFCP / 100)).ToDecimal(2);
                    tributacao.Icms.ValorBaseCalculoFCP = tributacao.Icms.VlrBaseIcms;
                    tributacao.Icms.ValorBaseCalculoFCPST = 0;
                    tributacao.Icms.ValorFCPST = 0;
                    tributacao.Icms.PercST = 0;
                    tributacao.Icms.ValorFCPSTRet = 0;
                    tributacao.Icms.PercFCPSTRet = 0;
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = 0;
                    break;
                //10 - Tributada e com cobrança do ICMS por STd
                //70 - Reducao da BC do ICMS e cobranca do ICMS por ST
                case "10":
                // These codes add FCP-ST on the ST base; for example, an ST base of 250.00 at
                // PercFCPST 2 gives 5.00.
                case "70":
                case "90":

                    tributacao.Icms.ValorFCP = (tributacao.Icms.VlrBaseIcms * (tributacao.Icms.PercFCP / 100)).ToDecimal(2);
                    tributacao.Icms.ValorBaseCalculoFCP = tributacao.Icms.VlrBaseIcms;
                    tributacao.Icms.ValorBaseCalculoFCPST = tributacao.Icms.VlrBaseIcmsSt;
                    tributacao.Icms.ValorFCPST = (tributacao.Icms.ValorBaseCalculoFCPST * (tributacao.Icms.PercFCPST / 100)).ToDecimal(2);
                    tributacao.Icms.PercST = 0;
                    tributacao.Icms.ValorFCPSTRet = 0;
                    tributacao.Icms.PercFCPSTRet = 0;
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = 0;
                    break;
                //30 - Isenta ou nao tributada com cobranca do ICMS por ST 
                //201 - Tributada com Permissão de Crédito, com Cobrança do ICMS por Substituição Tributária
                //202 - Tributada sem Permissão de Crédito, com Cobrança do ICMS por Substituição Tributária
                //203 - Isenção para Faixa de Receita Bruta
                case "30":
                case "201":
                case "202":
                case "203":
                    //900 - Outros
                case "900":
                    // Own FCP is cleared, percentage included, and only FCP-ST on the ST base is
                    // kept.
                    tributacao.Icms.PercFCP = 0;
                    tributacao.Icms.ValorFCP = 0;
                    tributacao.Icms.ValorBaseCalculoFCP = 0;

                    tributacao.Icms.ValorBaseCalculoFCPST = tributacao.Icms.VlrBaseIcmsSt;
                    tributacao.Icms.ValorFCPST =  (tributacao.Icms.ValorBaseCalculoFCPST * (tributacao.Icms.PercFCPST / 100)).ToDecimal(2);
                    tributacao.Icms.PercST = 0;
                    tributacao.Icms.ValorFCPSTRet = 0;
                    tributacao.Icms.PercFCPSTRet = 0;
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = 0;
                    break;
                // 60 -ICMS Cobrado Anteriormente por Substituicao Tributaria 
                // 500 -ICMS cobrado anteriormente por substituição tributária (substituído) ou por antecipação
                case "60":
                case "500":
                    // The ST base and FCP-ST percentage move into the retained fields, so the
                    // percentage must be copied before it is cleared further down. Example: an ST
                    // base of 200.00 at 2 gives a retained 4.00, and PercST becomes the ST rate
                    // plus 2, for instance 18 + 2 = 20.
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = tributacao.Icms.VlrBaseIcmsSt;
                    tributacao.Icms.PercFCPSTRet = tributacao.Icms.PercFCPST;
                    tributacao.Icms.ValorFCPSTRet = (tributacao.Icms.ValorBaseCalculoFCPSTRet * (tributacao.Icms.PercFCPSTRet / 100)).ToDecimal(2);
                    tributacao.Icms.PercST = (tributacao.Icms.PercAliquotaIcmsSt + tributacao.Icms.PercFCPSTRet);
                    tributacao.Icms.PercFCP = 0;
                    tributacao.Icms.ValorFCP = 0;
                    tributacao.Icms.ValorBaseCalculoFCP = 0;
                    tributacao.Icms.PercFCPST = 0;
                    tributacao.Icms.ValorFCPST = 0;
                    tributacao.Icms.ValorBaseCalculoFCPST = 0;
                    break;
                // Any other code, for example 40, 41, 102 or 400, has every FCP value and
                // percentage set to zero.
                default:
                    tributacao.Icms.ValorBaseCalculoFCPSTRet = 0;
                    tributacao.Icms.PercFCPSTRet = 0;
                    tributacao.Icms.ValorFCPSTRet = 0;
                    tributacao.Icms.PercFCP = 0;
                    tributacao.Icms.ValorFCP = 0;
                    tributacao.Icms.ValorBaseCalculoFCP = 0;
                    tributacao.Icms.PercFCPST = 0;
                    tributacao.Icms.ValorFCPST = 0;
                    tributacao.Icms.ValorBaseCalculoFCPST = 0;
                    break;
            }
        }
        
        /// <summary>
        /// Loads the origin, taxation and CFOP records for the product's codes and collects any
        /// lookup messages. Only when all three load without a message does it adjust the taxation
        /// flags by code. It then builds the ICMS values from the product's net total and its ICMS,
        /// base-reduction and exemption rates, returning them with true. Otherwise, or on any
        /// exception, it logs an error, shows the messages and returns an empty MdIcms with false.
        /// </summary>
        private bool preencherIcms(Produto produto, out MdIcms Icms)
        {
            List<string> msgErroIcms = new List<string>();

            try
            {
                // All three lookups run even after one fails, so every problem is reported
                // together.
                var origem = bsIcms.CarregaOrigem(produto.Prod.Tributacao.CodOrigemIcms, out var msgErro);
                if (!string.IsNullOrEmpty(msgErro))
                {
                    msgErroIcms.Add(msgErro);
                }
                
                var tributacao = bsIcms.CarregaTributacao(produto.Prod.Tributacao.CodTributacao, out msgErro);
                if (!string.IsNullOrEmpty(msgErro))
                {
                    msgErroIcms.Add(msgErro);
                }
                
                var cfop = bsCfop.CarregaCFOP(produto.Prod.Tributacao.CodCfop, out msgErro);
                if (!string.IsNullOrEmpty(msgErro))
                {
                    msgErroIcms.Add(msgErro);
                }

                if (msgErroIcms.Count == 0)
                {
                    // Turns off flags on the loaded taxation record by code; codes without a case,
                    // such as 10, 30 or 70, and the empty 900 case keep the flags as loaded.
                    switch (produto.Prod.Tributacao.CodTributacao)
                    {
                        // 102 - ICMS - Tributacao Integral - Imune ao IPI
                        // 300 - ICMS - Imune
                        // 400 - ICMS - Nao Tributado
                        // 103 - ICMS - Tributacao Normal comp.Sistema Simples Nacional
                        case "102":
                        case "103":
                        case "300":
                        case "400":
                            // These codes clear ICMS highlighting, substitution, credit and both
                            // reductions.
                            tributacao.DestacaIcms = false;
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.PermiteCreditoIcms = false;
                            tributacao.ReducaoIcms = false;
                            tributacao.ReducaoST = false;
                            break;
                        // 90 – Outros 
                        case "900":
                            
                            break;
                        case "500":
                            tributacao.DestacaIcms = false;
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.PermiteCreditoIcms = false;
                            tributacao.ReducaoIcms = false;
                            tributacao.ReducaoST = false;
                            break;
                        // 00 - ICMS - Tributacao Integral Normal
                        case "00":
                            // Code 00 leaves DestacaIcms as loaded and clears the other four
                            // flags.
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.PermiteCreditoIcms = false;
                            tributacao.ReducaoIcms = false;
                            tributacao.ReducaoST = false;
                            break;
                        // 20 - Reducao da BC ICMS
                        case "20":
                            // Code 20 keeps DestacaIcms and ReducaoIcms as loaded, so the base
                            // reduction still applies.
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.PermiteCreditoIcms = false;
                            tributacao.ReducaoST = false;
                            
                            break;
                        // 40 - ICMS - Isenta
                        // 41 - ICMS - Nao Tributada
                        case "40":
                        case "41":
                            tributacao.DestacaIcms = false;
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.ReducaoIcms = false;
                            tributacao.ReducaoST = false;
                            tributacao.PermiteCreditoIcms = false;
                            break;
                        // 60 - ICMS Cobrado Anteriormente por ST
                        case "60":
                            tributacao.DestacaIcms = false;
                            tributacao.SubstituicaoTributaria = false;
                            tributacao.ReducaoIcms = false;
                            tributacao.ReducaoST = false;
                            tributacao.PermiteCreditoIcms = false;
                            break;
                        // 90 - Outros - Sem Tributacao
                        case "90":
                            // Code 90 only removes the credit permission.
                            tributacao.PermiteCreditoIcms = false;
                            break;
                    }

                    // The ICMS base is the line's net total as the product holds it, not
                    // recomputed here; the last three MdValoresIcms arguments are passed as zero.
                    var ValorBase = produto.VlrLiquidoTotal;
                    decimal AliquotaIcms = produto.Prod.Tributacao.PercAliquotaIcms;
                    decimal PercentualReducao = produto.Prod.Tributacao.PercAliquotaRedBcIcms;
                    decimal PercentualDesoneracao = produto.Prod.Tributacao.PercAliquotaIcmsDeson;

                    var valoresIcms =
                        new MdValoresIcms(
                            origem, tributacao, cfop, ValorBase, 
                            AliquotaIcms, PercentualReducao, PercentualDesoneracao, 0, 0, 0);
                    
                    Icms =  new MdIcms(valoresIcms);
                    return true;
                }
                else
                {
                    // The header goes in at position 0, so it is the first line both in the log
                    // text and on screen.
                    msgErroIcms.Insert(0, "Erro ao preencher as informações de Icms.");

                    string msg = null;
                    // msg starts as null, which concatenation treats as empty, so the log text
                    // begins with a line break and then has one message per line.
                    msgErroIcms.ForEach(m => msg += "\n" + m);
                    
                    FNC.GravaLogInfo(msg);
                
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, msgErroIcms);
                    
                    Icms = new MdIcms();
                    return false;
                }
            }
            catch (Exception ex)
            {
                msgErroIcms.Insert(0, "Erro ao preencher as informações de Icms.");

                FNC.GravaLogInfo(msgErroIcms + " " + ex.Message);
                
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, msgErroIcms);
                
                Icms = new MdIcms();
                return false;
            }
        }

        /// <summary>
        /// Checks code, description and unit in that order and stops at the first failure. Code
        /// must have 1–60 characters, description 1–120 and unit 1–6. The message names the failing
        /// field; success returns true with an empty message.
        /// </summary>
        private bool ValidaCodDescUnidade(string cod, string desc, string un, out string mensagemErro)
        {
            var retorno = false;
            mensagemErro = "";

            if (cod.IsNullOrEmpty() || cod.Length > 60)
            {
                mensagemErro = "Código do produto inválido";
            }
            else if (desc.IsNullOrEmpty() || desc.Length > 120)
            {
                mensagemErro = "Mensagem do produto inválido";
            }
            else if (un.IsNullOrEmpty() || un.Length > 6)
            {
                mensagemErro = "Unidade do produto inválido";
            }
            else
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Checks quantity, then unit price. Only zero and values above 9999999 are rejected, so
        /// 0.5 passes while 0 and 10000000 fail.
        /// </summary>
        private bool ValidaQuantidadeValorVenda(decimal quantidade, decimal valorVenda, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (quantidade == 0 || quantidade > 9999999)
            {
                mensagemErro = "Quantidade do produto inválida";
            }
            else if (valorVenda == 0 || valorVenda > 9999999)
            {
                mensagemErro = "Valor unitário do produto inválido";
            }
            else
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Discount and surcharge must each lie between 0 and 9999999 inclusive; zero is allowed
        /// here, unlike quantity and price.
        /// </summary>
        private bool ValidaDescAcresc(decimal vlrDesc, decimal vlrAcresc, out string mensgemErro)
        {
            bool retorno = false;
            mensgemErro = "";

            if (vlrDesc < 0 || vlrDesc > 9999999)
            {
                mensgemErro = "Valor de desconto do item inválido";
            }
            else if (vlrAcresc < 0 || vlrAcresc > 9999999)
            {
                mensgemErro = "Valor de acréscimo do item inválido";
            }
            else
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Requires an 8-character NCM, a CFOP from the fixed list accepted for NFC-e, and a CEST
        /// that is either empty or exactly 7 characters. Dots are removed from the CFOP first, so
        /// "5.102" is checked as "5102". The first failure decides the message.
        /// </summary>
        private bool ValidaNcmCfopCest(string ncm, string cfop, string cest, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            cfop = cfop.Replace(".", "");

            if (ncm.IsNullOrEmpty() || ncm.Length != 8)
            {
                mensagemErro = "NCM do produto inválido " + ncm;
            }
            else if (cfop != "5101" && cfop != "5102" && cfop != "5103" && cfop != "5104" && cfop != "5115" && cfop != "5401" && cfop != "5403" && cfop != "5405" && cfop != "5653" && cfop != "5656" && cfop != "5667" && cfop != "5933")
            {
                mensagemErro = "CFOP do item inválido " + cfop + Environment.NewLine + "Aceitar unicamente os seguintes CFOP: " + Environment.NewLine +
                               "5101; 5102; 5103; 5104; 5115; 5401; 5403; 5405; 5653; 5656; 5667 e 5933 (NT 2013/005 v 1.20)";
            }
            else if (cest.IsNotNullOrEmpty() && cest.Length != 7)
            {
                mensagemErro = "CEST inválido " + cest;
            }
            else
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Applies per-code ICMS rules and fails on any code not listed. Codes 00 and 20 need a
        /// rate above 0 and at most 99.9, plus a base mode from 0 to 3. Code 20 also needs a base
        /// reduction in that range and, when an exemption rate is set, exemption reason 3, 9 or 12.
        /// Codes 40, 41 and 60 must carry no ICMS rate. Codes 90 and 900 are accepted only when the
        /// company's UF is BA; for any other UF they fall to the final error.
        /// </summary>
        private bool ValidaICMS(Produto produto, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (produto.Prod.Tributacao.CodTributacao == "00") // 00 - ICMS - Tributacao Integral Normal
            {
                if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() <= 0 || produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 99.9m)
                {
                    mensagemErro = "Valor da alíquota de icms inválida";
                }
                else if (produto.produto.Tributacao.ModalidadeBcIcms < 0 || produto.produto.Tributacao.ModalidadeBcIcms > 3)
                {
                    mensagemErro = "Modalidade da base de cálculo icms inválida. " + produto.produto.Tributacao.ModalidadeBcIcms.ToString();
                }
                else
                {
                    retorno = true;
                }
            }
            //10 Tributada e com cobrança do ICMS por ST
            else if (produto.Prod.Tributacao.CodTributacao == "10") // 10  - ICMS - Tributada e com cobrança do ICMS por ST
            {
                retorno = true;
            }
            //20 Com redução de base de cálculo
            else if (produto.Prod.Tributacao.CodTributacao == "20") // 20  - ICMS - Reducao da BC ICMS
            {
                if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() <= 0 || produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 99.9m)
                {
                    mensagemErro = "Valor da alíquota de icms inválida";
                }
                else if (produto.produto.Tributacao.ModalidadeBcIcms < 0 || produto.produto.Tributacao.ModalidadeBcIcms > 3)
                {
                    mensagemErro = "Modalidade da base de cálculo icms inválida. " + produto.produto.Tributacao.ModalidadeBcIcms.ToString();
                }
                else if (produto.produto.Tributacao.PercAliquotaRedBcIcms <= 0 || produto.produto.Tributacao.PercAliquotaRedBcIcms > 99.9m)
                {
                    mensagemErro = "Percentual da redução da BC icms inválido";
                }
                else if (produto.Prod.Tributacao.PercAliquotaIcmsDeson > 0 && produto.produto.Tributacao.MotivoDesoneracaoIcms != 3 && produto.produto.Tributacao.MotivoDesoneracaoIcms != 9 && produto.produto.Tributacao.MotivoDesoneracaoIcms != 12)
                {
                    mensagemErro = "Motivo desoneração de ICMS inválido. " + produto.produto.Tributacao.MotivoDesoneracaoIcms.ToString();
                }
                else
                {
                    retorno = true;
                }
            }
            //30 - Isenta ou não tributada e com cobrança do ICMS por ST
            else if (produto.Prod.Tributacao.CodTributacao == "30") // 30  - ICMS - Isenta ou nao tributada com cobranca do ICMS por ST 
            {
                retorno = true;
            }
            else if (produto.Prod.Tributacao.CodTributacao == "40" || produto.Prod.Tributacao.CodTributacao == "41") // 40  - ICMS - Isenta; / 41 – Não tributada
            {
                // For 40 and 41, an exemption reason is checked only when an exemption rate is
                // set, and it must then be from 1 to 11.
                if (produto.Prod.Tributacao.PercAliquotaIcmsDeson > 0 && (produto.produto.Tributacao.MotivoDesoneracaoIcms < 1 || produto.produto.Tributacao.MotivoDesoneracaoIcms > 11))
                {
                    mensagemErro = "Motivo desoneração de ICMS inválido. " + produto.produto.Tributacao.MotivoDesoneracaoIcms.ToString();
                }
                else if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 0)
                {
                    mensagemErro = "Produto com tributação " + produto.Prod.Tributacao.CodTributacao + " não deve possuir percentual de alíquota de icms";
                }
                else
                {
                    retorno = true;
                }
            }
            else if (produto.Prod.Tributacao.CodTributacao == "60") // 60  - ICMS Cobrado Anteriormente por ST
            {
                if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 0)
                {
                    mensagemErro = "Produto com tributação " + produto.Prod.Tributacao.CodTributacao + " não deve possuir percentual de alíquota de icms";
                }
                else
                {
                    retorno = true;
                }
            }
            else if (produto.Prod.Tributacao.CodTributacao == "70") // 70  - ICMS – Com redução de base de cálculo e cobrança do ICMS por ST
            {
                retorno = true;
            }
            else if (bsPdv.Empresa.UF == "BA" && produto.Prod.Tributacao.CodTributacao == "90") //90  - ICMS – Outros
            {
                // Unlike code 20, a zero rate and zero reduction pass here; only the 99.9 upper
                // limit is checked.
                if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 99.9m)
                {
                    mensagemErro = "Valor da alíquota de icms inválida";
                }
                else if (produto.produto.Tributacao.ModalidadeBcIcms < 0 || produto.produto.Tributacao.ModalidadeBcIcms > 3)
                {
                    mensagemErro = "Modalidade da base de cálculo icms inválida. " + produto.produto.Tributacao.ModalidadeBcIcms.ToString();
                }
                else if (produto.produto.Tributacao.PercAliquotaRedBcIcms > 99.9m)
                {
                    mensagemErro = "Percentual da redução da BC icms inválido";
                }
                else if (produto.Prod.Tributacao.PercAliquotaIcmsDeson > 0 && (produto.produto.Tributacao.MotivoDesoneracaoIcms != 3 && produto.produto.Tributacao.MotivoDesoneracaoIcms != 9 && produto.produto.Tributacao.MotivoDesoneracaoIcms != 12))
                {
                    mensagemErro = "Motivo desoneração de ICMS inválido. " + produto.produto.Tributacao.MotivoDesoneracaoIcms.ToString();
                }
                else
                {
                    retorno = true;
                }
            }
            else if (produto.Prod.Tributacao.CodTributacao == "102" || produto.Prod.Tributacao.CodTributacao == "103" || produto.Prod.Tributacao.CodTributacao == "300" || produto.Prod.Tributacao.CodTributacao == "400")
            {
                retorno = true;
            }
            else if (produto.Prod.Tributacao.CodTributacao == "201" || produto.Prod.Tributacao.CodTributacao == "202" || produto.Prod.Tributacao.CodTributacao == "203")
            {
                retorno = true;
            }
            else if (produto.Prod.Tributacao.CodTributacao == "500")
            {
                retorno = true;
            }
            else if (bsPdv.Empresa.UF == "BA" && produto.Prod.Tributacao.CodTributacao == "900") //900  - ICMS – Outros
            {
                if (produto.Prod.Tributacao.PercAliquotaIcms.ToDecimal() > 99.9m)
                {
                    mensagemErro = "Valor da alíquota de icms inválida";
                }
                else if (produto.produto.Tributacao.ModalidadeBcIcms < 0 || produto.produto.Tributacao.ModalidadeBcIcms > 3)
                {
                    mensagemErro = "Modalidade da base de cálculo icms inválida. " + produto.produto.Tributacao.ModalidadeBcIcms.ToString();
                }
                else if (produto.produto.Tributacao.PercAliquotaRedBcIcms > 99.9m)
                {
                    mensagemErro = "Percentual da redução da BC icms inválido";
                }
                else
                {
                    retorno = true;
                }
            }
            else
            {
                mensagemErro = "Icms do item inválido. " + produto.Prod.Tributacao.CodTributacao;
            }

            return retorno;
        }

        /// <summary>
        /// Runs the validators in a fixed order and stops at the first failure:
        /// code/description/unit, quantity/price, discount/surcharge, NCM/CFOP/CEST, then ICMS.
        /// Each validator resets mensagemErro on entry, so the returned message belongs to the
        /// check that failed, or is empty on success.
        /// </summary>
        public bool ValidaProduto(Produto produto, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (ValidaCodDescUnidade(produto.Prod.IdProduto.ToString(), produto.Prod.DescricaoPDV, produto.Prod.UndVenda, out mensagemErro))
            {
                if (ValidaQuantidadeValorVenda(produto.Prod.QtdeVenda, produto.Prod.VlrPrecoVenda, out mensagemErro))
                {
                    if (ValidaDescAcresc(produto.VlrDesconto, produto.VlrAcrescimo, out mensagemErro))
                    {
                        if (ValidaNcmCfopCest(produto.Prod.Tributacao.CodNcm, produto.Prod.Tributacao.CodCfop, produto.Prod.Tributacao.CodCest, out mensagemErro))
                        {
                            if (ValidaICMS(produto, out mensagemErro))
                            {
                                retorno = true;
                            }
                        }
                    }
                }
            }

            return retorno;
        }
        
        /// <summary>
        /// Accepts a name of 1 to 60 characters. An empty or null name returns false with an empty
        /// message; a longer name returns false with a message.
        /// </summary>
        private static bool ValidaNomeDestinatario(CadCliente cliente, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (cliente.Nome.IsNotNullOrEmpty())
            {
                if (cliente.Nome.Length > 60)
                {
                    mensagemErro = "Nome do cliente inválido";
                }
                else
                {
                    retorno = true;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Checks street (2–60 characters), number (1–60), district (2–60), a 7-character IBGE code
        /// and municipality (2–60), stopping at the first failure.
        /// </summary>
        private static bool ValidaEnderecoDestinatário(CadCliente cliente, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            if (cliente.Logradouro.IsNullOrEmpty() || cliente.Logradouro.Length < 2 || cliente.Logradouro.Length > 60)
            {
                mensagemErro = "Logradouro do cliente inválido";
            }
            else if (cliente.NumeroEndereco.IsNullOrEmpty() || cliente.NumeroEndereco.Length > 60)
            {
                mensagemErro = "Número do endereço do cliente inválido";
            }
            else if (cliente.Bairro.IsNullOrEmpty() || cliente.Bairro.Length < 2 || cliente.Bairro.Length > 60)
            {
                mensagemErro = "Bairro do cliente inválido";
            }
            else if (cliente.CodIbge.IsNullOrEmpty() || cliente.CodIbge.Length != 7)
            {
                mensagemErro = "Código do Município do cliente inválido";
            }
            else if (cliente.Municipio.IsNullOrEmpty() || cliente.Municipio.Length < 2 || cliente.Municipio.Length > 60)
            {
                mensagemErro = "Nome do município do cliente inválido";
            }           
            else
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Checks the customer's name only; result and message come straight from
        /// ValidaNomeDestinatario.
        /// </summary>
        public static bool ValidaDestinatário(CadCliente cliente, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";
            
            if (ValidaNomeDestinatario(cliente, out mensagemErro))
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Chooses the next NFC-e number for the configured series. If the row with the highest id
        /// in pdv_nfce has a different series, numbering restarts at 1. Otherwise the result is the
        /// highest number stored for the series plus one, so 57 gives 58. A series that converts to
        /// 0 returns 0, and any exception returns 1.
        /// </summary>
        public int RetornaProximoNumDocumento()
        {
            int retorno = 0;
            string serie = RetornaSerieAtual();

            try
            {
                if (serie.ToInt32() > 0)
                {
                    var selectSql = "select first 1 serie from pdv_nfce order by id_pdv_nfce desc";

                    var ds = bsPdv.dbLocal.GetDataSet(selectSql);

                    // Series of the row with the highest id, which is the last one inserted.
                    var serieUltimaNota = ds.GetCell<string>(0);

                    if (serieUltimaNota.ToInt32() != serie.ToInt32())
                    {
                        retorno = 1;
                    }
                    else
                    {
                        // Highest number under this series only; numbers of other series do not
                        // count.
                        selectSql = "select max(numero) from  pdv_nfce where serie =" + serie.ToInt32();

                        ds = bsPdv.dbLocal.GetDataSet(selectSql);
                        retorno = ds.GetCell<int>(0) + 1;
                    }
                }
            }
            catch
            {
                retorno = 1;
            }

            return retorno;
        }

        /// <summary>
        /// Reads the configured NFC-e series as text from the first cell of param_local; on an
        /// exception it logs and returns an empty string.
        /// </summary>
        public string RetornaSerieAtual()
        {
            string retorno = "";

            try
            {
                var selectSql = "select serie_nfce from param_local";

                var ds = bsPdv.dbLocal.GetDataSet(selectSql);

                retorno = ds.GetCell<string>(0);
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro no método bsNfce.RetornaSerieAtual: " + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Maps a numeric payment code to a description; codes without a case, such as 6 through 9,
        /// 14 or 99, give "Outros".
        /// </summary>
        public static string RetornaDescricaoFormaPgto(int codForma)
        {
            var descricao = "";
            
            switch (codForma)
            {
                case 1:
                    descricao = "Dinheiro";
                    break;
                case 2:
                    descricao = "Cheque";
                    break;
                case 3:
                    descricao = "Cartao de Credito";
                    break;
                case 4:
                    descricao = "Cartao de Debito";
                    break;
                case 5:
                    descricao = "Credito Loja";
                    break;
                case 10:
                    descricao = "Vale Alimentacao";
                    break;
                case 11:
                    descricao = "Vale Refeicao";
                    break;
                case 12:
                    descricao = "Vale Presente";
                    break;
                case 13:
                    descricao = "Vale Combustivel";
                    break;
                case 15:
                    descricao = "Boleto Bancário";
                    break;
                case 90:
                    descricao = "Sem pagamento";
                    break;
                default:
                    descricao = "Outros";
                    break;
            }

            return descricao;
        }
        
        /// <summary>
        /// Sends the current sale as an NFC-e, handles every outcome, and returns true when the
        /// sale can be closed. The outer loop retries the service connection; the inner loop builds
        /// and sends a package until it is authorised, cancelled or moved elsewhere. In training
        /// mode the connection check is skipped unless updateVendaTreinamento is set. An
        /// authorisation saves 'A', writes the sale file and prints. A denial saves 'D'.
        /// Connection-type errors go to Contingencia, and other rejections offer a retry.
        /// </summary>
        public bool VendaNFCe(bool updateVendaTreinamento)
        {
            bool retorno = false;
            string[] msgErro = null;
            // Shared by both loops: once it becomes false, the inner loop and then the outer loop
            // both end.
            bool repetir = true;
            // False after a send exception, so the result block below is skipped and the inner
            // loop sends again.
            bool denegar = true;
            // Set after a denial when the operator resends without customer data;
            // PreenchePacoteNFCe then leaves the recipient out.
            bool denegado = false;

            do
            {
                try
                {
                    // The non-short-circuit OR on two booleans gives the same result as ||.
                    // Outside training, or when updating a training sale, the connection is
                    // checked; otherwise it is assumed to be up.
                    if ((!Status.ModoTreinamentoAtivo) | updateVendaTreinamento) { retorno = bsPdv.ServicoNFCe.VerificaConexao(); } else { retorno = true; };
                }
                catch
                {
                    // A thrown check triggers a reconnect, but this pass still counts as failed
                    // and goes to the retry prompt in the else branch.
                    FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out Exception err);
                    retorno = false;
                }

                if (retorno)
                {
                    // Each new connection pass starts with customer data included again.
                    denegado = false;

                    do
                    {
                        // A fresh package is built on every inner pass, with a new emission time
                        // and random key code. The number changes only when a pdv_nfce row was
                        // written since the last build, as after a denial or a duplicate.
                        bsPdv.VendaPdv.pacoteEnvioNFCe = PreenchePacoteNFCe(false, denegado);
                        var retornoInformacoes = new RetornoInformacoes();

                        try
                        {
                            denegar = true;
                            retorno = bsPdv.ServicoNFCe.EnviarNFCe(bsPdv.Parametros.IdCodSegContribuinteNfce,
                                bsPdv.Parametros.CodSegContribuinteNfce, bsPdv.VendaPdv.pacoteEnvioNFCe,
                                bsPdv.Pdv.CodPdv, out msgErro, out retornoInformacoes);

                            if (retorno)
                                denegar = true;
                            else if (msgErro.Any(x => x.Contains("Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso")))
                            {
                                // A duplicate-number rejection: the number is saved locally with
                                // status 'E' so the rebuilt package takes the next one, and
                                // exactly one more send is made. If that send also fails, the
                                // normal rejection handling below uses the second response's
                                // messages.
                                FNC.GravaLogInfo(msgErro.FirstOrDefault(x => x.Contains("Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso")));
                                GravaPdvNFCe('E', bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento, bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Serie.ToInt32(), false);
                                bsPdv.VendaPdv.pacoteEnvioNFCe = PreenchePacoteNFCe(false, denegado);
                                retornoInformacoes = new RetornoInformacoes();

                                retorno = bsPdv.ServicoNFCe.EnviarNFCe(bsPdv.Parametros.IdCodSegContribuinteNfce,
                                bsPdv.Parametros.CodSegContribuinteNfce, bsPdv.VendaPdv.pacoteEnvioNFCe,
                                bsPdv.Pdv.CodPdv, out msgErro, out retornoInformacoes);

                              if (retorno)
                                denegar = true;
                            }
                        }
                        catch (Exception e)
                        {
                            // Input blocking is lifted so the operator can answer the prompts that
                            // follow.
                            FNC.BlockInput(false);
                            FNC.GravaLogInfo("Erro no método bsPdv.ServicoNFCe.EnviarNFCe" + e.Message);

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> { "Erro na conexão com o serviço SYNOZA" });

                            // Loops while reconnection fails, asking each time; declining cancels
                            // the sale and returns false at once. A successful check or reconnect
                            // sets repetir to true, which ends this loop and lets the inner loop
                            // send again.
                            do {
                                if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja tentar enviar a NFCe novamente?"))
                                {
                                    VendaSeraCancelada(ref retorno, ref repetir);
                                    return false;
                                }

                                try
                                {
                                    retorno = bsPdv.ServicoNFCe.VerificaConexao();

                                    if (retorno)
                                    {
                                        repetir = true;
                                        denegar = false;
                                    }
                                    else
                                    {
                                        repetir = false;
                                        denegar = false;
                                    }
                                }
                                catch
                                {
                                    if (FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza,
                                        out bsPdv.ServicoNFCe, out Exception err))
                                    {
                                        repetir = true;
                                        denegar = false;
                                    }
                                    else
                                    {
                                        repetir = false;
                                        denegar = false;
                                    }
                                }
                            } while (!repetir);
                        }

                        // True after any send that did not throw; false only after the
                        // exception-and-reconnect path.
                        if (denegar)
                        {
                            // The response is stored on the sale whether authorised or rejected,
                            // since GravaVdaPdvNFCe reads and updates this object.
                            bsPdv.VendaPdv.retornoInformacoesNFCe = retornoInformacoes;

                            if (retorno)
                            {
                                // The NFC-e number becomes the sale's COO.
                                bsPdv.VendaPdv.coo = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento;
                                repetir = false;

                                // Saves before the sale file and DANFE, so the package key is
                                // replaced by the returned one, when present, before they use it.
                                GravaVendaBancoPDV(retornoInformacoes, 'A');

                                // A failure to write the sale file is shown and logged, but the
                                // authorised sale still stands.
                                if (!bsPdv.VendaPdv.GravaArquivoVenda())
                                {
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao gerar arquivo de venda!" });
                                    FNC.GravaLogAviso("VENDA_NFCE não foi possivel gerar arquivo de venda");
                                }

                                // In training mode the sale row also gets its COO, terminal code
                                // and emission time through this update.
                                if (Status.ModoTreinamentoAtivo)                                    
                                    GravaChaveAcessoAssinaturaDHEmis(bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.DataHoraEmissao.ToString());

                                // The TipoNfce parameter chooses the DANFE print flags: 'R', 'C'
                                // and 'S' each pass a different combination, and any other value
                                // prints nothing here.
                                if (bsPdv.Parametros.TipoNfce == 'R')
                                    FNC.ImprimeDanfe(true, true, false);
                                else if(bsPdv.Parametros.TipoNfce == 'C')
                                    FNC.ImprimeDanfe(false, true, false);
                                else if(bsPdv.Parametros.TipoNfce == 'S')
                                    FNC.ImprimeDanfe(false, true, true);
                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.MsgVerifiqueTela();
                                }

                                FNC.BlockInput(false);
                                List<string> Messages = new List<string>();
                                // msgErro comes from the last send, and only Messages[0] is tested
                                // below.
                                Messages.AddRange(msgErro);
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, Messages);

                                // A first message containing "denegado" or "302", and not "301",
                                // is treated as a denial: the number is saved with status 'D'
                                // before the operator chooses what happens next.
                                if ((Messages[0].ToLower().Contains("denegado") || Messages[0].ToLower().Contains("302")) && !Messages[0].ToLower().Contains("301"))
                                {
                                    GravaVendaBancoPDV(retornoInformacoes, 'D');

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }

                                    // Identifying a new consumer leaves repetir true and denegado
                                    // unchanged, so the inner loop sends again with the new
                                    // customer.
                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja enviar nova NFCe com outro cliente?"))
                                    {
                                        bsPdv.IdentificaConsumidor(false, false);
                                    }
                                    else
                                    {
                                        // The resend without customer is offered only below a
                                        // subtotal of 10000; for example, 9500.00 asks the
                                        // operator, while 12000.00 ends the loop returning true.
                                        if (bsPdv.VendaPdv.vlr_subtotal < 10000)
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.MsgConfirmacao();
                                            }

                                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja enviar nova NFCe sem os dados do cliente?"))
                                            {
                                                denegado = true;
                                                repetir = true;
                                            }
                                            else
                                            {
                                                // Declining both a new customer and the resend
                                                // without customer cancels the sale.
                                                VendaSeraCancelada(ref retorno, ref repetir);
                                            }
                                        }
                                        else
                                        {
                                            retorno = true; //EFETIVAR COMO NAO FISCAL
                                            repetir = false;
                                        }
                                    }
                                }
                                else if (Messages[0].ToLower().Contains("internet") || Messages[0].Contains("503") || Messages[0].ToLower().Contains("service unav") || Messages[0].ToLower().NormalizeAccentedCharacters().Contains("o nome remoto nao pode ser resolvido") || Messages[0].ToLower().Contains("serviço paralisado"))
                                {
                                    // Connectivity-like errors are recognised from the first
                                    // message only: internet, 503, service unavailable, name
                                    // resolution, or a halted service.
                                    Contingencia(ref retorno, ref repetir);
                                    //Venda em contingência
                                }
                                else
                                {
                                    // Any other rejection closes the process screen and offers a
                                    // retry; answering yes leaves repetir true, so the package is
                                    // rebuilt and sent again.
                                    bsPdv.FechaTelaProcesso();
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }

                                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja tentar enviar a NFCe novamente?"))
                                    {
                                        VendaSeraCancelada(ref retorno, ref repetir);
                                    }
                                }
                            }
                        }
                    } while (repetir);
                }
                else
                {
                    // The connection failed on this outer pass; declining the retry ends the
                    // method with the false result.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }

                    FNC.BlockInput(false);
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro de conexão com o serviço de NFCe" });

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Tentar novamente?"))
                        repetir = false;
                }
            } while (repetir);

            return retorno;
        }

        /// <summary>
        /// Writes the given emission time to the current sale's PDV_VENDA_CF row, found by
        /// bsPdv.VendaPdv.IdPdvVendaCf. Nothing happens without a local database. Errors are
        /// handled and logged rather than thrown, so building the package continues even if the
        /// update fails.
        /// </summary>
        public void AlteraDataEmissaoCupomBancoPDV(DateTime dataEmissao)
        {
            try
            {
                if (bsPdv.dbLocal != null)
                {
                    var sql = "UPDATE PDV_VENDA_CF SET " +
                              " DATAHORA_EMISSAO = @DATAHORA_EMISSAO " +
                              " WHERE ID_PDV_VENDA_CF = " + bsPdv.VendaPdv.IdPdvVendaCf;

                    var cmd = new DatabaseCommand(bsPdv.dbLocal) {CommandText = sql};
                    cmd.Parameters["@DATAHORA_EMISSAO"] = dataEmissao;

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                FNC.TratarErro(e);
                FNC.GravaLogInfo("Falha ao executar o método AlteraDataEmissaoCupomBancoPDV.");
            }
        }

        /// <summary>
        /// Records a send result: first the sale's NFC-e detail rows, then the pdv_nfce row for the
        /// package's number and series with the given status letter ('A', 'D' or 'O' in this
        /// class).
        /// </summary>
        public void GravaVendaBancoPDV(RetornoInformacoes retornoInformacoes, char status)
        {
            GravaVdaPdvNFCe(retornoInformacoes);
            GravaPdvNFCe(status, bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento, bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Serie.ToInt32(), false);
        }

        /// <summary>
        /// Copies the authority's data into the sale's stored return information and then inserts
        /// the NFC-e detail row. The returned access key replaces the package key only when it is
        /// non-empty. bsPdv.VendaPdv.retornoInformacoesNFCe must already be set, as VendaNFCe and
        /// Contingencia do before calling.
        /// </summary>
        public void GravaVdaPdvNFCe(RetornoInformacoes retornoInformacoes)
        {
            if(retornoInformacoes.ChaveAcesso.IsNotNullOrEmpty()) {
                    bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso = retornoInformacoes.ChaveAcesso;
            }
            
            bsPdv.VendaPdv.retornoInformacoesNFCe.DataHoraAut = retornoInformacoes.DataHoraAut;
            bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut = retornoInformacoes.ProtocoloAut;
            bsPdv.VendaPdv.retornoInformacoesNFCe.VerAplicacaoSefaz = retornoInformacoes.VerAplicacaoSefaz;
            bsPdv.VendaPdv.retornoInformacoesNFCe.DigestValue = retornoInformacoes.DigestValue;

            GravaVendaCfNFCe(bsPdv.VendaPdv.IdPdvVendaCf, false);
        }

        /// <summary>
        /// Builds a pdv_venda_cf_nfce row from the current package and the stored return
        /// information. It inserts the row, or updates it when atualiza is true. A failed write
        /// shows a coded error screen. A successful insert also writes the issuer row; an update
        /// does not.
        /// </summary>
        public void GravaVendaCfNFCe(int idPdvVendaCf, bool atualiza)
        {
            var retorno = false;

            var pdvVendaCfNfce = new pdv_venda_cf_nfce();

            pdvVendaCfNfce.ambiente = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Ambiente;
            pdvVendaCfNfce.chave_acesso = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.ChaveAcesso;
            pdvVendaCfNfce.datahora_autorizacao = bsPdv.VendaPdv.retornoInformacoesNFCe.DataHoraAut.ToDateTime();
            pdvVendaCfNfce.id_pdv_venda_cf = idPdvVendaCf;
            pdvVendaCfNfce.numero = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento;
            pdvVendaCfNfce.protocolo_autorizacao = bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut;
            // Counts every line of the sale list, including the inactive and zero-fee lines that
            // PreencheProdutos leaves out.
            pdvVendaCfNfce.qtde_itens = bsPdv.VendaPdv.listaProd.Count;
            pdvVendaCfNfce.serie = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.Serie.ToInt32();
            pdvVendaCfNfce.versao_aplic_sefaz = bsPdv.VendaPdv.retornoInformacoesNFCe.VerAplicacaoSefaz;

            if (atualiza)
            {
                retorno = bsPdv.PDVDAO.AtualizaVendaCfNFCe(pdvVendaCfNfce);
            }
            else
            {
                retorno = bsPdv.PDVDAO.InsereVendaCfNFCe(pdvVendaCfNfce);
            }

            if (!retorno)
            {
                bsPdv.ExibirTelaMsg(87, -1);
            }
            else if (retorno && !atualiza)
            {
                GravaEmitenteNFCe(idPdvVendaCf);
            }


        }

        /// <summary>
        /// Inserts or updates the pdv_nfce row that holds a number's status letter. In update mode
        /// it first updates the NFC-e detail with the key, protocol and application version from
        /// bsPdv.VendaPdv.retornoInformacoesNFCe, so that object must be filled beforehand. Only
        /// the result of the pdv_nfce write is returned.
        /// </summary>
        public bool GravaPdvNFCe(char status, int numNFCe, int serie, bool atualiza)
        {
            pdv_nfce pdvNfce = new pdv_nfce();
            pdvNfce.numero = numNFCe;
            pdvNfce.serie = serie;
            pdvNfce.status = status;

            if (atualiza)
            {
                bsPdv.PDVDAO.AtualizaVendaCfNFCeContingencia(bsPdv.VendaPdv.retornoInformacoesNFCe.ChaveAcesso, bsPdv.VendaPdv.retornoInformacoesNFCe.ProtocoloAut, bsPdv.VendaPdv.retornoInformacoesNFCe.VerAplicacaoSefaz);
                return bsPdv.PDVDAO.AtualizaPdvNfce(pdvNfce);
            }
            else
            {
                return bsPdv.PDVDAO.InserePdvNfce(pdvNfce);
            }
        }

        /// <summary>
        /// Stores the issuer details for a sale, with the address joined as "street, number
        /// district - city/UF", for example "Rua A, 10 Centro - Cidade/SP"; a failed insert shows a
        /// coded error screen.
        /// </summary>
        public void GravaEmitenteNFCe(int idPdvVendaCf)
        {
            var retorno = false;
            var vda = new pdv_venda_cf_nfce_emitente();

            vda.cnpj = bsPdv.Empresa.Cnpj;
            vda.endereco_completo = bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " " +
                                    bsPdv.Empresa.Bairro + " - " + bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF;
            vda.id_pdv_venda_cf = idPdvVendaCf;
            vda.ie = bsPdv.Empresa.IE;
            vda.razao_social = bsPdv.Empresa.RazaoSocial;

            retorno = bsPdv.PDVDAO.InsereVendaCfNFCeEmitente(vda);

            if (!retorno)
            {
                bsPdv.ExibirTelaMsg(87, -1);
            }
        }

        /// <summary>
        /// Called in training mode after a successful send. Updates the sale row with the emission
        /// time text, the COO, the terminal code and TREINAMENTO set to false, and sets the
        /// in-memory emission time from the same text.
        /// </summary>
        void GravaChaveAcessoAssinaturaDHEmis(string dhEmis)
        {
            try
            {
                if (bsPdv.dbLocal != null)
                {
                    var id_pdv_venda_cf = bsPdv.VendaPdv.IdPdvVendaCf;

                    var sql = "UPDATE PDV_VENDA_CF SET " +
                              " DATAHORA_EMISSAO = @DATAHORA_EMISSAO, COO = @COO, TREINAMENTO = @TREINAMENTO, COD_PDV = @COD_PDV " +
                              " WHERE ID_PDV_VENDA_CF = " + id_pdv_venda_cf;

                    var cmd = new DatabaseCommand(bsPdv.dbLocal) {CommandText = sql};
                    cmd.Parameters["@DATAHORA_EMISSAO"] = dhEmis;
                    cmd.Parameters["@COO"] = bsPdv.VendaPdv.coo;
                    cmd.Parameters["@TREINAMENTO"] = false;
                    cmd.Parameters["@COD_PDV"] = bsPdv.Pdv.CodPdv;

                    // The in-memory time is set before the command runs, so it changes even if the
                    // update then fails.
                    bsPdv.VendaPdv.datahora_emissao_cupom = dhEmis.ToDateTime();

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                FNC.TratarErro(e);
                FNC.GravaLogInfo("Falha ao executar o método GravaChaveAcessoAssinaturaDHEmis.");
            }
        }

        /// <summary>
        /// Tells the operator the sale will be cancelled, also on the reduced-keyboard display when
        /// it is in use. It then sets both flags to false, so the caller's loops end and the sale
        /// reports failure.
        /// </summary>
        public void VendaSeraCancelada(ref bool retorno, ref bool repetir)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto("A venda sera cancelada",
                    "PRESSIONE <ESC> PARA CONTINUAR");
            }
            
            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"A venda será cancelada"});
            retorno = false;
            repetir = false;
        }

        /// <summary>
        /// Offers contingency after a connectivity error. With type SAT, the sale goes to the SAT
        /// device as model 59. With type OFF, a new contingency package is sent and saved with
        /// status 'O' for later resending. Declining offers a plain retry or cancels the sale. Any
        /// other type, or a SAT check returning 0, leaves both flags unchanged; a failed OFF send
        /// sets retorno false but leaves repetir unchanged.
        /// </summary>
        public void Contingencia(ref bool retorno, ref bool repetir)
        {
            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja emitir em contingência?"))
            {
                if (bsPdv.Parametros.TipoContingenciaNfce.ToUpper() == "SAT")
                {
                    RetornoSAT retSat = FNC.ComunicaSat();

                    // Code 0 from the SAT check is handled as an error: its messages are shown and
                    // logged, and neither flag changes.
                    if (retSat.Retorno.Codigo == 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }
                        
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, retSat.Erros);
                        FNC.GravaLogInfo("Erro na função FNC.ComunicaSat() ", retSat.Erros);
                    }
                    else
                    {
                        // The sale's document model becomes 59 before the SAT sale, so the stored
                        // record matches the device used.
                        bsPdv.VendaPdv.vendaCf.modelo_doc = "59";

                        var satRetorno = bsPdv.SATBLO.VendaSat(bsPdv.VendaPdv, bsPdv.Empresa, null, true);

                        if (satRetorno.Retorno.Codigo != 1)
                        {
                            // Any SAT result other than 1 runs the special closing with false and
                            // reports failure; either way, repetir becomes false below.
                            BsVenda.FechamentoEspecial(false);
                            retorno = false;
                        }
                        else
                        {
                            retorno = true;
                        }

                        repetir = false;
                    }
                }
                else if (bsPdv.Parametros.TipoContingenciaNfce.ToUpper() == "OFF")
                {
                    string[] msgErro = null;
                    // Built with contingency on, so emission type is 9 and the contingency
                    // justification is filled; the number changes only if a pdv_nfce row was
                    // written since the last build.
                    bsPdv.VendaPdv.pacoteEnvioNFCe = PreenchePacoteNFCe(true, false);
                    bsPdv.VendaPdv.coo = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento;
                    retorno = bsPdv.ServicoNFCe.EnviarNFCe(bsPdv.Parametros.IdCodSegContribuinteNfce,
                        bsPdv.Parametros.CodSegContribuinteNfce, bsPdv.VendaPdv.pacoteEnvioNFCe,
                        bsPdv.Pdv.CodPdv, out msgErro, out bsPdv.VendaPdv.retornoInformacoesNFCe);

                    if (retorno)
                    {
                        bsPdv.VendaPdv.coo = bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.NumDocumento;

                        repetir = false;
                        if (Status.ModoTreinamentoAtivo) {
                            GravaChaveAcessoAssinaturaDHEmis(bsPdv.VendaPdv.pacoteEnvioNFCe.Nota.DataHoraEmissao.ToString());
                        }
                        // Status 'O' puts the number on the list that VerificaEnviaNFCesPendentes
                        // resends.
                        GravaVendaBancoPDV(bsPdv.VendaPdv.retornoInformacoesNFCe, 'O');
                        FNC.ImprimeDanfe(false, true, false); //1° A4 / 2° NFCe
                        FNC.ImprimeDanfe(false, false, false); //1° A4 / 2° NFCe
                    }
                }
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgConfirmacao();
                }

                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja tentar enviar a venda novamente?"))
                {
                    repetir = true;
                }
                else
                {
                    VendaSeraCancelada(ref retorno, ref repetir);
                }
            }
        }

        /// <summary>
        /// Cancels a stored NFC-e according to its status letter. Status 'A' sends a cancellation
        /// event and, when it is accepted, sets the local status to 'C' and prints the cancellation
        /// DANFE. Statuses 'C' and 'I' are refused as already cancelled or voided. Status 'O' is
        /// voided at the authority through InutilizaNFCe, and any other status is refused.
        /// idPdvVendaCF returns the sale id found, or 0.
        /// </summary>
        public bool CancelamentoNFCe(int idVenda, bool numero, out int idPdvVendaCF)
        {
            bool retorno = true;
            string Msg = "";
            int id_pdv_venda_cf = 0;
            var pacote = PreenchePacoteCancelamento(idVenda, numero, out id_pdv_venda_cf);
            idPdvVendaCF = id_pdv_venda_cf;
            // A null event means the lookup threw, and its message has already been shown.
            if (pacote.IsNull()) retorno = false;

            if (!pacote.IsNull())
            {
                if (pacote.Status == "A")
                {
                    try
                    {
                        retorno = bsPdv.ServicoNFCe.VerificaConexao();
                    }
                    catch
                    {
                        FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out Exception err);
                        retorno = false;
                    }

                    if (retorno)
                    {
                         // The event is passed by ref to the service; its dhEvento is later
                         // printed on the cancellation DANFE.
                         retorno = bsPdv.ServicoNFCe.enviarEventoCancelamentoNFCe(
                            bsPdv.Pdv.AmbienteNFCe.ToString(), ref pacote, bsPdv.Pdv.CodPdv, out Msg);

                        if (retorno)
                        {
                            try
                            {
                                // Only pdv_nfce is updated locally; a failure here is shown and
                                // logged, but retorno stays true.
                                var updateSql = "update pdv_nfce set status = 'C' where numero = " + pacote.NrNota + " and serie = " + pacote.Serie;
                                bsPdv.dbLocal.ExecuteNonQuery(updateSql);
                                FNC.ImprimeDanfeCancelamento(pacote.NrNota.ToString(), pacote.Serie.ToString(), pacote.ChaveAcesso, pacote.dhEvento);
                            }
                            catch (Exception e)
                            {
                                FNC.GravaLogInfo("Erro ao atualizar status da NFCe: " + e.Message);
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE,
                                    new List<string> {"Erro ao atualizar status da NFCe"});
                            }
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgVerifiqueTela();
                            }

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {Msg});
                            retorno = false;
                        }
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                            new List<string> {"Erro de conexão com o serviço de NFCe"});
                        retorno = false;
                    }
                }
                else if (pacote.Status == "C")
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("NFCe já cancelada", "Pressione <esc> para continuar");
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {"NFCe já cancelada"});
                    retorno = false;
                }
                else if (pacote.Status == "I")
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Numeração de NFCe inutilizada", "Pressione <esc> para continuar");
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {"Numeração de NFCe inutilizada"});
                    retorno = false;
                }
                else if (pacote.Status == "O")
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("NFCe Offline sera inutilizada", "Pressione <esc> para continuar");
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE,
                        new List<string>
                            {"NFCe Offline sera cancelada no sistema e inutilizada na Sefaz"});

                    // Voids through the shared bsPdv.NFCEBLO instance rather than this object.
                    if (!bsPdv.NFCEBLO.InutilizaNFCe(pacote.NrNota, pacote.Serie)) retorno = false;
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto("NFCe inutilizada com sucesso", "");
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"NFCe(s) inutilizadas com sucesso."});
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("NFCe não pode ser cancelada", "Pressione <esc> para continuar");
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {"NFCe não pode ser cancelada"});
                    retorno = false;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Voids one model 65 number at the authority and records it locally. If pdv_nfce already
        /// has the number, its row is updated to 'I'. Otherwise a cancelled sale record and its
        /// NFC-e detail are inserted first, then an 'I' row. Returns false when the authority
        /// refuses, with its message shown, or when the sale records cannot be inserted.
        /// </summary>
        public bool InutilizaNFCe(int numNFCe, int serie)
        {
            bool retorno = false;
            string msg = "";
            string msgErro = "";
            DadosInutilizacao pacote = new DadosInutilizacao();

            pacote.modelo = "65";
            pacote.justificativa = "Inutilizacao de numeracao nao utilizada";
            pacote.numero = numNFCe;
            pacote.serie = serie.ToString();
            pacote.ambiente = bsPdv.Pdv.AmbienteNFCe.ToString();

            var ri = new RetornoInformacoes();

            if (bsPdv.ServicoNFCe.inutilizarNumeracaoNFCe(ref pacote, bsPdv.Empresa.UF, bsPdv.Empresa.Cnpj, bsPdv.Empresa.CodIbge.Substring(0, 2), out msgErro, out msg, out ri))
            {
                // Whether the number is already tracked locally decides between updating and
                // inserting.
                var selectSql = "select * from pdv_nfce where numero = " + numNFCe + " and serie = " + serie;

                DataSet dsVerificaGravada = bsPdv.dbLocal.GetDataSet(selectSql);


                if (dsVerificaGravada.Tables[0].Rows.Count > 0)
                {
                    // Update mode also rewrites the NFC-e detail from the current sale's stored
                    // return information, as GravaPdvNFCe does whenever it updates.
                    GravaPdvNFCe('I', numNFCe, serie, true);
                    retorno = true;
                }
                else
                {
                    if (GravaVendaInutilizacao(numNFCe, serie, ri))
                    {
                        GravaPdvNFCe('I', numNFCe, serie, false);
                        retorno = true;
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"Erro ao gravar no banco de dados"});
                        FNC.GravaLogInfo("Erro ao gravar no banco de dados: GravaVendaInutilizacao()");
                    }
                }
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {msgErro});
                retorno = false;
            }

            return retorno;
        }

        /// <summary>
        /// Creates the placeholder sale for a voided number. It first inserts a model 65
        /// PDV_VENDA_CF row marked closed and cancelled, with all three timestamps taken from the
        /// authority's response time. It then inserts the NFC-e detail row with number, series and
        /// protocol. Returns true only when both inserts succeed; the first failure shows a message
        /// and stops.
        /// </summary>
        public bool GravaVendaInutilizacao(int numero, int serie, RetornoInformacoes retornoInformacoesNFCe)
        {
            bool retorno = false;
            int id_pdv_venda_cf = 0;

            var vdaCF = new pdv_venda_cf();

            vdaCF.modelo_doc = "65";
            vdaCF.cod_pdv = bsPdv.Pdv.CodPdv;
            vdaCF.data_movto = bsPdv.AberturaCx.DataMovto;
            vdaCF.datahora_alteracao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
            vdaCF.datahora_emissao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
            vdaCF.datahora_insercao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
            vdaCF.encerrado = 1;
            vdaCF.cancelado = 1;
            vdaCF.id_empresa = bsPdv.Empresa.IdEmpresa;
            vdaCF.id_operador_caixa = bsPdv.AberturaCx.IdOperadorCaixa;

            retorno = bsPdv.PDVDAO.InsereVendaCf(vdaCF, out id_pdv_venda_cf);

            if (!retorno)
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"Erro ao gravar no banco de dados"});
            else
            {
                // Reset so the result reflects only the second insert from here on.
                retorno = false;
                var vdaNFCe = new pdv_venda_cf_nfce();

                vdaNFCe.ambiente = bsPdv.Pdv.AmbienteNFCe;
                vdaNFCe.datahora_autorizacao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
                vdaNFCe.id_pdv_venda_cf = id_pdv_venda_cf;
                vdaNFCe.numero = numero;
                vdaNFCe.protocolo_autorizacao = retornoInformacoesNFCe.ProtocoloAut;
                vdaNFCe.serie = serie;
                vdaNFCe.versao_aplic_sefaz = retornoInformacoesNFCe.VerAplicacaoSefaz;

                retorno = bsPdv.PDVDAO.InsereVendaCfNFCe(vdaNFCe);

                if (!retorno)
                {
                    bsPdv.ExibirTelaMsg(87, -1);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Builds the sale-file record for a voided number: the CF header, the NFC-e data with
        /// status 'I', and the issuer details nested inside. It writes the record with
        /// FNC.GravarArquivoSqlLite, and a failed write shows a coded error screen. The same id
        /// fills both IdPDVVendaCF and IdDbpdv, and the number is also used as the COO.
        /// </summary>
        public bool GravaArquivoVendaInutilizacao(int numero, int serie, RetornoInformacoes retornoInformacoesNFCe,
            int idPdvVendaCf)
        {
            var retorno = false;

            var arquivo = new Arquivo100();
            var arqCf = new ArqPdvCf();
            arqCf.ModeloDoc = "65";
            arqCf.CodPDV = bsPdv.Pdv.CodPdv;
            arqCf.DataMovto = bsPdv.AberturaCx.DataMovto.ToShortDateString();
            arqCf.DatahoraAlteracao = retornoInformacoesNFCe.DataHoraAut;
            arqCf.DatahoraEmissao = retornoInformacoesNFCe.DataHoraAut;
            arqCf.DatahoraInsercao = retornoInformacoesNFCe.DataHoraAut;
            arqCf.IdEmpresa = bsPdv.Empresa.IdEmpresa;
            arqCf.IdOperadorCaixa = bsPdv.AberturaCx.IdOperadorCaixa;
            arqCf.IdPDVVendaCF = idPdvVendaCf;
            arqCf.IdDbpdv = idPdvVendaCf;
            arqCf.Coo = numero;

            var arqNfce = new ArqPdvCfNFCe();
            arqNfce.Ambiente = bsPdv.Pdv.AmbienteNFCe;
            arqNfce.DataHoraAutorizacao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
            arqNfce.Numero = numero;
            arqNfce.ProtocoloAutorizacao = retornoInformacoesNFCe.ProtocoloAut;
            arqNfce.Serie = serie;
            arqNfce.VersaoAplicSefaz = retornoInformacoesNFCe.VerAplicacaoSefaz;
            arqNfce.Status = 'I';

            var arqEmitenteNfce = new ArqPdvCfNFCeEmitente();
            arqEmitenteNfce.Cnpj = bsPdv.Empresa.Cnpj;
            // Address parts are joined with spaces only here, giving for example "Rua A 10 Centro
            // Cidade/SP", unlike the comma and dash format of GravaEmitenteNFCe.
            arqEmitenteNfce.EnderecoCompleto = bsPdv.Empresa.Logradouro + " " + bsPdv.Empresa.NumeroEndereco + " " +
                                               bsPdv.Empresa.Bairro + " " + bsPdv.Empresa.Municipio + "/" +
                                               bsPdv.Empresa.UF;
            arqEmitenteNfce.Ie = bsPdv.Empresa.IE;
            arqEmitenteNfce.RazaoSocial = bsPdv.Empresa.RazaoSocial;

            arqNfce.Emitente = arqEmitenteNfce;

            arqCf.NFCe = arqNfce;

            arquivo.Cf = arqCf;

            retorno = FNC.GravarArquivoSqlLite(arquivo);

            if (!retorno)
                bsPdv.ExibirTelaMsg(80, -1);

            return retorno;
        }

        /// <summary>
        /// Resends invoices with status 'O' or 'P' that also have a sale NFC-e row. Returns true when none
        /// are pending or the operator declines; otherwise it returns the result of the last
        /// attempt. A failure caused by lost connection stops the loop, while other failures move
        /// on to the next invoice. An exception returns false.
        /// </summary>
        public bool VerificaEnviaNFCesPendentes(bool fechamentoCaixa = false)
        {
            var retorno = false;

            try
            {
                // The inner join keeps only numbers that have a detail row, since ReenviarNFCe
                // reads the access key from pdv_venda_cf_nfce.
                var selectSql = "select nfce.* from pdv_nfce nfce " +
                                "inner join pdv_venda_cf_nfce cfnfce on nfce.numero = cfnfce.numero and nfce.serie = cfnfce.serie " +
                                " where status in ('O', 'P')";

                DataSet ds = bsPdv.dbLocal.GetDataSet(selectSql);

                if (ds.IsNotNull() && ds.Tables.IsNotNull() && ds.Tables[0].Rows.IsNotNull() &&
                    ds.Tables[0].Rows.Count > 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    string msgFechamento = "";

                    // At cash closing the question mentions the 24-hour sending limit; at other
                    // times a shorter question is used.
                    if (fechamentoCaixa)
                    {
                        msgFechamento =
                            "Existem NFCes offline não enviadas a SEFAZ, só poderam ser enviadas à Sefaz até 24 horas após a emissão, deseja enviá-las agora?";
                    }
                    else
                    {
                        msgFechamento = "Existem NFCes offline não enviadas a SEFAZ deseja enviá-las agora?";
                    }

                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_NFCE, msgFechamento))
                    {
                        bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> {"Enviando NFCes"});

                        bool semConexao = false;

                        // The process screen stays open for the whole batch and is closed after
                        // the loop, even when it stops early.
                        for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            retorno = bsPdv.NFCEBLO.ReenviarNFCe(ds.GetRowCell<int>(i, "numero"),
                                ds.GetRowCell<int>(i, "serie"), out semConexao);

                            if (retorno)
                            {
                                retorno = true;
                            }
                            else
                            {
                                if (semConexao)
                                {
                                    retorno = false;
                                    break;
                                }
                            }
                        }

                        bsPdv.FechaTelaProcesso();
                    }
                    else
                    {
                        retorno = true;
                        // Declining at cash closing is logged with the operator's id and name;
                        // declining at other times is not logged.
                        if (fechamentoCaixa)
                        {
                            FNC.GravaLogInfo("Caixa fechado sem enviar NFCes pendentes. Operador: " +
                                             bsPdv.OperadorCaixa.IdOperador + " " + bsPdv.OperadorCaixa.Nome);
                        }
                    }
                }
                else
                {
                    retorno = true;
                }
            }
            catch (Exception e)
            {
                // retorno keeps its initial false when the query or the resend loop throws.
                FNC.GravaLogInfo("VerificaSairPDV: Erro ao consultar NFCes offline: " + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Resends a contingency NFC-e, identified by number and series, using the access key
        /// stored for it. The response is written into the sale's shared return-information object.
        /// On success the key is copied into that object before GravaPdvNFCe updates pdv_nfce to
        /// 'A' and the detail row gets the new protocol. On failure the message is logged and
        /// shown, and semConexao is set only for a name-resolution error. Exceptions are shown and
        /// give false.
        /// </summary>
        public bool ReenviarNFCe(int numero, int serie, out bool semConexao)
        {
            string msgErro = "";
            bool retorno = false;
            semConexao = false;

            try
            {
                var selectSql = "select chave_acesso from pdv_venda_cf_nfce where numero = " + numero + " and serie = " + serie;

                DataSet ds = bsPdv.dbLocal.GetDataSet(selectSql);

                // The output goes straight into the sale's shared return-information object and
                // replaces whatever the current sale held there.
                retorno =  bsPdv.ServicoNFCe.EnviarNFCeContingencia(bsPdv.Pdv.AmbienteNFCe, bsPdv.Empresa.UF, 
                bsPdv.Pdv.CodPdv.Trim(), ds.GetCell<string>("chave_acesso"), out msgErro, out bsPdv.VendaPdv.retornoInformacoesNFCe);

                if (retorno)
                {
                    // Must come before the update, because GravaPdvNFCe in update mode writes the
                    // key, protocol and version from this object.
                    bsPdv.VendaPdv.retornoInformacoesNFCe.ChaveAcesso = ds.GetCell<string>("chave_acesso");
                    bsPdv.NFCEBLO.GravaPdvNFCe('A', numero, serie, true);
                }
                else
                {
                    FNC.GravaLogInfo(msgErro);

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {msgErro});

                    // Only this exact accented text counts as a lost connection; other network
                    // errors let the batch continue with the next number.
                    if (msgErro.Contains("O nome remoto não pôde ser resolvido")) semConexao = true;
                }
            }
            catch (Exception er)
            {
                FNC.GravaLogInfo("Erro ao enviar NFCe contingência: " + er.Message);

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string> {"Erro ao enviar NFCe contingência."});
            }

            return retorno;
        }
    }
}
