using System;
using Draberix.Models;
using System.Collections.Generic;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>
    /// Bloco M. Nesse bloco se encontra todas as informações de crédito apurado no período pela emrpesa para abatimento do PIS COFINS contribuição no período fiscal
    /// </summary>
    sealed class BLOCO_M
    {
        #region DESCRITORES
        /// <summary>
        /// Each list holds every record of one type for the period being built. The lists are
        /// static, so all DAO classes and callers share them, and whatever they hold stays there
        /// until it is cleared.
        /// </summary>
        public static List<RM001> _RM001 = new List<RM001>(); //Abertura do Bloco M
        public static List<RM100> _RM100 = new List<RM100>(); //Crédito de PIS/Cofins Relativo ao Período
        public static List<RM105> _RM105 = new List<RM105>(); //Detalhamento da Base de Cálculo do Crédito de PIS/Cofins do Período por tipo de crédito
        public static List<RM110> _RM110 = new List<RM110>(); //Detalhamento dos ajustes para o agregado tipo de crédito de PIS/Cofins do Período
        public static List<RM200> _RM200 = new List<RM200>(); //Consolidação da Contribuição para o  PIS/Pasep do Período
        public static List<RM210> _RM210 = new List<RM210>(); //Detalhamento da Contribuição para o PIS/Pasep do Período 
        public static List<RM211> _RM211 = new List<RM211>(); //Detalhamento da Contribuição para o PIS/Pasep das Sociedades Cooperativas
        public static List<RM220> _RM220 = new List<RM220>(); //Detalhamento dos ajustes para o agregado tipo de contribuição para PIS/Pasep
        public static List<RM230> _RM230 = new List<RM230>(); //Informações Complementares sobre as Operações de Venda, com Geração de Crédito da empresa Vendedora
        public static List<RM300> _RM300 = new List<RM300>(); //Contribuição para o PIS/Pasep Contribuindo do Período
        public static List<RM350> _RM350 = new List<RM350>(); //Contribuição para o PIS/Pasep – Folha de Salários
        public static List<RM400> _RM400 = new List<RM400>(); //Receitas Não Alcançadas pela Contribuição – Por Código de Situação Tributária – CST 
        public static List<RM410> _RM410 = new List<RM410>(); //Detalhamento das Receitas Não Alcançadas pela Contribuição
        public static List<RM500> _RM500 = new List<RM500>(); //Crédito de Cofins Relativo ao Período
        public static List<RM505> _RM505 = new List<RM505>(); //Detalhamento da Base de Cálculo do Crédito de Cofins do Período por Tipo de Crédito
        public static List<RM510> _RM510 = new List<RM510>(); //Detalhamento dos ajustes para o agregado tipo de Crédito de Cofins do Período
        public static List<RM600> _RM600 = new List<RM600>(); //Consolidação da Contribuição para a Seguridade Social – Cofins do Período
        public static List<RM610> _RM610 = new List<RM610>(); //Detalhamento da Contribuição para a Seguridade Social – Cofins do Período
        public static List<RM611> _RM611 = new List<RM611>(); //Detalhamento da Contribuição para a Seguridade Social – Cofins do Período das Sociedades Cooperativas
        public static List<RM620> _RM620 = new List<RM620>(); //Detalhamento dos Ajustes para o Agregado – Tipo da Contribuição para a Seguridade Social – Cofins
        public static List<RM630> _RM630 = new List<RM630>(); //Informações Complementares Sobre as Operações de Venda, com Geração de Crédito da empresa Vendedora
        public static List<RM700> _RM700 = new List<RM700>(); //Contribuição para a Seguridade Social – Cofins a Recolher
        public static List<RM800> _RM800 = new List<RM800>(); //Receita Total Auferida no Mês de Apuração
        public static List<RM810> _RM810 = new List<RM810>(); //Detalhamento da Receita Total Auferida no Mês Agrupada por CST
        /// <summary>
        /// RM990DAO fills this from the size of _RM001, so it has to be refreshed after _RM001
        /// changes.
        /// </summary>
        public static List<RM990> _RM990 = new List<RM990>(); //Encerramento do Bloco M

        #endregion


        #region DAO
        #region RM001DAO
        /// <summary>
        /// Builds the opening M001 record for the block. It replaces any earlier content of _RM001
        /// with a single record.
        /// </summary>
        public class RM001DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing first means repeated calls leave exactly one opening record, which
                    // RM990DAO then counts.
                    _RM001.Clear();

                    RM001 _RegistroAux = new RM001();
                    // PK 1 is the key this opening record carries; RM990DAO sets FK 1 on the
                    // closing record to the same value.
                    _RegistroAux.PK = 1;
                    // Per the IND_MOV description, 1 marks the block as having no data informed,
                    // which matches the detail lists being left unfilled.
                    _RegistroAux.IND_MOV = 1;
                    _RM001.Add(_RegistroAux);
                }
                catch (Exception ex)
                {
                    // The error is logged before it is raised again, so the caller still sees the
                    // failure.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
        #endregion
        #region RM100DAO
        /// <summary>
        /// Retrieve adds nothing here, so _RM100 keeps whatever it held before the call.
        /// </summary>
        public class RM100DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM105DAO
        public class RM105DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM110DAO
        public class RM110DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM200DAO
        public class RM200DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM210DAO
        public class RM210DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM211DAO
        public class RM211DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM220DAO
        public class RM220DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM230DAO
        public class RM230DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM300DAO
        public class RM300DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM350DAO
        public class RM350DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM400DAO
        public class RM400DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM410DAO
        public class RM410DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM500DAO
        public class RM500DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM505DAO
        public class RM505DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM510DAO
        public class RM510DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM600DAO
        public class RM600DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM610DAO
        public class RM610DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM611DAO
        public class RM611DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM620DAO
        public class RM620DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM630DAO
        public class RM630DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM700DAO
        public class RM700DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM800DAO
        public class RM800DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM810DAO
        public class RM810DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
        #region RM990DAO
        /// <summary>
        /// Builds the closing M990 record, which carries the line count of block M. It depends on
        /// _RM001 already being filled.
        /// </summary>
        public class RM990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing first means repeated calls leave exactly one closing record rather
                    // than piling up M990 lines across runs.
                    _RM990.Clear();

                    RM990 _RegistroAux = new RM990();
                    _RegistroAux.PK = 1;
                    // FK 1 ties the closing record to the opening record, which RM001DAO creates
                    // with PK 1.
                    _RegistroAux.FK = 1;
                    // The count is the M001 records plus one for this M990 line, so with the
                    // single M001 that RM001DAO adds it comes to 2. RM001DAO.Retrieve must
                    // therefore run before this method, or the count reflects a stale or empty
                    // _RM001 list.
                    _RegistroAux.QTD_LIN_M = _RM001.Count + 1;
                    _RM990.Add(_RegistroAux);
                }
                catch (Exception ex)
                {
                    // The error is logged before it is raised again, so the caller still sees the
                    // failure.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
        #endregion
        #endregion

        #region REGISTROS
        /// <summary>
        /// Abertura do Bloco M
        /// </summary>
        public struct RM001
        {
            /// <summary>
            /// Every record starts with its fixed four-character REG code. That code is what
            /// identifies the line type in the file.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M001"; } }

            private int _IND_MOV;
            /// <summary>
            /// Indicador do movimento: 
            /// 0– Bloco com dados informados; 
            /// 1– Bloco sem dados informados.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_MOV { get { return _IND_MOV; } set { _IND_MOV = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The order of the Add calls sets the field order on the output line. It must follow
            /// the record layout, and each name must match a property of this struct exactly,
            /// because the names are passed as strings.
            /// </summary>
            public string LINHA
            {
                get
                {
                    // ArquivoDigital receives a copy of this struct, because the struct is a value
                    // type. Values changed after this point do not reach the line being built.
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_MOV");

                    return _string.ToString();
                }
            }
        }
        #region COFINS
        /// <summary>
        /// Crédito de Cofins Relativo ao Período
        /// </summary>
        public struct RM500
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M500"; } }
            private string _COD_CRED;
            /// <summary>
            /// Código de Crédito (Utilizar a Tabela 4.3.6 da Cofins)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string COD_CRED { get { return _COD_CRED; } set { _COD_CRED = value; } }
            private string _IND_CRED_ORI;
            /// <summary>
            /// Indicador de Origem do Crédito 
            /// 0 – Operação no Mercado Interno 
            /// 1 – Operação de Importação – Vinculada a Receitas Tributadas no Mercado Interno 
            /// 2 – Operação de Importação – Vinculada a Receitas Não Tributadas no Mercado Interno
            /// </summary>
            [RAttribute(FieldType.Numeric, 1, true)]
            public string IND_CRED_ORI { get { return _IND_CRED_ORI; } set { _IND_CRED_ORI = value; } }
            private string _VL_BC_COFINS;
            /// <summary>
            /// Valor da Base de Cálculo das Contribuições – Alíquota Básica
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_COFINS { get { return _VL_BC_COFINS; } set { _VL_BC_COFINS = value; } }
            private string _ALIQ_COFINS;
            /// <summary>
            /// Alíquota da Contribuição – Alíquota Básica
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, false, 4)]
            public string ALIQ_COFINS { get { return _ALIQ_COFINS; } set { _ALIQ_COFINS = value; } }
            private string _QUANT_BC_COFINS;
            /// <summary>
            /// Quantidade Vendida
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public string QUANT_BC_COFINS { get { return _QUANT_BC_COFINS; } set { _QUANT_BC_COFINS = value; } }
            private string _ALIQ_COFINS_QUANT;
            /// <summary>
            /// Alíquota da Contribuição em Reais – por Quantidade de Produto
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 4)]
            public string ALIQ_COFINS_QUANT { get { return _ALIQ_COFINS_QUANT; } set { _ALIQ_COFINS_QUANT = value; } }
            private string _VL_CRED;
            /// <summary>
            /// Valor total do Crédito da Cofins Apurado
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED { get { return _VL_CRED; } set { _VL_CRED = value; } }
            private string _VL_AJUS_ACRES;
            /// <summary>
            /// Valor total dos Ajustes de Acréscimo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJUS_ACRES { get { return _VL_AJUS_ACRES; } set { _VL_AJUS_ACRES = value; } }
            private string _VL_AJUS_REDUC;
            /// <summary>
            /// Valor total da Redução da Cofins
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJUS_REDUC { get { return _VL_AJUS_REDUC; } set { _VL_AJUS_REDUC = value; } }
            private string _VL_CRED_DIFER;
            /// <summary>
            /// Valor total do Crédito Diferido Efetivamente Apurado no Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_DIFER { get { return _VL_CRED_DIFER; } set { _VL_CRED_DIFER = value; } }
            private string _VL_CRED_DISP;
            /// <summary>
            /// Valor do Crédito Disponível
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_DISP { get { return _VL_CRED_DISP; } set { _VL_CRED_DISP = value; } }
            private string _IND_DESC_CRED;
            /// <summary>
            /// Indicador de Utilização do Crédito no Período 
            /// 0 – Crédito apurado para desconto no próprio período 
            /// 1 - Crédito apurado para pagamento a vista de tributos federais
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public string IND_DESC_CRED { get { return _IND_DESC_CRED; } set { _IND_DESC_CRED = value; } }
            private string _VL_CRED_DESC;
            /// <summary>
            /// Valor total do Crédito Descontado no Próprio Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_DESC { get { return _VL_CRED_DESC; } set { _VL_CRED_DESC = value; } }
            private string _SLD_CRED;
            /// <summary>
            /// Saldo do Crédito que se Transporta para o Período Posterior
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string SLD_CRED { get { return _SLD_CRED; } set { _SLD_CRED = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M500 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CRED");
                    _string.Add("IND_CRED_ORI");
                    _string.Add("VL_BC_COFINS");
                    _string.Add("ALIQ_COFINS");
                    _string.Add("QUANT_BC_COFINS");
                    _string.Add("ALIQ_COFINS_QUANT");
                    _string.Add("VL_CRED");
                    _string.Add("VL_AJUS_ACRES");
                    _string.Add("VL_AJUS_REDUC");
                    _string.Add("VL_CRED_DIFER");
                    _string.Add("VL_CRED_DISP");
                    _string.Add("IND_DESC_CRED");
                    _string.Add("VL_CRED_DESC");
                    _string.Add("SLD_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Base de Cálculo do Crédito de Cofins do Período por Tipo de Crédito
        /// </summary>
        public struct RM505
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M505"; } }
            /// <summary>
            /// Two-character code. When the code is "99", DESC_CRED has to be filled, per the field
            /// description.
            /// </summary>
            private string _NAT_BC_CRED;
            /// <summary>
            /// Código do Tipo de Crédito apurado que deu origem à Base de Cálculo do Crédito (Informar apenas os valores relativos às Base de Cálculo de Crédito que estão associadas a Operações no Mercado Interno)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED { get { return _NAT_BC_CRED; } set { _NAT_BC_CRED = value; } }
            private string _CST_COFINS;
            /// <summary>
            /// Código da Situação Tributária Referente às Contribuições (Utilizar a Tabela 4.3.3 da Cofins)
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
            public string CST_COFINS { get { return _CST_COFINS; } set { _CST_COFINS = value; } }
            private string _VL_BC_COFINS_TOT;
            /// <summary>
            /// Valor Total do Item na NF (Formulário C170), para Documentos não Emitidos por esta Empresa (Formulário C175), por CST e Alíquota – Valor Base para Cálculo do Crédito, Caso a Pessoa Jurídica Houvesse Optado Pela Apuração do Crédito pelo Método de Incidência Não-Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_COFINS_TOT { get { return _VL_BC_COFINS_TOT; } set { _VL_BC_COFINS_TOT = value; } }
            private string _VL_BC_COFINS_CUM;
            /// <summary>
            /// Valor Total do Item na NF (Formulário C170), para Documentos não Emitidos por esta Empresa (Formulário C175), por CST e Alíquota - Valor da Base de Cálculo da Contribuição Apurada no Regime de Incidência Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_COFINS_CUM { get { return _VL_BC_COFINS_CUM; } set { _VL_BC_COFINS_CUM = value; } }
            private string _VL_BC_COFINS_NC;
            /// <summary>
            /// Valor Total do Item na NF (Formulário C170), para Documentos não Emitidos por esta Empresa (Formulário C175), por CST e Alíquota - Valor da Base de Cálculo da Contribuição Apurada no Regime de Incidência Não-Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_COFINS_NC { get { return _VL_BC_COFINS_NC; } set { _VL_BC_COFINS_NC = value; } }
            private string _VL_BC_COFINS;
            /// <summary>
            /// Base de Cálculo do Crédito – Valor da Base de Cálculo da Contribuição Apurada no Regime de Incidência Não-Cumulativa Aplicável ao Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_COFINS { get { return _VL_BC_COFINS; } set { _VL_BC_COFINS = value; } }
            private string _QUANT_BC_COFINS_TOT;
            /// <summary>
            /// Quantidade Total do Item na NF (Formulário C170), para documentos não Emitidos por esta Empresa (Formulário C175), por CST e Alíquota, Caso  a Pessoa Jurídica Houvesse Optado Pela Apuração do Crédito pelo Método de Incidência Não-Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public string QUANT_BC_COFINS_TOT { get { return _QUANT_BC_COFINS_TOT; } set { _QUANT_BC_COFINS_TOT = value; } }
            private string _QUANT_BC_COFINS;
            /// <summary>
            /// Quantidade do Item na NF (Formulário C170), para Documentos não Emitidos por esta Empresa (Formulário C175), por CST e Alíquota - Quantidade Vendida
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public string QUANT_BC_COFINS { get { return _QUANT_BC_COFINS; } set { _QUANT_BC_COFINS = value; } }
            private string _DESC_CRED;
            /// <summary>
            /// Descrição da Base de Cálculo de Créditos em Situações não Alcançadas pelos Códigos de Tipo de Créditos Apresentados na Tabela 4.3.7.
            /// Preenchimento Obrigatório, quando o Campo <NAT_BC_CRED>, for igual a “99”.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string DESC_CRED { get { return _DESC_CRED; } set { _DESC_CRED = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M505 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("NAT_BC_CRED");
                    _string.Add("CST_COFINS");
                    _string.Add("VL_BC_COFINS_TOT");
                    _string.Add("VL_BC_COFINS_CUM");
                    _string.Add("VL_BC_COFINS_NC");
                    _string.Add("VL_BC_COFINS");
                    _string.Add("QUANT_BC_COFINS_TOT");
                    _string.Add("QUANT_BC_COFINS");
                    _string.Add("DESC_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento dos ajustes para o agregado tipo de Crédito de Cofins do Período
        /// </summary>
        public struct RM510
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M510"; } }
            private string _IND_AJ;
            /// <summary>
            /// Indicador do tipo de Ajuste:
            /// 0 – Ajustes de Acréscimo;
            /// 1 – Ajustes de Redução.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public string IND_AJ { get { return _IND_AJ; } set { _IND_AJ = value; } }
            private string _VL_AJ;
            /// <summary>
            /// Valor do Ajuste
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJ { get { return _VL_AJ; } set { _VL_AJ = value; } }
            private string _COD_AJ;
            /// <summary>
            /// Código do Ajuste, Conforme a Tabela 4.3.8.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string COD_AJ { get { return _COD_AJ; } set { _COD_AJ = value; } }
            private string _NUM_DOC;
            /// <summary>
            /// Número do Documento de Arrecadação Utilizado para Recolher o Valor do Ajuste ( Preenchimento Obrigatório em Caso de o Tipo de Ajuste, Indicado no Campo <IND_AJ>”, ser “1” e Quando se Tratar de Inclusão de Débitos na Conta de Capitalização, Ajuste “83” Descrito na Tabela 4.3.8).
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string NUM_DOC { get { return _NUM_DOC; } set { _NUM_DOC = value; } }
            private string _DESCR_AJ;
            /// <summary>
            /// Descrição Detalhada do Ajuste
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESCR_AJ { get { return _DESCR_AJ; } set { _DESCR_AJ = value; } }
            private string _DT_REF;
            /// <summary>
            /// Data de Referência do Ajuste (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public string DT_REF { get { return _DT_REF; } set { _DT_REF = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M510 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_AJ");
                    _string.Add("VL_AJ");
                    _string.Add("COD_AJ");
                    _string.Add("NUM_DOC");
                    _string.Add("DESCR_AJ");
                    _string.Add("DT_REF");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Consolidação da Contribuição para a Seguridade Social – Cofins do Período
        /// </summary>
        public struct RM600
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M600"; } }
            private string _VL_TOT_CONT_NC_PER;
            /// <summary>
            /// Valor total da contribuição para a Seguridade Social – Cofins, Apurado no Regime de Incidência Não-Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CONT_NC_PER { get { return _VL_TOT_CONT_NC_PER; } set { _VL_TOT_CONT_NC_PER = value; } }
            private string _VL_TOT_CRED_DESC;
            /// <summary>
            /// Valor total do crédito descontado ou passível de desconto no próprio período de apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CRED_DESC { get { return _VL_TOT_CRED_DESC; } set { _VL_TOT_CRED_DESC = value; } }
            private string _VL_TOT_CRED_DESC_ANT;
            /// <summary>
            /// Valor total dos créditos descontados de períodos anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CRED_DESC_ANT { get { return _VL_TOT_CRED_DESC_ANT; } set { _VL_TOT_CRED_DESC_ANT = value; } }
            private string _VL_TOT_CONT_NC_DEV;
            /// <summary>
            /// Valor total da contribuição para a Seguridade Social – Cofins efetivamente devida no regime não-cumulativo, Apurado no Período.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CONT_NC_DEV { get { return _VL_TOT_CONT_NC_DEV; } set { _VL_TOT_CONT_NC_DEV = value; } }
            private string _VL_RET_NC;
            /// <summary>
            /// Valor total contribuição da Seguridade Social – Cofins Retido por Fonte no Período de Apuração – Regime Não-Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_RET_NC { get { return _VL_RET_NC; } set { _VL_RET_NC = value; } }
            private string _VL_OUT_DED_NC;
            /// <summary>
            /// Valor total dos Demais Valores e Deduções – Regime Não-Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_OUT_DED_NC { get { return _VL_OUT_DED_NC; } set { _VL_OUT_DED_NC = value; } }
            /// <summary>
            /// Per the description, the amount to pay follows from VL_TOT_CONT_NC_DEV minus
            /// VL_RET_NC minus VL_OUT_DED_NC. For example, 1000.00 - 100.00 - 50.00 gives 850.00.
            /// </summary>
            private string _VL_CONT_NC_REC;
            /// <summary>
            /// Valor total da contribuição da Seguridade Social – Cofins não-cumulativa a recolher (= VL_TOT_CONT_NC_DEV – VL_RET_NC - VL_OUT_DED_NC + VL_CONT_NC_REC). O valor do campo é a diferença entre as demais contribuições (a recolher) do PIS/PASEP do período e o total das contribuições que o contribuinte adicionou em decorrência do crédito presumido de PIS/PASEP do período anterior, que foi desconsiderado em virtude das operações de venda de soja ou farelo de soja, ou outros produtos da cadeia da soja, posteriormente caracterizadas como não tributadas, efetivando-se a revisão da conta gráfica do PIS/PASEP, a que se refere o art. 45-A, I, c, da Lei nº 10.637, de 2002, com a redação dada pelo art. 34 da Lei nº 11.051, de 2004.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_NC_REC { get { return _VL_CONT_NC_REC; } set { _VL_CONT_NC_REC = value; } }
            private string _VL_TOT_CONT_CUM_PER;
            /// <summary>
            /// Valor total da contribuição da Seguridade Social – Cofins, Apurado no Regime de Incidência Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CONT_CUM_PER { get { return _VL_TOT_CONT_CUM_PER; } set { _VL_TOT_CONT_CUM_PER = value; } }
            private string _VL_RET_CUM;
            /// <summary>
            /// Valor total contribuição da Seguridade Social – Cofins Retido por Fonte no Período de Apuração – Regime de Incidência Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_RET_CUM { get { return _VL_RET_CUM; } set { _VL_RET_CUM = value; } }
            private string _VL_OUT_DED_CUM;
            /// <summary>
            /// Valor total dos Demais Valores e Deduções – Regime Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_OUT_DED_CUM { get { return _VL_OUT_DED_CUM; } set { _VL_OUT_DED_CUM = value; } }
            /// <summary>
            /// Example: a VL_TOT_CONT_CUM_PER of 500.00, less 20.00 withheld and 30.00 of other
            /// deductions, gives 450.00.
            /// </summary>
            private string _VL_CONT_CUM_REC;
            /// <summary>
            /// Valor total da Contribuição da Seguridade Social – Cofins Cumulativa a Recolher (= VL_TOT_CONT_CUM_PER - VL_RET_CUM – VL_OUT_DED_CUM
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_CUM_REC { get { return _VL_CONT_CUM_REC; } set { _VL_CONT_CUM_REC = value; } }
            /// <summary>
            /// The total due is the cumulative amount plus the non-cumulative amount. For example,
            /// 450.00 + 850.00 gives 1300.00.
            /// </summary>
            private string _VL_TOT_CONT_REC;
            /// <summary>
            /// Valor Total da Contribuição da Seguridade Social – Cofins a Recolher (= VL_CONT_REC_CUM + VL_CONT_REC_NC)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_CONT_REC { get { return _VL_TOT_CONT_REC; } set { _VL_TOT_CONT_REC = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M600 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("VL_TOT_CONT_NC_PER");
                    _string.Add("VL_TOT_CRED_DESC");
                    _string.Add("VL_TOT_CRED_DESC_ANT");
                    _string.Add("VL_TOT_CONT_NC_DEV");
                    _string.Add("VL_RET_NC");
                    _string.Add("VL_OUT_DED_NC");
                    _string.Add("VL_CONT_NC_REC");
                    _string.Add("VL_TOT_CONT_CUM_PER");
                    _string.Add("VL_RET_CUM");
                    _string.Add("VL_OUT_DED_CUM");
                    _string.Add("VL_CONT_CUM_REC");
                    _string.Add("VL_TOT_CONT_REC");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Contribuição para a Seguridade Social – Cofins do Período
        /// </summary>
        public struct RM610
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M610"; } }
            private string _COD_CONT;
            /// <summary>
            /// Código da Contribuição Social Apurada no Período (Tabela 4.3.10)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public string COD_CONT { get { return _COD_CONT; } set { _COD_CONT = value; } }
            private string _VL_REC_BRT;
            /// <summary>
            /// Valor Total da Receita Bruta Auferida no Mês Correspondente à Respectiva Contribuição Social 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_REC_BRT { get { return _VL_REC_BRT; } set { _VL_REC_BRT = value; } }
            private string _VL_BC_CONT;
            /// <summary>
            /// Base de Cálculo da Contribuição Social
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_CONT { get { return _VL_BC_CONT; } set { _VL_BC_CONT = value; } }
            private string _ALIQ_COFINS;
            /// <summary>
            /// Alíquota da Contribuição Social – Percentual
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, false, 4)]
            public string ALIQ_COFINS { get { return _ALIQ_COFINS; } set { _ALIQ_COFINS = value; } }
            private string _QUANT_BC_COFINS;
            /// <summary>
            /// Quantidade – Base de Cálculo da Contribuição Social 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public string QUANT_BC_COFINS { get { return _QUANT_BC_COFINS; } set { _QUANT_BC_COFINS = value; } }
            private string _ALIQ_COFINS_QUANT;
            /// <summary>
            /// Alíquota da Contribuição Social – em Reais por Quantidade de Produto 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 4)]
            public string ALIQ_COFINS_QUANT { get { return _ALIQ_COFINS_QUANT; } set { _ALIQ_COFINS_QUANT = value; } }
            private string _VL_CONT_APUR;
            /// <summary>
            /// Valor da Contribuição Social Apurada
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_APUR { get { return _VL_CONT_APUR; } set { _VL_CONT_APUR = value; } }
            private string _VL_AJUS_ACRES;
            /// <summary>
            /// Ajustes de Acréscimo – Regime Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJUS_ACRES { get { return _VL_AJUS_ACRES; } set { _VL_AJUS_ACRES = value; } }
            private string _VL_AJUS_REDUC;
            /// <summary>
            /// Ajuste de Redução – Regime Cumulativo 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJUS_REDUC { get { return _VL_AJUS_REDUC; } set { _VL_AJUS_REDUC = value; } }
            private string _VL_CONT_DIFER;
            /// <summary>
            /// Contribuição a Recolher em Regime de Apuração Cumulativa Relativa a Débitos com Exigibilidade Suspensa de Períodos Anteriores Realizados no Período de Apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_DIFER { get { return _VL_CONT_DIFER; } set { _VL_CONT_DIFER = value; } }
            private string _VL_CONT_DIFER_ANT;
            /// <summary>
            /// Contribuição em Regime de Apuração Cumulativa Relativa a Débitos com Exigibilidade Suspensa de Períodos Anteriores a Recolher no Período de Apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_DIFER_ANT { get { return _VL_CONT_DIFER_ANT; } set { _VL_CONT_DIFER_ANT = value; } }
            /// <summary>
            /// Per the description, this is VL_CONT_APUR + VL_AJUS_ACRES - VL_AJUS_REDUC +
            /// VL_CONT_DIFER - VL_CONT_DIFER_ANT. For example, 100 + 10 - 5 + 0 - 0 gives 105.
            /// </summary>
            private string _VL_CONT_PER;
            /// <summary>
            /// Valor da Contribuição Social Cumulativa no Período = (VL_CONT_APUR + VL_AJUS_ACRES – VL_AJUS_REDUC + VL_CONT_DIFER - VL_CONT_DIFER_ANT).
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_PER { get { return _VL_CONT_PER; } set { _VL_CONT_PER = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M610 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CONT");
                    _string.Add("VL_REC_BRT");
                    _string.Add("VL_BC_CONT");
                    _string.Add("ALIQ_COFINS");
                    _string.Add("QUANT_BC_COFINS");
                    _string.Add("ALIQ_COFINS_QUANT");
                    _string.Add("VL_CONT_APUR");
                    _string.Add("VL_AJUS_ACRES");
                    _string.Add("VL_AJUS_REDUC");
                    _string.Add("VL_CONT_DIFER");
                    _string.Add("VL_CONT_DIFER_ANT");
                    _string.Add("VL_CONT_PER");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Contribuição para a Seguridade Social – Cofins do Período das Sociedades Cooperativas
        /// </summary>
        public struct RM611
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M611"; } }
            /// <summary>
            /// Two-digit code from 01 to 03, as listed above.
            /// </summary>
            private string _IND_TIP_COOP;
            /// <summary>
            /// Indicador do Tipo de Sociedade Cooperativa:
            ///  01 – Operação com não associado;
            ///   02 – Instituições financeiras;
            ///   03 – Demais.	
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
            public string IND_TIP_COOP { get { return _IND_TIP_COOP; } set { _IND_TIP_COOP = value; } }
            private string _VL_BC_CONT_ANT_EXC_COOP;
            /// <summary>
            /// Valor da Base de Cálculo da Contribuição Social Diminuída da Exclusão, no Período Anterior.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_CONT_ANT_EXC_COOP { get { return _VL_BC_CONT_ANT_EXC_COOP; } set { _VL_BC_CONT_ANT_EXC_COOP = value; } }
            private string _VL_EXC_COOP_GER;
            /// <summary>
            /// Valor da Exclusão da Base de Cálculo da Contribuição Social – Operações com Não Associados – Outras.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_EXC_COOP_GER { get { return _VL_EXC_COOP_GER; } set { _VL_EXC_COOP_GER = value; } }
            private string _VL_EXC_ESP_COOP;
            /// <summary>
            /// Valor da Exclusão da Base de Cálculo da Contribuição Social – Operações com Não Associados – Custo Não Repassado aos Associados.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_EXC_ESP_COOP { get { return _VL_EXC_ESP_COOP; } set { _VL_EXC_ESP_COOP = value; } }
            private string _VL_BC_CONT;
            /// <summary>
            /// Base de Cálculo da Contribuição Social, Diminuída da Exclusão.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_BC_CONT { get { return _VL_BC_CONT; } set { _VL_BC_CONT = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M611 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_TIP_COOP");
                    _string.Add("VL_BC_CONT_ANT_EXC_COOP");
                    _string.Add("VL_EXC_COOP_GER");
                    _string.Add("VL_EXC_ESP_COOP");
                    _string.Add("VL_BC_CONT");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento dos Ajustes para o Agregado – Tipo da Contribuição para a Seguridade Social – Cofins
        /// </summary>
        public struct RM620
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M620"; } }
            private string _IND_AJ;
            /// <summary>
            /// Indicador do Tipo de Ajuste:
            ///  0 – Ajustes de Acréscimo;
            ///   1 – Ajustes de Redução.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public string IND_AJ { get { return _IND_AJ; } set { _IND_AJ = value; } }
            private string _VL_AJ;
            /// <summary>
            /// Valor do Ajuste
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_AJ { get { return _VL_AJ; } set { _VL_AJ = value; } }
            private string _COD_AJ;
            /// <summary>
            /// Código do Ajuste, Conforme o Tabela 4.3.8.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string COD_AJ { get { return _COD_AJ; } set { _COD_AJ = value; } }
            private string _NUM_DOC;
            /// <summary>
            /// Número do Documento de Arrecadação Utilizado para Reralizar o Ajuste (Preenchimento Obrigatório para o Tipo de Ajuste 1 no Campo <IND_AJ> e nos Casos Indicados na Tabela de Ajustes (Tabela 4.3.8)). Exemplos: Número do documento de arrecadação referente ao ajuste de redução (inclusive do domicílio bancário em que foi efetuado o pagamento); number do documento de arrecadação referente ao ajuste de acréscimo (inclusive do domicílio bancário em que foi efetuado o pagamento), referente ao estorno de compensação indevida; Número da DCOMP retificadora; etc.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string NUM_DOC { get { return _NUM_DOC; } set { _NUM_DOC = value; } }
            private string _DESCR_AJ;
            /// <summary>
            /// Descrição Resumida do Tipo de Ajuste ( Esse Campo Pode ser Informado, Preferencialmente, no Caso do Tipo de Ajuste Apresentar o Código “99” – Outros)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESCR_AJ { get { return _DESCR_AJ; } set { _DESCR_AJ = value; } }
            private string _DT_REF;
            /// <summary>
            /// Data de Referência do Ajuste (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public string DT_REF { get { return _DT_REF; } set { _DT_REF = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M620 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_AJ");
                    _string.Add("VL_AJ");
                    _string.Add("COD_AJ");
                    _string.Add("NUM_DOC");
                    _string.Add("DESCR_AJ");
                    _string.Add("DT_REF");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Informações Complementares Sobre as Operações de Venda, com Geração de Crédito da empresa Vendedora
        /// </summary>
        public struct RM630
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M630"; } }
            /// <summary>
            /// The CNPJ is written as 14 numeric digits.
            /// </summary>
            private string _CNPJ;
            /// <summary>
            /// CNPJ da Empresa Adquirente
            /// </summary>
            [RAttribute(FieldType.Numeric, 14, true)]
            public string CNPJ { get { return _CNPJ; } set { _CNPJ = value; } }
            private string _VL_VEND;
            /// <summary>
            /// Valor das operações de venda com o CNPJ da Empresa Cliente
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_VEND { get { return _VL_VEND; } set { _VL_VEND = value; } }
            private string _VL_NAO_RECEB;
            /// <summary>
            /// Parcela dos recebimentos (fluxo de caixa) das operações de venda acima referidas, que ainda não ocorreram
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_NAO_RECEB { get { return _VL_NAO_RECEB; } set { _VL_NAO_RECEB = value; } }
            private string _VL_CONT_DIF;
            /// <summary>
            /// Parcela da Contribuição das Operações de Venda (regime cumulativo) Amparadas por Suspensão, Isenção, Alíquota zero e não Incidência, a Recolher no Período – (PER), em Decorrência da Venda Ter sido Suspensa ou Sofrido Alguma Incidência do Beneficio
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_DIF { get { return _VL_CONT_DIF; } set { _VL_CONT_DIF = value; } }
            private string _VL_CRED_DIF;
            /// <summary>
            /// Parcela do Crédito das “Operações com Direito a Crédito” (regime não-cumulativo), Vinculado à Receita de Venda Não-Recebida no Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_DIF { get { return _VL_CRED_DIF; } set { _VL_CRED_DIF = value; } }
            private string _COD_CRED;
            /// <summary>
            /// Código do Tipo do Crédito (NAT_BC_CRED)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string COD_CRED { get { return _COD_CRED; } set { _COD_CRED = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M630 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("CNPJ");
                    _string.Add("VL_VEND");
                    _string.Add("VL_NAO_RECEB");
                    _string.Add("VL_CONT_DIF");
                    _string.Add("VL_CRED_DIF");
                    _string.Add("COD_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Contribuição para a Seguridade Social –  Cofins a Recolher
        /// </summary>
        public struct RM700
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M700"; } }
            private string _COD_CONT;
            /// <summary>
            /// Código da Contribuição Social Apurada no Período (Tabela 4.3.10)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public string COD_CONT { get { return _COD_CONT; } set { _COD_CONT = value; } }
            private string _VL_CONT_APUR_DIFER;
            /// <summary>
            /// Parcela da Contribuição para a Seguridade Social – Cofins, a Recolher no Período, Decorrente de Diferimento
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_APUR_DIFER { get { return _VL_CONT_APUR_DIFER; } set { _VL_CONT_APUR_DIFER = value; } }
            private string _NAT_CRED_DESC;
            /// <summary>
            /// Código do Crédito Descontado do PIS/PASEP Cumulativo, a Recolher do Período, Decorrente de Diferimento
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public string NAT_CRED_DESC { get { return _NAT_CRED_DESC; } set { _NAT_CRED_DESC = value; } }
            private string _VL_CRED_DESC_DIFER;
            /// <summary>
            /// Parcela do PIS/PASEP Cumulativo a Recolher no Período, Vinculada a Receitas não Recebidas num Determinado Período de Apuração, mas Apurada em Períodos Anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CRED_DESC_DIFER { get { return _VL_CRED_DESC_DIFER; } set { _VL_CRED_DESC_DIFER = value; } }
            private string _VL_CONT_DIFER_ANT;
            /// <summary>
            /// Parcela da Contribuição para a Seguridade Social – Cofins a Recolher no Período, Vinculada a Receitas não Recebidas num Determinado Período de Apuração, mas Apurada em Períodos Anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_DIFER_ANT { get { return _VL_CONT_DIFER_ANT; } set { _VL_CONT_DIFER_ANT = value; } }
            /// <summary>
            /// The period is written as six digits.
            /// </summary>
            private string _PER_APUR;
            /// <summary>
            /// Período de Apuração do PIS/PASEP e Cofins Não-Cumulativos Aos Quais se Refere o Respectivo Ajuste no Campo VL_AJUS_ACRES (Adotar “mmmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 6, true)]
            public string PER_APUR { get { return _PER_APUR; } set { _PER_APUR = value; } }
            private string _DT_RECEB;
            /// <summary>
            /// Data da Efetiva Ocorrência – Recebimento da Receita (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public string DT_RECEB { get { return _DT_RECEB; } set { _DT_RECEB = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M700 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CONT");
                    _string.Add("VL_CONT_APUR_DIFER");
                    _string.Add("NAT_CRED_DESC");
                    _string.Add("VL_CRED_DESC_DIFER");
                    _string.Add("VL_CONT_DIFER_ANT");
                    _string.Add("PER_APUR");
                    _string.Add("DT_RECEB");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Receita Total Auferida no Mês de Apuração
        /// </summary>
        public struct RM800
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M800"; } }
            private string _CST_COFINS;
            /// <summary>
            /// Código da Situação Tributária – COFINS / PIS
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string CST_COFINS { get { return _CST_COFINS; } set { _CST_COFINS = value; } }
            private string _VL_TOT_REC;
            /// <summary>
            /// Valor Total da Receita de Vendas, Agrupado Pelo CST e Detalhada da Conta Contábil
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_REC { get { return _VL_TOT_REC; } set { _VL_TOT_REC = value; } }
            private string _COD_CTA;
            /// <summary>
            /// Código da Conta Analítica Contábil Debitada/Creditada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }
            private string _DESC_COMPL;
            /// <summary>
            /// Descrição complementar da receita informada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESC_COMPL { get { return _DESC_COMPL; } set { _DESC_COMPL = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M800 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("CST_COFINS");
                    _string.Add("VL_TOT_REC");
                    _string.Add("COD_CTA");
                    _string.Add("DESC_COMPL");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Receita Total Auferida no Mês Agrupada por CST
        /// </summary>
        public struct RM810
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M810"; } }
            private string _NAT_REC;
            /// <summary>
            /// Código de Classificação do Tipo de Receita 
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string NAT_REC { get { return _NAT_REC; } set { _NAT_REC = value; } }
            private string _VL_REC;
            /// <summary>
            /// Valor Total da Receita de Vendas, Agrupado Pelo CST e Detalhado pelo Tipo de Receita (COD_NAT_REC).
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_REC { get { return _VL_REC; } set { _VL_REC = value; } }
            private string _COD_CTA;
            /// <summary>
            /// Código da Conta Analítica Contábil Debitada/Creditada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }
            private string _DESC_COMPL;
            /// <summary>
            /// Descrição Complementar da Receita Informada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESC_COMPL { get { return _DESC_COMPL; } set { _DESC_COMPL = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M810 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("NAT_REC");
                    _string.Add("VL_REC");
                    _string.Add("COD_CTA");
                    _string.Add("DESC_COMPL");

                    return _string.ToString();
                }
            }
        }
        #endregion

        #region PIS
        /// <summary>
        /// Crédito de PIS/Cofins Relativo ao Período
        /// </summary>
        public struct RM100
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M100"; } }
            private string _COD_CRED;
            /// <summary>
            /// Código de Crédito (Utilizar a Tabela 4.3.7 da PIS / Cofins)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string COD_CRED { get { return _COD_CRED; } set { _COD_CRED = value; } }
            /// <summary>
            /// In the PIS records several fields are typed int, decimal or DateTime rather than
            /// string. The output text then depends on how ArquivoDigital formats each type.
            /// </summary>
            private int _IND_CRED_ORI;
            /// <summary>
            /// Indicador de Origem do Crédito 
            /// 0 – Operação no Mercado Interno 
            /// 1 – Operação de Importação – Vinculada a Receitas Tributadas no Mercado Interno 
            /// 2 – Operação de Importação – Vinculada a Receitas Não Tributadas no Mercado Interno
            /// </summary>
            [RAttribute(FieldType.Numeric, 1, true)]
            public int IND_CRED_ORI { get { return _IND_CRED_ORI; } set { _IND_CRED_ORI = value; } }
            private decimal _VL_BC_PIS;
            /// <summary>
            /// Valor da Base de Cálculo das Contribuições – Alíquota Básica
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get { return _VL_BC_PIS; } set { _VL_BC_PIS = value; } }
            private decimal _ALIQ_PIS;
            /// <summary>
            /// Alíquota da Contribuição – Alíquota Básica
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_PIS { get { return _ALIQ_PIS; } set { _ALIQ_PIS = value; } }
            private decimal _QUANT_BC_PIS;
            /// <summary>
            /// Quantidade Vendida
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_PIS { get { return _QUANT_BC_PIS; } set { _QUANT_BC_PIS = value; } }
            private decimal _ALIQ_PIS_QUANT;
            /// <summary>
            /// Alíquota da Contribuição em Reais – por Quantidade de Produto
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 4)]
            public decimal ALIQ_PIS_QUANT { get { return _ALIQ_PIS_QUANT; } set { _ALIQ_PIS_QUANT = value; } }
            /// <summary>
            /// Example for origin 0 or 1: a base of 1000.00 at a rate of 1.6500 gives 16.50, to
            /// which the quantity product is added.
            /// </summary>
            private decimal _VL_CRED;
            /// <summary>
            /// Valor total do Crédito na Contribuição para o PIS/PASEP Apurado (se o Campo IND_CRED_ORI for = “0” ou “1” = VL_BC_PIS x ALIQ_PIS + (QUANT_BC_PIS x ALIQ_PIS_QUANT). No Caso de Importação, se o Campo IND_CRED_ORI for = “2” = (VL_BC_PIS x ALIQ_PIS) ÷ 7,6 + (QUANT_BC_PIS x ALIQ_PIS_QUANT)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED { get { return _VL_CRED; } set { _VL_CRED = value; } }
            private decimal _VL_AJUS_ACRES;
            /// <summary>
            /// Valor total dos Ajustes de Acréscimo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJUS_ACRES { get { return _VL_AJUS_ACRES; } set { _VL_AJUS_ACRES = value; } }
            private decimal _VL_AJUS_REDUC;
            /// <summary>
            /// Valor total da Redução do PIS/PASEP
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJUS_REDUC { get { return _VL_AJUS_REDUC; } set { _VL_AJUS_REDUC = value; } }
            private decimal _VL_CRED_DIF;
            /// <summary>
            /// Valor total do Crédito Diferido Efetivamente Apurado no Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_DIF { get { return _VL_CRED_DIF; } set { _VL_CRED_DIF = value; } }
            /// <summary>
            /// Example: 16.50 + 2.00 - 1.00 + 0 gives 17.50.
            /// </summary>
            private decimal _VL_CRED_DISP;
            /// <summary>
            /// Valor do crédito Disponível, Relativo ao Período = (VL_CRED + VL_AJUS_ACRES – VL_AJUS_REDUC + VL_CRED_DIFER)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_DISP { get { return _VL_CRED_DISP; } set { _VL_CRED_DISP = value; } }
            private int _IND_DESC_CRED;
            /// <summary>
            /// Indicador de Utilização do Crédito no Período 
            /// 0 – Crédito Apurado para Desconto no Próprio Período 
            /// 1 – Crédito Apurado para Pagamento a Vista de Tributos Federais
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_DESC_CRED { get { return _IND_DESC_CRED; } set { _IND_DESC_CRED = value; } }
            private decimal _VL_CRED_DESC;
            /// <summary>
            /// Valor total do Crédito Descontado no Próprio Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CRED_DESC { get { return _VL_CRED_DESC; } set { _VL_CRED_DESC = value; } }
            private decimal _SLD_CRED;
            /// <summary>
            /// Saldo do Crédito que se Transporta para o Período Posterior
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal SLD_CRED { get { return _SLD_CRED; } set { _SLD_CRED = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M100 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CRED");
                    _string.Add("IND_CRED_ORI");
                    _string.Add("VL_BC_PIS");
                    _string.Add("ALIQ_PIS");
                    _string.Add("QUANT_BC_PIS");
                    _string.Add("ALIQ_PIS_QUANT");
                    _string.Add("VL_CRED");
                    _string.Add("VL_AJUS_ACRES");
                    _string.Add("VL_AJUS_REDUC");
                    _string.Add("VL_CRED_DIF");
                    _string.Add("VL_CRED_DISP");
                    _string.Add("IND_DESC_CRED");
                    _string.Add("VL_CRED_DESC");
                    _string.Add("SLD_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Base de Cálculo do Crédito de PIS/
        /// Cofins do Período por tipo de crédito
        /// </summary>
        public struct RM105
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M105"; } }
            private string _NAT_BC_CRED;
            /// <summary>
            /// Código do Tipo de Crédito Apurado que Deu Origem à Base de Cálculo do Crédito 
            /// (Informar Apenas os Valores Relativos as Bases de Cão-Cumulatividade que Estão Associados a Operações no Mercado Interno
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED { get { return _NAT_BC_CRED; } set { _NAT_BC_CRED = value; } }
            private int _CST_PIS;
            /// <summary>
            /// Código da Situação Tributária Referente às Contribuições (Utilizar a Tabela 4.3.3 da PIS/ Cofins)
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
            public int CST_PIS { get { return _CST_PIS; } set { _CST_PIS = value; } }
            private decimal _VL_BC_PIS_TOT;
            /// <summary>
            /// Valor Total da BC das Contribuições do Item na NF (Formulário C170) e/ou em Documentos não Emitidos Por Esta Empresa (C175), Trazido do campo VL_BC_PIS do Registro 0200 ou VL_BC_COFINS do Registro 0205, Caso a Pessoa Jurídica Houvesse Optado Pela Apuração do Crédito Pelo Método de Incidência Não-Cumulativa (Campo IND_APUR).
            /// 
            /// Valor da Soma dos Valores do “VL_BC_PIS_TOT” para o mesmo “CST” e “VL_ALIQ_PIS”, justificado da seguinte forma:
            /// 
            /// Bibliografia: Lei no 10.637/2002, art. 1o, §§ 12 e 13; Lei no 10.833/2003, art. 1o, §§ 12 e 13, para os CST 0, 1, 2, 3, 5, 7, 8, 9, 49, 50, 51, 52, 53, 54, 55, 56, 60, 61, 62, 63, 64, 65, 66, 67, 70, 71, 72, 73, 74, 75, 98 e 99. (Mercadorias ou Serviços, Operações, Sujeitos a Incidência Não-Cumulativa-Direito ao Crédito).
            /// 
            /// bibliografia: Lei no 10.637/2002, art. 1o, § 2o, inciso II, 2a figura; Lei no 10.833/2003, art. 1o, § 2o, inciso II, 2a figura, para os CST 70, 71, 72, 73, 74, 75 e 98 (Aquisição de Mercadorias Sujeitas ao Regime Não-Cumulativo).
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS_TOT { get { return _VL_BC_PIS_TOT; } set { _VL_BC_PIS_TOT = value; } }
            private decimal _VL_BC_PIS_CUM;
            /// <summary>
            /// Valor Total do “VL_BC_PIS” do item na NF (Formulário c170) e/ou em Documentos Não Emitidos por esta Empresa (Formulário C175), por CST/Alíquota – Valor da Base de Cálculo da Contribuição Apurado no Regime de Incidência Cumulativa. 
            /// 
            /// bibliografia: Lei no 10.637/2002, art. 1o, § 3o, inciso I; Lei no 10.833/2003, art. 1o, § 3o, para os CST 02, 03, 04 e 99 (Mercadorias ou Serviços, Operações, Sujeitos a Incidência Cumulativa).
            /// 
            /// Destinatário: Valor da Operações de saídas Sujeitas ao Regime Cumulativo 03/04; (Entrada PIS e COFINS Cumulativo >>> Registro P190)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS_CUM { get { return _VL_BC_PIS_CUM; } set { _VL_BC_PIS_CUM = value; } }
            private decimal _VL_BC_PIS_NC;
            /// <summary>
            /// Valor Total do “VL_BC_PIS” do item na NF (Formulário c170) e/ou em Documentos Não Emitidos por esta Empresa (Formulário C175), por CST/Alíquota – Valor da Base de Cálculo da Contribuição Apurado no Regime de Incidência Não-Cumulativa. 
            /// 
            /// bibliografia: Lei no 10.637/2002, art. 1o, § 2o, inciso II, 2a figura; Lei no 10.833/2003, art. 1o, § 2o, inciso II, 2a figura, para os CST (70, 71, 72, 73, 74, 75 e 98) (Aquisição de Mercadorias Sujeitas ao Regime Não-Cumulativo)
            /// 
            /// Destinatário: Notas com CST Entrada 90(Nota de Sercvoips)/60(Manifesto Auto-Posto) e CST Entrada 98 (Fornecedor Simples Nacional)     ... Entrada Cumulativo .. (P100 Não-Cumulativo)
            /// 
            /// Lei no 10.637/2002, Art. 1o, § 2o, inciso I; Lei no 10.833/2003, Art. 1o, § 2o, inciso I, para os CST 50, 53, 54, 55, 56, 60, 63, 64, 65, 66 e 67. (Mercadorias ou Serviços, Operações, Sujeitos a Incidência Não-Cumulativa – Base de Cálculo Positiva)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS_NC { get { return _VL_BC_PIS_NC; } set { _VL_BC_PIS_NC = value; } }
            private decimal _VL_BC_PIS;
            /// <summary>
            /// Base de cálculo do Crédito = Valor da Base de Cálculo da Contribuição Apurado no Regime de Incidência Não-Cumulativa Aplicável ao Período.        (P100)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get { return _VL_BC_PIS; } set { _VL_BC_PIS = value; } }
            private decimal _QUANT_BC_PIS_TOT;
            /// <summary>
            /// Quantidade Total do item na NF(C170) e/ou em Documentos Não Emitidos por Esta Empresa (C175) por CST/Alíquota, Caso a Pessoa Jurídica Houvesse Optado Pela Apuração do Crédito pelo Método de Incidência Não-Cumulativa (Campo IND_APUR)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_PIS_TOT { get { return _QUANT_BC_PIS_TOT; } set { _QUANT_BC_PIS_TOT = value; } }
            private decimal _QUANT_BC_PIS;
            /// <summary>
            /// Quantidade Total do item na NF(C170) e/ou em Documentos Não Emitidos por Esta Empresa (C175) por CST/Alíquota – Quantidade Vendida 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_PIS { get { return _QUANT_BC_PIS; } set { _QUANT_BC_PIS = value; } }
            private string _DESC_CRED;
            /// <summary>
            /// Descrição da Base de Cálculo de Créditos em Situações não Alcançadas pelos Códigos de Tipo de Créditos Apresentados na Tabela 4.3.7.
            ///                             Preenchimento Obrigatório, quando o Campo <NAT_BC_CRED>, for igual a “99”.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string DESC_CRED { get { return _DESC_CRED; } set { _DESC_CRED = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M105 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("NAT_BC_CRED");
                    _string.Add("CST_PIS");
                    _string.Add("VL_BC_PIS_TOT");
                    _string.Add("VL_BC_PIS_CUM");
                    _string.Add("VL_BC_PIS_NC");
                    _string.Add("VL_BC_PIS");
                    _string.Add("QUANT_BC_PIS_TOT");
                    _string.Add("QUANT_BC_PIS");
                    _string.Add("DESC_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento dos ajustes para o agregado tipo de crédito de PIS/Cofins do Período
        /// </summary>
        public struct RM110
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M110"; } }
            private int _IND_AJ;
            /// <summary>
            /// Indicador do tipo de Ajuste:
            /// 0 – Ajustes de Acréscimo;
            /// 1 – Ajustes de Redução.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_AJ { get { return _IND_AJ; } set { _IND_AJ = value; } }
            private decimal _VL_AJ;
            /// <summary>
            /// Valor do Ajuste
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJ { get { return _VL_AJ; } set { _VL_AJ = value; } }
            private string _COD_AJ;
            /// <summary>
            /// Código do Ajuste, Conforme a Tabela 4.3.8.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string COD_AJ { get { return _COD_AJ; } set { _COD_AJ = value; } }
            private string _NUM_DOC;
            /// <summary>
            /// Número do Documento de Arrecadação Utilizado para Recolher o Valor do Ajuste ( Preenchimento Obrigatório em Caso de o Tipo de Ajuste, Indicado no Campo <IND_AJ>”, ser “1” e Quando se Tratar de Inclusão de Débitos na Conta de Capitalização, Ajuste “83” Descrito na Tabela 4.3.8).
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string NUM_DOC { get { return _NUM_DOC; } set { _NUM_DOC = value; } }
            private string _DESCR_AJ;
            /// <summary>
            /// Descrição Detalhada do Ajuste
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESCR_AJ { get { return _DESCR_AJ; } set { _DESCR_AJ = value; } }
            /// <summary>
            /// The date is written in ddmmaaaa form, as eight digits.
            /// </summary>
            private DateTime _DT_REF;
            /// <summary>
            /// Data de Referência do Ajuste (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_REF { get { return _DT_REF; } set { _DT_REF = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M110 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_AJ");
                    _string.Add("VL_AJ");
                    _string.Add("COD_AJ");
                    _string.Add("NUM_DOC");
                    _string.Add("DESCR_AJ");
                    _string.Add("DT_REF");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Consolidação da Contribuição para o  PIS/Pasep do Período
        /// </summary>
        public struct RM200
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M200"; } }
            private decimal _VL_TOT_CONT_NC_PER;
            /// <summary>
            /// Valor total da Contribuição para o PIS/PASEP Apurado no Regime de Incidência Não-Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CONT_NC_PER { get { return _VL_TOT_CONT_NC_PER; } set { _VL_TOT_CONT_NC_PER = value; } }
            private decimal _VL_TOT_CRED_DESC;
            /// <summary>
            /// Valor total do crédito descontado ou passível de desconto no próprio período de apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CRED_DESC { get { return _VL_TOT_CRED_DESC; } set { _VL_TOT_CRED_DESC = value; } }
            private decimal _VL_TOT_CRED_DESC_ANT;
            /// <summary>
            /// Valor total dos créditos descontados de períodos anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CRED_DESC_ANT { get { return _VL_TOT_CRED_DESC_ANT; } set { _VL_TOT_CRED_DESC_ANT = value; } }
            private decimal _VL_TOT_CONT_NC_DEV;
            /// <summary>
            /// Valor total da contribuição para o PIS/PASEP efetivamente devida no regime não-cumulativo, Apurado no Período.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CONT_NC_DEV { get { return _VL_TOT_CONT_NC_DEV; } set { _VL_TOT_CONT_NC_DEV = value; } }
            private decimal _VL_RET_NC;
            /// <summary>
            /// Valor total contribuição para o PIS/PASEP Retido por Fonte no Período de Apuração – Regime Não-Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_RET_NC { get { return _VL_RET_NC; } set { _VL_RET_NC = value; } }
            private decimal _VL_OUT_DED_NC;
            /// <summary>
            /// Valor total dos Demais Valores e Deduções – Regime Não-Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_OUT_DED_NC { get { return _VL_OUT_DED_NC; } set { _VL_OUT_DED_NC = value; } }
            private decimal _VL_CONT_NC_REC;
            /// <summary>
            /// Valor total da contribuição para o PIS/PASEP não-cumulativa a recolher (= VL_TOT_CONT_NC_DEV – VL_RET_NC - VL_OUT_DED_NC + VL_CONT_NC_REC). O valor do campo é a diferença entre as demais contribuições (a recolher) do PIS/PASEP do período e o total das contribuições que o contribuinte adicionou em decorrência do crédito presumido de PIS/PASEP do período anterior, que foi desconsiderado em virtude das operações de venda de soja ou farelo de soja, ou outros produtos da cadeia da soja, posteriormente caracterizadas como não tributadas, efetivando-se a revisão da conta gráfica do PIS/PASEP, a que se refere o art. 45-A, I, c, da Lei nº 10.637, de 2002, com a redação dada pelo art. 34 da Lei nº 11.051, de 2004.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CONT_NC_REC { get { return _VL_CONT_NC_REC; } set { _VL_CONT_NC_REC = value; } }
            private decimal _VL_TOT_CONT_CUM_PER;
            /// <summary>
            /// Valor total da Contribuição para o PIS/PASEP Apurado no Regime de Incidência Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CONT_CUM_PER { get { return _VL_TOT_CONT_CUM_PER; } set { _VL_TOT_CONT_CUM_PER = value; } }
            private decimal _VL_RET_CUM;
            /// <summary>
            /// Valor total contribuição para o PIS/PASEP Retido por Fonte no Período de Apuração – Regime de Incidência Cumulativa
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_RET_CUM { get { return _VL_RET_CUM; } set { _VL_RET_CUM = value; } }
            private decimal _VL_OUT_DED_CUM;
            /// <summary>
            /// Valor total dos Demais Valores e Deduções – Regime Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_OUT_DED_CUM { get { return _VL_OUT_DED_CUM; } set { _VL_OUT_DED_CUM = value; } }
            private decimal _VL_CONT_CUM_REC;
            /// <summary>
            /// Valor total da Contribuição para o PIS/PASEP Cumulativa a Recolher (= VL_TOT_CONT_CUM_PER - VL_RET_CUM – VL_OUT_DED_CUM
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CONT_CUM_REC { get { return _VL_CONT_CUM_REC; } set { _VL_CONT_CUM_REC = value; } }
            private decimal _VL_TOT_CONT_REC;
            /// <summary>
            /// Valor Total da Contribuição para o PIS/PASEP a Recolher (= VL_CONT_REC_CUM + VL_CONT_REC_NC)
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_TOT_CONT_REC { get { return _VL_TOT_CONT_REC; } set { _VL_TOT_CONT_REC = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M200 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("VL_TOT_CONT_NC_PER");
                    _string.Add("VL_TOT_CRED_DESC");
                    _string.Add("VL_TOT_CRED_DESC_ANT");
                    _string.Add("VL_TOT_CONT_NC_DEV");
                    _string.Add("VL_RET_NC");
                    _string.Add("VL_OUT_DED_NC");
                    _string.Add("VL_CONT_NC_REC");
                    _string.Add("VL_TOT_CONT_CUM_PER");
                    _string.Add("VL_RET_CUM");
                    _string.Add("VL_OUT_DED_CUM");
                    _string.Add("VL_CONT_CUM_REC");
                    _string.Add("VL_TOT_CONT_REC");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Contribuição para o PIS/Pasep do Período 
        /// </summary>
        public struct RM210
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M210"; } }
            private string _COD_CONT;
            /// <summary>
            /// Código da Contribuição Social Apurada no Período (vide tabela)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string COD_CONT { get { return _COD_CONT; } set { _COD_CONT = value; } }
            private decimal _VL_REC_BRT;
            /// <summary>
            /// Valor Total da Receita Bruta Auferida no Mês Correspondente à Respectiva Contribuição Social 
            ///   (Preenchimento: Os valores devem ser calculados com base nos Registros 0110, 0111, C100 e C130, 
            /// C170, C190, C300, C320, D100, D120, D190, F010, F120, F130, F150, F200, F210, 
            /// F560, F600, I030, I510, I610, N530, P150, 1010, 1020, 1100, 1200, 1300, 1500, 1020, 1700, 1800, 1900, 1600​,2110, 2130, 2170​)
            /// 
            /// Preenchimento pelos CST da Receita: 
            /// O valor deve ser calculado pela soma das receitas (Exceto aquelas que se referem a aliquotas diferenciadas, que serão informadas no campo VL_REC_DIFER, desde que sua descriminação não tenha sido informada em outro campo do M210) 
            /// 
            /// 50 -  Vendendas

            /// 51 –  Exportaca;

            /// 52 – A aliquota zero:;

            /// 53 – De Servicos, Vendas, Vendas c/ Suspensao, Vendas c/Isecoes, Vendas c/Recolh. Diferido, Vendas c/ ST;

            /// 54 – Imunes;

            /// 55 – C Isencao;

            /// 56 – C Suspensao

            /// 60 –Monofasico: Distribuidores e Varejistas;

            /// 61 – A Aliquota Zero;

            /// 62 – Captura Do Lei No 10.147 Art 1o as; I E X;

            /// 63 – Captura Do Lei No 10.147, Art 2o I, II, V  e VI;

            /// 64 – Captura do Lei no 10.147, Art 2o IV;

            /// 65 – De Non-Oil Petroleo, Quimica e Autopecas;

            /// 66 – C Suspensao;

            /// 67 – Outras Monofasicas - Revendedor Varejista;

            /// 70 – De Aquisicao Sem Direito a Creditos;

            /// 73 – De Aquisicao C Aliquota Zero;

            /// 74 – De Aquisicao C Suspensao;

            /// 75 – De Aquisicao Usadas Importacao(Revend Intermed);

            /// 99 – De Outras Operacoes.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_REC_BRT { get { return _VL_REC_BRT; } set { _VL_REC_BRT = value; } }
            private decimal _VL_BC_CONT;
            /// <summary>
            /// Base de Cálculo da Contribuição Social
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_CONT { get { return _VL_BC_CONT; } set { _VL_BC_CONT = value; } }
            private decimal _ALIQ_PIS;
            /// <summary>
            /// Alíquota da Contribuição Social – Percentual
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_PIS { get { return _ALIQ_PIS; } set { _ALIQ_PIS = value; } }
            private decimal _QUANT_BC_PIS;
            /// <summary>
            /// Quantidade – Base de Cálculo da Contribuição Social 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 3)]
            public decimal QUANT_BC_PIS { get { return _QUANT_BC_PIS; } set { _QUANT_BC_PIS = value; } }
            private string _ALIQ_PIS_QUANT;
            /// <summary>
            /// Alíquota da Contribuição Social – Em Reais por Quantidade de Produto 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 4)]
            public string ALIQ_PIS_QUANT { get { return _ALIQ_PIS_QUANT; } set { _ALIQ_PIS_QUANT = value; } }
            private string _VL_CONT_APUR;
            /// <summary>
            /// Valor da Contribuição Social Apurada
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_CONT_APUR { get { return _VL_CONT_APUR; } set { _VL_CONT_APUR = value; } }
            private decimal _VL_AJUS_ACRES;
            /// <summary>
            /// Ajustes de Acréscimo – Regime Cumulativo
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJUS_ACRES { get { return _VL_AJUS_ACRES; } set { _VL_AJUS_ACRES = value; } }
            private decimal _VL_AJUS_REDUC;
            /// <summary>
            /// Ajuste de Redução – Regime Cumulativo 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJUS_REDUC { get { return _VL_AJUS_REDUC; } set { _VL_AJUS_REDUC = value; } }
            private decimal _VL_CONT_DIFER;
            /// <summary>
            /// Contribuição a Recolher em Regime de Apuração Cumulativa Relativa a Débitos com Exigibilidade Suspensa de Períodos Anteriores Realizados no Período de Apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CONT_DIFER { get { return _VL_CONT_DIFER; } set { _VL_CONT_DIFER = value; } }
            private decimal _VL_CONT_DIFER_ANT;
            /// <summary>
            /// Contribuição em Regime de Apuração Cumulativa Relativa a Débitos com Exigibilidade Suspensa de Períodos Anteriores a Recolher no Período de Apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CONT_DIFER_ANT { get { return _VL_CONT_DIFER_ANT; } set { _VL_CONT_DIFER_ANT = value; } }
            private decimal _VL_CONT_PER;
            /// <summary>
            /// Valor da Contribuição para o PIS/PASEP Cumulativa no Período = (VL_CONT_APUR + VL_AJUS_ACRES – VL_AJUS_REDUC + VL_CONT_DIFER - VL_CONT_DIFER_ANT).
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CONT_PER { get { return _VL_CONT_PER; } set { _VL_CONT_PER = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M210 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CONT");
                    _string.Add("VL_REC_BRT");
                    _string.Add("VL_BC_CONT");
                    _string.Add("ALIQ_PIS");
                    _string.Add("QUANT_BC_PIS");
                    _string.Add("ALIQ_PIS_QUANT");
                    _string.Add("VL_CONT_APUR");
                    _string.Add("VL_AJUS_ACRES");
                    _string.Add("VL_AJUS_REDUC");
                    _string.Add("VL_CONT_DIFER");
                    _string.Add("VL_CONT_DIFER_ANT");
                    _string.Add("VL_CONT_PER");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento da Contribuição para o PIS/Pasep das Sociedades Cooperativas
        /// </summary>
        public struct RM211
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M211"; } }
            private int _IND_TIP_COOP;
            /// <summary>
            /// Indicador do Tipo de Sociedade Cooperativa:
            ///  01 – Operação com não associado;
            ///   02 – Instituições financeiras;
            ///   03 – Demais.	
            /// </summary>
            [RAttribute(FieldType.Numeric, 2, true)]
            public int IND_TIP_COOP { get { return _IND_TIP_COOP; } set { _IND_TIP_COOP = value; } }
            private decimal _VL_BC_CONT_ANT_EXC_COOP;
            /// <summary>
            /// Valor da Base de Cálculo da Contribuição Social Diminuída da Exclusão, no Período Anterior.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_CONT_ANT_EXC_COOP { get { return _VL_BC_CONT_ANT_EXC_COOP; } set { _VL_BC_CONT_ANT_EXC_COOP = value; } }
            private decimal _VL_EXC_COOP_GER;
            /// <summary>
            /// Valor da Exclusão da Base de Cálculo da Contribuição Social – Operações com Não Associados – Outras.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_EXC_COOP_GER { get { return _VL_EXC_COOP_GER; } set { _VL_EXC_COOP_GER = value; } }
            private decimal _VL_EXC_ESP_COOP;
            /// <summary>
            /// Valor da Exclusão da Base de Cálculo da Contribuição Social – Operações com Não Associados – Custo Não Repassado aos Associados.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_EXC_ESP_COOP { get { return _VL_EXC_ESP_COOP; } set { _VL_EXC_ESP_COOP = value; } }
            private decimal _VL_BC_CONT;
            /// <summary>
            /// Base de Cálculo da Contribuição Social, Diminuída da Exclusão.
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_CONT { get { return _VL_BC_CONT; } set { _VL_BC_CONT = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M211 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_TIP_COOP");
                    _string.Add("VL_BC_CONT_ANT_EXC_COOP");
                    _string.Add("VL_EXC_COOP_GER");
                    _string.Add("VL_EXC_ESP_COOP");
                    _string.Add("VL_BC_CONT");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento dos Ajustes para o Agregado – Tipo da Contribuição para o PIS/PASEP.
        /// </summary>
        public struct RM220
        {
            [RAttribute(FieldType.Alphanumeric, 4, false)]
            public string REG { get { return "M220"; } }
            private int _IND_AJ;
            /// <summary>
            /// Indicador do Tipo de Ajuste:
            ///  0 – Ajustes de Acréscimo;
            ///   1 – Ajustes de Redução.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public int IND_AJ { get { return _IND_AJ; } set { _IND_AJ = value; } }
            private decimal _VL_AJ;
            /// <summary>
            /// Valor do Ajuste
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public decimal VL_AJ { get { return _VL_AJ; } set { _VL_AJ = value; } }
            private string _COD_AJ;
            /// <summary>
            /// Código do Ajuste, Conforme o Tabela 4.3.8.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string COD_AJ { get { return _COD_AJ; } set { _COD_AJ = value; } }
            private string _NUM_DOC;
            /// <summary>
            /// Número do Documento de Arrecadação Utilizado para Reralizar o Ajuste (Preenchimento Obrigatório para o Tipo de Ajuste 1 no Campo <IND_AJ> e nos Casos Indicados na Tabela de Ajustes (Tabela 4.3.8)). Exemplos: Número do documento de arrecadação referente ao ajuste de redução (inclusive do domicílio bancário em que foi efetuado o pagamento); number do documento de arrecadação referente ao ajuste de acréscimo (inclusive do domicílio bancário em que foi efetuado o pagamento), referente ao estorno de compensação indevida; Número da DCOMP retificadora; etc.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string NUM_DOC { get { return _NUM_DOC; } set { _NUM_DOC = value; } }
            private string _DESCR_AJ;
            /// <summary>
            /// Descrição Resumida do Tipo de Ajuste ( Esse Campo Pode ser Informado, Preferencialmente, no Caso do Tipo de Ajuste Apresentar o Código “99” – Outros)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESCR_AJ { get { return _DESCR_AJ; } set { _DESCR_AJ = value; } }
            private DateTime _DT_REF;
            /// <summary>
            /// Data de Referência do Ajuste (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_REF { get { return _DT_REF; } set { _DT_REF = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M220 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("IND_AJ");
                    _string.Add("VL_AJ");
                    _string.Add("COD_AJ");
                    _string.Add("NUM_DOC");
                    _string.Add("DESCR_AJ");
                    _string.Add("DT_REF");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Informações Complementares sobre as Operações de Venda, com Geração de Crédito da empresa Vendedora
        /// </summary>
        public struct RM230
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M230"; } }
            private string _CNPJ;
            /// <summary>
            /// CNPJ da Empresa Adquirente
            /// </summary>
            [RAttribute(FieldType.Numeric, 14, true)]
            public string CNPJ { get { return _CNPJ; } set { _CNPJ = value; } }
            private decimal _VL_VEND;
            /// <summary>
            /// Valor das operações de venda com o CNPJ da Empresa Cliente
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_VEND { get { return _VL_VEND; } set { _VL_VEND = value; } }
            private string _VL_NAO_RECEB;
            /// <summary>
            /// Parcela dos recebimentos (fluxo de caixa) das operações de venda acima referidas, que ainda não ocorreram
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public string VL_NAO_RECEB { get { return _VL_NAO_RECEB; } set { _VL_NAO_RECEB = value; } }
            private string _VL_CONT_DIF;
            /// <summary>
            /// Parcela da Contribuição das Operações de Venda (regime cumulativo) Amparadas por Suspensão, Isenção, Alíquota zero e não Incidência, a Recolher no Período – (PER), em Decorrência da Venda Ter sido Suspensa ou Sofrido Alguma Incidência do Beneficio
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public string VL_CONT_DIF { get { return _VL_CONT_DIF; } set { _VL_CONT_DIF = value; } }
            private string _VL_CRED_DIF;
            /// <summary>
            /// Parcela do Crédito das “Operações com Direito a Crédito” (regime não-cumulativo), Vinculado à Receita de Venda Não-Recebida no Período
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public string VL_CRED_DIF { get { return _VL_CRED_DIF; } set { _VL_CRED_DIF = value; } }
            private string _COD_CRED;
            /// <summary>
            /// Código do Tipo do Crédito (NAT_BC_CRED)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string COD_CRED { get { return _COD_CRED; } set { _COD_CRED = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M230 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("CNPJ");
                    _string.Add("VL_VEND");
                    _string.Add("VL_NAO_RECEB");
                    _string.Add("VL_CONT_DIF");
                    _string.Add("VL_CRED_DIF");
                    _string.Add("COD_CRED");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Contribuição para o PIS/Pasep Contribuindo para o Período
        /// </summary>
        public struct RM300
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M300"; } }
            private string _COD_CONT;
            /// <summary>
            /// Código da Contribuição Social Apurada no Período (vide tabela)
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public string COD_CONT { get { return _COD_CONT; } set { _COD_CONT = value; } }
            private decimal _VL_CONT_APUR_DIFER;
            /// <summary>
            /// Parcela da Contribuição para o PIS/PASEP, a Recolher no Período, Decorrente de Diferimento
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_CONT_APUR_DIFER { get { return _VL_CONT_APUR_DIFER; } set { _VL_CONT_APUR_DIFER = value; } }
            private int _NAT_CRED_DESC;
            /// <summary>
            /// Código do Crédito Descontado do PIS/PASEP Cumulativo, a Recolher do Período, Decorrente de Diferimento
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public int NAT_CRED_DESC { get { return _NAT_CRED_DESC; } set { _NAT_CRED_DESC = value; } }
            private decimal _VL_CRED_DESC_DIFER;
            /// <summary>
            /// Parcela do PIS/PASEP Cumulativo a Recolher no Período, Vinculada a Receitas não Recebidas num Determinado Período de Apuração, mas Apurada em Períodos Anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_CRED_DESC_DIFER { get { return _VL_CRED_DESC_DIFER; } set { _VL_CRED_DESC_DIFER = value; } }
            private decimal _VL_CONT_DIFER_ANT;
            /// <summary>
            /// Parcela da Contribuição para o PIS/PASEP Cumulativo a Recolher no Período, Vinculada a Receitas não Recebidas num Determinado Período de Apuração, mas Apurada em Períodos Anteriores
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_CONT_DIFER_ANT { get { return _VL_CONT_DIFER_ANT; } set { _VL_CONT_DIFER_ANT = value; } }
            private DateTime _PER_APUR;
            /// <summary>
            /// Período de Apuração do PIS/PASEP e Cofins Não-Cumulativos Aos Quais se Refere o Respectivo Ajuste no Campo VL_AJUS_ACRES (Adotar “mmmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 6, true)]
            public DateTime PER_APUR { get { return _PER_APUR; } set { _PER_APUR = value; } }
            private DateTime _DT_RECEB;
            /// <summary>
            /// Data da Efetiva Ocorrência – Recebimento da Receita (Adotar “ddmmaaaa”)
            /// </summary>
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_RECEB { get { return _DT_RECEB; } set { _DT_RECEB = value; } }


            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M300 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("COD_CONT");
                    _string.Add("VL_CONT_APUR_DIFER");
                    _string.Add("NAT_CRED_DESC");
                    _string.Add("VL_CRED_DESC_DIFER");
                    _string.Add("VL_CONT_DIFER_ANT");
                    _string.Add("PER_APUR");
                    _string.Add("DT_RECEB");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Contribuição para o PIS/PASEP – Folha de Salários.
        /// </summary>
        public struct RM350
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M350"; } }
            private decimal _VL_TOT_FOL;
            /// <summary>
            /// Valor total da Contribuição para o PIS e/ou Pasep – Funrural (folha de salários) correspondente ao período de apuração
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_TOT_FOL { get { return _VL_TOT_FOL; } set { _VL_TOT_FOL = value; } }
            private decimal _VL_EXC_BC;
            /// <summary>
            /// Valor da exclusão da BC da Contribuição para o PIS e/ou Pasep – Funrural
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_EXC_BC { get { return _VL_EXC_BC; } set { _VL_EXC_BC = value; } }
            private decimal _VL_TOT_BC;
            /// <summary>
            /// Valor da Base de Cálculo da Contribuição para o PIS e/ou Pasep – Funrural 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_TOT_BC { get { return _VL_TOT_BC; } set { _VL_TOT_BC = value; } }
            private decimal _ALIQ_PIS_FOL;
            /// <summary>
            /// Alíquota da Contribuição PIS e/ou Pasep – Funrural.
            /// </summary>
            [RAttribute(FieldType.Numeric, 6, false, 2)]
            public decimal ALIQ_PIS_FOL { get { return _ALIQ_PIS_FOL; } set { _ALIQ_PIS_FOL = value; } }
            private decimal _VL_TOT_CONT_FOL;
            /// <summary>
            /// Valor total da Contribuição para o PIS e/ou Pasep – Funrural 
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public decimal VL_TOT_CONT_FOL { get { return _VL_TOT_CONT_FOL; } set { _VL_TOT_CONT_FOL = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M350 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("VL_TOT_FOL");
                    _string.Add("VL_EXC_BC");
                    _string.Add("VL_TOT_BC");
                    _string.Add("ALIQ_PIS_FOL");
                    _string.Add("VL_TOT_CONT_FOL");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Receitas não Alcançadas pela Contribuição – Por Código de Situação Tributária – CST
        /// </summary>
        public struct RM400
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M400"; } }
            private string _CST_PIS;
            /// <summary>
            /// Código da Situação Tributária referente às Contribuições, conforme a Tabela 4.3.3 da PIS/ Cofins.
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public string CST_PIS { get { return _CST_PIS; } set { _CST_PIS = value; } }
            private string _VL_TOT_REC;
            /// <summary>
            /// Valor Total da Receita Auferida, Agrupada por CST
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_TOT_REC { get { return _VL_TOT_REC; } set { _VL_TOT_REC = value; } }
            private string _COD_CTA;
            /// <summary>
            /// Código da Conta Analítica Contábil Debitada/Creditada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }
            private string _DESC_COMPL;
            /// <summary>
            /// Descrição Complementar da Receita Informada 
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESC_COMPL { get { return _DESC_COMPL; } set { _DESC_COMPL = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M400 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("CST_PIS");
                    _string.Add("VL_TOT_REC");
                    _string.Add("COD_CTA");
                    _string.Add("DESC_COMPL");

                    return _string.ToString();
                }
            }
        }
        /// <summary>
        /// Detalhamento das Receitas Não Alcançadas pela Contribuição. 
        /// </summary>
        public struct RM410
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M410"; } }
            private string _NAT_REC;
            /// <summary>
            /// Código de Classificação do Tipo de Receita
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 3, true)]
            public string NAT_REC { get { return _NAT_REC; } set { _NAT_REC = value; } }
            private string _VL_REC;
            /// <summary>
            /// Valor da Receita Detalhada pelo Tipo de Receita (COD_NAT_REC).
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public string VL_REC { get { return _VL_REC; } set { _VL_REC = value; } }
            private string _COD_CTA;
            /// <summary>
            /// Código da Conta Analítica Contábil Debitada/Creditada
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }
            private string _DESC_COMPL;
            /// <summary>
            /// Descrição Complementar da Receita Informada 
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public string DESC_COMPL { get { return _DESC_COMPL; } set { _DESC_COMPL = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The field order follows the M410 layout. Reordering these calls moves values into
            /// the wrong columns.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("NAT_REC");
                    _string.Add("VL_REC");
                    _string.Add("COD_CTA");
                    _string.Add("DESC_COMPL");

                    return _string.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Encerramento do Bloco M
        /// </summary>
        public struct RM990
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "M990"; } }

            /// <summary>
            /// The field is nullable, so an M990 built without going through RM990DAO carries no
            /// count at all.
            /// </summary>
            private int? _QTD_LIN_M;
            /// <summary>
            /// Quantidade Total de Linhas do Bloco M
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public int? QTD_LIN_M { get { return _QTD_LIN_M; } set { _QTD_LIN_M = value; } }

            #region GERAL
            public int FK { get; set; }
            public int PK { get; set; }
            #endregion

            /// <summary>
            /// The closing line carries only REG and the line count.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _string = new ArquivoDigital(this);

                    _string.Add("REG");
                    _string.Add("QTD_LIN_M");

                    return _string.ToString();
                }
            }
        }
        #endregion
    }
}
