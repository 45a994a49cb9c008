using model;
using Draberix.Models;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        ///<summary>
        /// Itens do Documento Consolidados
        /// Nível Hierárquico - 3
        /// Ocorrência - 100:N
        ///</summary>
        public partial struct RC500
        {
            /// <summary>
            /// Campo 2 - COD_MOD - Char - 2 - O
            /// Código da tabela 4.1.1
            /// </summary>
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD { get { return _COD_MOD; } set { _COD_MOD = value; } }

            /// <summary>
            /// Campo 3 - COD_SIT - Num - 2 - O
            /// Código da situação do documento fiscal conforme Tabela 4.1.2
            /// </summary>
            [R(FieldType.Numeric, 2, true)]
            public string COD_SIT { get { return _COD_SIT; } set { _COD_SIT = value; } }

            /// <summary>
            /// Campo 4 - SER - Char - 4 - N
            /// Série do documento fiscal
            /// </summary>
            [R(FieldType.Alphanumeric, 4, false)]
            public string SER { get { return _SER; } set { _SER = value; } }

            /// <summary>
            /// Campo 5 - SUB - Num - 3 - N
            /// Preenchimento: Informar a subsérie do documento fiscal.
            /// Validação: Se preenchido, deve ser composto por caracteres numéricos.
            /// Observação: Serão admitidas subséries constituídas por número > 999 na hipótese de já constarem como tal em documentos fiscais autorizados.
            /// </summary>
            [R(FieldType.Numeric, 3, false)]
            public string SUB { get { return _SUB; } set { _SUB = value; } }

            /// <summary>
            /// Campo 6 - NUM_DOC - Num - - (9) - O
            /// Preenchimento: Informar o número do documento fiscal, de 000000001 a 999999999.
            /// Validação: Deve ser composto por caracteres numéricos.
            /// </summary>
            [R(FieldType.Numeric, 9, false)]
            public string NUM_DOC { get { return _NUM_DOC; } set { _NUM_DOC = value; } }

            /// <summary>
            /// Campo 7 - DT_DOC - Val - - O
            /// Preenchimento: Informar a Data de emissão do documento.
            /// Validação: Deve ser uma data válida, no formato DDMMAAAA; não pode ser maior que a data do final da atividade comercial e, se existir em SPED anterior, deve ser igual à informada naquele SPED
            /// </summary>
            [R(FieldType.Numeric, 8, true)]
            public System.DateTime DT_DOC { get { return _DT_DOC; } set { _DT_DOC = value; } }

            /// <summary>
            /// Campo 8 - DT_ENT - Val - - O (v.3.0.2) N (v.3.0.1)
            /// Preenchimento: Informar a Data de entrada, no formato DDMMAAAA, nos documentos recebidos.
            /// Validação: Se preenchido deve ser uma data válida e maior ou igual ao campo DT_DOC; em caso do registro 0001, campo 02, igual a "0", é somente obrigatória para as operações de entrada.
            /// </summary>
            [R(FieldType.Numeric, 8, true)]
            public System.DateTime? DT_ENT { get { return _DT_ENT; } set { _DT_ENT = value; } }

            /// <summary>
            /// Campo 9 - VL_DOC - valor - - O
            /// Preenchimento: Informar o valor total do documento (inclui tributos ICMS e IPI, despesas acessórias). Se o documento fiscal para o qual está sendo informada a consolidação for uma NF-e (COD_MOD = 55), este deverá ter o mesmo valor do campo VL_NF sem descontos, do registro D100 da EFD ICMS/IPI. Se o documento fiscal para o qual está sendo informada a consolidação for um CTe (COD_MOD = 57), este campo deverá ter o mesmo valor do campo VL_TPREST, do documento CTe/CTe OS, registro D100.
            /// Validação: Deve ser composto por caracteres numéricos.
            /// Se COD_MOD = "55", deve ser igual a VL_NF, sem descontos, do registro D100.
            /// Se COD_MOD = "57", deve ser igual a VL_TPREST, no registro D100.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_DOC { get { return _VL_DOC; } set { _VL_DOC = value; } }

            /// <summary>
            /// Campo 10 - VL_ICMS - valor - - N
            /// Preenchimento: Informar o Valor total do ICMS. Se o documento fiscal para o qual está sendo informada a consolidação for uma NF-e (COD_MOD = 55), este deverá ter o mesmo valor do campo VL_ICMS do registro C100 da EFD ICMS/IPI. Se o documento fiscal para o qual está sendo informada a consolidação for um CTe (COD_MOD = 57), este campo deverá ter o mesmo valor do campo VL_ICMS do documento CTe/CTe OS, registro D100.
            /// Validação: Deve ser composto por caracteres numéricos.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS { get { return _VL_ICMS; } set { _VL_ICMS = value; } }

            /// <summary>
            /// Campo 11 - COD_INF - Char - 6 - O
            /// Preenchimento: Informar o código da informação complementar da situação do documento fiscal fornecida pelo SEFAZ, conforme Tabela 4.9.1, códigos 000001 a 899999. Quando não houver informação a declarar, informar 000001 (situação do documento normal) ou o código da situação do documento.
            /// Validação: O campo deve ter um dos valores da Tabela 4.9.1.
            /// Observação: Este campo é de uso facultativo dos contribuintes no período de transição e dos fiscos estaduais após o encerramento desse período, e de uso obrigatório para a RFB.
            /// </summary>
            [R(FieldType.Alphanumeric, 6, false)]
            public string COD_INF { get { return _COD_INF; } set { _COD_INF = value; } }

            /// <summary>
            /// Campo 12 - VL_PIS - valor - - N
            /// Preenchimento: Informar o valor do PIS/PASEP pago em nome do declarante. Se o documento fiscal para o qual está sendo informada a consolidação for uma NF-e (COD_MOD = 55), este deverá ter o mesmo valor do campo VL_PIS do registro C170 da EFD ICMS/IPI. Se o documento fiscal para o qual está sendo informada a consolidação for um CTe (COD_MOD = 57), este campo deverá ter o mesmo valor do campo VL_PIS do documento CTe/CTe OS, registro D100.
            /// Validação: Deve ser composto por caracteres numéricos.
            /// Se COD_MOD = "55", deve ser igual ao campo VL_PIS do registro C170.
            /// Se COD_MOD = "57", deve ser igual ao campo VL_PIS no registro D100.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS { get { return _VL_PIS; } set { _VL_PIS = value; } }

            /// <summary>
            /// Campo 13 - VL_COFINS - valor - - N
            /// Preenchimento: Informar o valor da COFINS pago em nome do declarante. Se o documento fiscal para o qual está sendo informada a consolidação for uma NF-e (COD_MOD = 55), este deverá ter o mesmo valor do campo VL_COFINS do registro C170 da EFD ICMS/IPI. Se o documento fiscal para o qual está sendo informada a consolidação for um CTe (COD_MOD = 57), este campo deverá ter o mesmo valor do campo VL_COFINS do documento CTe/CTe OS, registro D100.
            /// Validação: Deve ser composto por caracteres numéricos
            /// Se COD_MOD = "55", deve ser igual ao campo VL_COFINS do registro C170.
            /// Se COD_MOD = "57", deve ser igual ao campo VL_COFINS no registro D100.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS { get { return _VL_COFINS; } set { _VL_COFINS = value; } }

            /// <summary>
            /// Builds one line of the file for this record. The fields appear in the order of the
            /// Add calls below, not in the order the properties are declared. Reordering, adding or
            /// dropping a call changes the column layout of the C500 line.
            /// </summary>
            public string LINHA
            {
                get
                {
                    // A new builder is made on every read of LINHA. The line always reflects the
                    // current field values, and nothing is cached between reads.
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    // Each name passed to Add is a plain string, so the compiler does not check
                    // it. If a property is renamed, the matching string here must be renamed too.
                    registro.Add("COD_PART");
                    registro.Add("COD_MOD");
                    registro.Add("COD_SIT");
                    registro.Add("SER");
                    registro.Add("SUB");
                    registro.Add("NUM_DOC");
                    registro.Add("DT_DOC");
                    registro.Add("DT_ENT");
                    registro.Add("VL_DOC");
                    registro.Add("VL_ICMS");
                    registro.Add("COD_INF");

                    // VL_PIS and VL_COFINS must stay the last two columns of C500, after COD_INF.
                    registro.Add("VL_PIS");
                    registro.Add("VL_COFINS");

                    // The finished line comes from ArquivoDigital.ToString. This getter does no
                    // formatting of its own.
                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens do Documento Consolidados
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N/A
        ///</summary>
        public struct RC501
        {
            /// <summary>
            /// Código da tabela 4.3.6 - Códigos de Situação Tributária (CST) do PIS/PASEP
            /// </summary>
            private string _CST_PIS;
            /// <summary>
            /// REG is read-only and fixed to "C501". It is added first in LINHA, so every C501 line
            /// starts with this code.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C501"; } }
            /// <summary>
            /// FK and PK carry no R attribute and are never passed to Add. They link records in
            /// memory and are never written to the file.
            /// </summary>
            public int FK { set; get; }
            public int PK { set; get; }
            /// <summary>
            /// CST_PIS is a string so that a leading zero in a two-digit code is kept as given.
            /// </summary>
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS { get { return _CST_PIS; } set { _CST_PIS = value; } }

            /// <summary>
            /// Valor dos itens
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get { return _VL_ITEM; } set { _VL_ITEM = value; } }

            /// <summary>
            /// Código da tabela 4.3.7 - Natureza da Base de Cálculo do Crédito
            /// </summary>
            private string _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED { get { return _NAT_BC_CRED; } set { _NAT_BC_CRED = value; } }

            /// <summary>
            /// Valor da Base de Calculo do PIS
            /// </summary>
            private decimal _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get { return _VL_BC_PIS; } set { _VL_BC_PIS = value; } }

            /// <summary>
            /// Aliquota do PIS
            /// </summary>
            private decimal _ALIQ_PIS;
            /// <summary>
            /// Rates are marked with four decimal places and a size of 8. Amounts use two decimal
            /// places and a size of -1. Keep this split when adding value fields.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_PIS { get { return _ALIQ_PIS; } set { _ALIQ_PIS = value; } }

            /// <summary>
            /// Valor do PIS
            /// </summary>
            private decimal _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_PIS { get { return _VL_PIS; } set { _VL_PIS = value; } }

            /// <summary>
            /// Codigo da Conta Analiítica
            /// </summary>
            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }

            /// <summary>
            /// The C501 line has the column order REG, CST_PIS, VL_ITEM, NAT_BC_CRED, VL_BC_PIS,
            /// ALIQ_PIS, VL_PIS, COD_CTA.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    // NAT_BC_CRED comes between VL_ITEM and VL_BC_PIS. Moving it would shift every
                    // later column.
                    registro.Add("CST_PIS");
                    registro.Add("VL_ITEM");
                    registro.Add("NAT_BC_CRED");
                    registro.Add("VL_BC_PIS");
                    registro.Add("ALIQ_PIS");
                    registro.Add("VL_PIS");
                    registro.Add("COD_CTA");

                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens do Documento Consolidados
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N/A
        ///</summary>
        public struct RC505
        {
            /// <summary>
            /// Código da tabela 4.3.6 - Códigos de Situação Tributária (CST) da COFINS
            /// </summary>
            private string _CST_COFINS;
            /// <summary>
            /// REG is fixed to "C505". Apart from the COFINS field names, this struct mirrors C501
            /// column for column.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C505"; } }
            /// <summary>
            /// Like C501, FK and PK are never written to the line.
            /// </summary>
            public int FK { set; get; }
            public int PK { set; get; }
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS { get { return _CST_COFINS; } set { _CST_COFINS = value; } }

            /// <summary>
            /// Valor dos itens
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get { return _VL_ITEM; } set { _VL_ITEM = value; } }

            /// <summary>
            /// Código da tabela 4.3.7 - Natureza da Base de Cálculo do Crédito
            /// </summary>
            private string _NAT_BC_CRED;
            [R(FieldType.Alphanumeric, 2, true)]
            public string NAT_BC_CRED { get { return _NAT_BC_CRED; } set { _NAT_BC_CRED = value; } }

            /// <summary>
            /// Valor da Base de Calculo do COFINS
            /// </summary>
            private decimal _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_COFINS { get { return _VL_BC_COFINS; } set { _VL_BC_COFINS = value; } }

            /// <summary>
            /// Aliquota do COFINS
            /// </summary>
            private decimal _ALIQ_COFINS;
            /// <summary>
            /// The COFINS rate uses four decimal places, the same as ALIQ_PIS in C501.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_COFINS { get { return _ALIQ_COFINS; } set { _ALIQ_COFINS = value; } }

            /// <summary>
            /// Valor do COFINS
            /// </summary>
            private decimal _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get { return _VL_COFINS; } set { _VL_COFINS = value; } }

            /// <summary>
            /// Codigo da Conta Analiítica
            /// </summary>
            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }

            /// <summary>
            /// The C505 line has the column order REG, CST_COFINS, VL_ITEM, NAT_BC_CRED,
            /// VL_BC_COFINS, ALIQ_COFINS, VL_COFINS, COD_CTA.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("CST_COFINS");
                    registro.Add("VL_ITEM");
                    registro.Add("NAT_BC_CRED");
                    registro.Add("VL_BC_COFINS");
                    registro.Add("ALIQ_COFINS");
                    registro.Add("VL_COFINS");
                    registro.Add("COD_CTA");

                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens do Documento Consolidados
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N
        ///</summary>
        public struct RC509
        {
            /// <summary>
            /// Número do processo administrativo ou judicial
            /// </summary>
            private string _NUM_PROC;
            /// <summary>
            /// REG is fixed to "C509". This record only carries a process reference.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C509"; } }
            public int FK { set; get; }
            public int PK { set; get; }
            /// <summary>
            /// NUM_PROC is not marked as required.
            /// </summary>
            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC { get { return _NUM_PROC; } set { _NUM_PROC = value; } }

            /// <summary>
            /// Indicador de origem do processo:
            /// 1 - Justiça Federal
            /// 3 - Secretaria da Receita Federal do Brasil
            /// </summary>
            private string _IND_PROC;
            /// <summary>
            /// IND_PROC holds a single character. Per the comment above, 1 or 3 are the listed
            /// origins.
            /// </summary>
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC { get { return _IND_PROC; } set { _IND_PROC = value; } }

            /// <summary>
            /// The C509 line has two fields after REG, in the order NUM_PROC then IND_PROC.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("NUM_PROC");
                    registro.Add("IND_PROC");

                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Documento Fiscal Consolidado (CF-es, NF-es, NFC-es e CT-es)
        /// Nível Hierárquico - 3
        /// Ocorrência - 20:N
        ///</summary>
        public struct RC600
        {
            /// <summary>
            /// Modelo do documento 1B, 2D, 2E, 3B, 04, 55, 57, 06, 21, 22, 28, 29, 18, 24, 25, 11, 59, 60, code "60"
            /// </summary>
            private string _COD_MOD;
            /// <summary>
            /// COD_MOD is kept as a string because model codes such as "04" or "06" have a leading
            /// zero, and others such as "1B" or "2D" contain letters.
            /// </summary>
            [R(FieldType.Alphanumeric, 2, true)]
            public string COD_MOD { get { return _COD_MOD; } set { _COD_MOD = value; } }

            /// <summary>
            /// Código do Município do Fornecimento
            /// </summary>
            private string _COD_MUN;
            /// <summary>
            /// COD_MUN is a seven-position numeric field and is required.
            /// </summary>
            [R(FieldType.Numeric, 7, true)]
            public string COD_MUN { get { return _COD_MUN; } set { _COD_MUN = value; } }

            /// <summary>
            /// Série do documento fiscal
            /// </summary>
            private string _SER;
            [R(FieldType.Alphanumeric, 4, false)]
            public string SER { get { return _SER; } set { _SER = value; } }

            /// <summary>
            /// Subsérie do documento fiscal
            /// </summary>
            private string _SUB;
            [R(FieldType.Numeric, 3, false)]
            public string SUB { get { return _SUB; } set { _SUB = value; } }

            /// <summary>
            /// Código do consumidor 5-Comercial, 6-Industrial, 7-Residencial, 8-poder público, 9-Iluminação pública, 10- Serviço público, 99-Outros.
            /// </summary>
            private string _COD_CONS;
            [R(FieldType.Numeric, 2, true)]
            public string COD_CONS { get { return _COD_CONS; } set { _COD_CONS = value; } }

            /// <summary>
            /// Quantidade de documentos consolidados (NF Cupom Fiscal)
            /// </summary>
            private decimal _QTD_CONS;
            /// <summary>
            /// QTD_CONS has only a field type in its attribute, with no size or decimal places
            /// given. Its formatting rests entirely on ArquivoDigital's defaults for that case.
            /// </summary>
            [R(FieldType.Numeric)]
            public decimal QTD_CONS { get { return _QTD_CONS; } set { _QTD_CONS = value; } }

            /// <summary>
            /// Número de documentos cancelados no dia (NF Cupom Fiscal)
            /// </summary>
            private decimal? _QTD_CANC;
            /// <summary>
            /// QTD_CANC is nullable, unlike QTD_CONS, so it can be left unset when there were no
            /// cancellations to report.
            /// </summary>
            [R(FieldType.Numeric)]
            public decimal? QTD_CANC { get { return _QTD_CANC; } set { _QTD_CANC = value; } }

            /// <summary>
            /// Campo 10 - DT_DOC - Num - 8 - O
            /// Preenchimento: Informar a Data de referência no formato DDMMAAAA.
            /// Observações: Data refere-se ao período em que os documentos foram consolidados. O sistema deve validar se o registro E001 do Bloco E está
            /// aberto a partir da data do documento informado.
            /// </summary>
            private System.DateTime _DT_DOC;
            /// <summary>
            /// DT_DOC is a DateTime but is marked numeric with size 8, matching the DDMMAAAA layout
            /// in the field's comment.
            /// </summary>
            [R(FieldType.Numeric, 8, true)]
            public System.DateTime DT_DOC { get { return _DT_DOC; } set { _DT_DOC = value; } }

            /// <summary>
            /// Valor total dos documentos
            /// Campo 11 - VL_DOC - Val - - O
            /// Preenchimento: Informar o valor total dos documentos consolidados.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// Observação: Este campo deve ser igual à somatória dos campos VL_ITEM dos registros C601 ou C605, conforme o caso.
            /// </summary>
            private decimal _VL_DOC;
            /// <summary>
            /// Per the field's comment, VL_DOC must equal the sum of VL_ITEM over the child C601 or
            /// C605 records. Nothing in this struct enforces that.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_DOC { get { return _VL_DOC; } set { _VL_DOC = value; } }

            /// <summary>
            /// Valor acumulado dos descontos
            /// </summary>
            private decimal? _VL_DESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC { get { return _VL_DESC; } set { _VL_DESC = value; } }

            /// <summary>
            /// Consumo, em unidade de medida definida na Tabela informada no campo 7 do Registro 0000 (campo UNID_MED desse Registro)
            /// </summary>
            private string _CONS;
            /// <summary>
            /// CONS is a string, not a decimal, even though its attribute marks it numeric.
            /// Whatever text is stored is what the builder receives.
            /// </summary>
            [R(FieldType.Numeric)]
            public string CONS { get { return _CONS; } set { _CONS = value; } }

            /// <summary>
            /// Campo 13 - VL_FORN - Val - - O (Códigos 02 e 03, 01 a 03 e 01 a 04 da Tabela 4.3.10)
            /// Preenchimento: Informar o valor acumulado do fornecimento no caso do COD_CLAS: 01, 02, 03, 04 ou 05; da Tabela 4.3.1.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_FORN;
            /// <summary>
            /// Most C600 amounts are nullable decimals. VL_DOC, VL_PIS and VL_COFINS are the
            /// non-nullable ones, so they always carry a value.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_FORN { get { return _VL_FORN; } set { _VL_FORN = value; } }

            /// <summary>
            /// Campo 14 - VL_SERV_NT - Val - - O (Códigos de 02 e 05 da Tabela 4.3.1 e códigos 06, 07 ou 08 da Tabela 4.3.10)
            /// Preenchimento: Informar o valor acumulado de serviços não-tributados pelo ICMS, em caso de fornecimento de água canalizada.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_SERV_NT;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_SERV_NT { get { return _VL_SERV_NT; } set { _VL_SERV_NT = value; } }

            /// <summary>
            /// Campo 15 - VL_TERC - Val - - O (Códigos de 02 a 05 da Tabela 4.3.1 e códigos de 09 a 13 da Tabela 4.3.10)
            /// Preenchimento: Informar o montante acumulado dos serviços prestados por terceiros que não serão debitados ao usuário.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_TERC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_TERC { get { return _VL_TERC; } set { _VL_TERC = value; } }

            /// <summary>
            /// Valor acumulado despesas acessórias
            /// </summary>
            private decimal? _VL_DA;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DA { get { return _VL_DA; } set { _VL_DA = value; } }

            /// <summary>
            /// Campo 17 - VL_BC_ICMS - Val - - O
            /// Preenchimento: Informar o valor acumulado da base de cálculo do ICMS.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_BC_ICMS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS { get { return _VL_BC_ICMS; } set { _VL_BC_ICMS = value; } }

            /// <summary>
            /// Campo 18 - VL_ICMS - Val - - O
            /// Preenchimento: Informar o montante acumulado do ICMS.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_ICMS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS { get { return _VL_ICMS; } set { _VL_ICMS = value; } }

            /// <summary>
            /// Campo 19 - VL_BC_ICMS_ST - Val - - O
            /// Preenchimento: Informar o valor acumulado da base de cálculo do ICMS devido por substituição tributária.
            /// Validação: O campo deve ser maior ou igual a zero.
            /// </summary>
            private decimal? _VL_BC_ICMS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_BC_ICMS_ST { get { return _VL_BC_ICMS_ST; } set { _VL_BC_ICMS_ST = value; } }

            /// <summary>
            /// Campo 20 - VL_ICMS_ST - Val - - O
            /// Preenchimento: Informar o montante acumulado do ICMS devido por substituição tributária.
            /// </summary>
            private decimal? _VL_ICMS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS_ST { get { return _VL_ICMS_ST; } set { _VL_ICMS_ST = value; } }

            /// <summary>
            /// Valor total do PIS
            /// </summary>
            private decimal _VL_PIS;
            /// <summary>
            /// VL_PIS and VL_COFINS here are non-nullable. An unset value is 0, not empty.
            /// </summary>
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_PIS { get { return _VL_PIS; } set { _VL_PIS = value; } }

            /// <summary>
            /// Valor total do COFINS
            /// </summary>
            private decimal _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get { return _VL_COFINS; } set { _VL_COFINS = value; } }

            /// <summary>
            /// REG is declared after the other fields, but LINHA adds it first. Declaration order
            /// has no effect on the output.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C600"; } }
            public int FK { set; get; }
            public int PK { set; get; }

            /// <summary>
            /// The C600 line has 21 columns: REG followed by 20 fields, from COD_MOD through
            /// VL_COFINS, in the order below.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("COD_MOD");
                    registro.Add("COD_MUN");
                    registro.Add("SER");
                    registro.Add("SUB");
                    registro.Add("COD_CONS");
                    registro.Add("QTD_CONS");
                    // QTD_CANC follows QTD_CONS and comes before DT_DOC.
                    registro.Add("QTD_CANC");
                    registro.Add("DT_DOC");
                    registro.Add("VL_DOC");
                    registro.Add("VL_DESC");
                    // CONS sits between VL_DESC and VL_FORN.
                    registro.Add("CONS");
                    registro.Add("VL_FORN");
                    registro.Add("VL_SERV_NT");
                    registro.Add("VL_TERC");
                    registro.Add("VL_DA");
                    registro.Add("VL_BC_ICMS");
                    registro.Add("VL_ICMS");
                    registro.Add("VL_BC_ICMS_ST");
                    registro.Add("VL_ICMS_ST");
                    // The PIS and COFINS totals close the C600 line, after the ICMS ST values.
                    registro.Add("VL_PIS");
                    registro.Add("VL_COFINS");

                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens das NFCE Consolidadas
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N
        ///</summary>
        public struct RC601
        {
            /// <summary>
            /// Código da Tabela CST
            /// </summary>
            private string _CST_PIS;
            /// <summary>
            /// REG is fixed to "C601". Unlike C501, this record has no NAT_BC_CRED field, so its
            /// line is one column shorter.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C601"; } }
            /// <summary>
            /// FK and PK are never written to the line.
            /// </summary>
            public int FK { set; get; }
            public int PK { set; get; }
            /// <summary>
            /// Código da tabela 4.3.6 - Códigos de Situação Tributária (CST) do PIS/PASEP
            /// </summary>
            [R(FieldType.Numeric, 2, true)]
            public string CST_PIS { get { return _CST_PIS; } set { _CST_PIS = value; } }

            /// <summary>
            /// Valor do itens
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get { return _VL_ITEM; } set { _VL_ITEM = value; } }

            /// <summary>
            /// Valor da Base de Calculo do PIS
            /// </summary>
            private decimal _VL_BC_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_PIS { get { return _VL_BC_PIS; } set { _VL_BC_PIS = value; } }

            /// <summary>
            /// Aliquota do PIS
            /// </summary>
            private decimal _ALIQ_PIS;
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_PIS { get { return _ALIQ_PIS; } set { _ALIQ_PIS = value; } }

            /// <summary>
            /// Valor do PIS
            /// </summary>
            private decimal _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_PIS { get { return _VL_PIS; } set { _VL_PIS = value; } }

            /// <summary>
            /// Codigo da Conta Analiítica
            /// </summary>
            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }

            /// <summary>
            /// The C601 line has the column order REG, CST_PIS, VL_ITEM, VL_BC_PIS, ALIQ_PIS,
            /// VL_PIS, COD_CTA.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("CST_PIS");
                    registro.Add("VL_ITEM");
                    registro.Add("VL_BC_PIS");
                    registro.Add("ALIQ_PIS");
                    registro.Add("VL_PIS");
                    registro.Add("COD_CTA");
                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens das NFCE Consolidadas
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N
        ///</summary>
        public struct RC605
        {
            /// <summary>
            /// Código da Tabela CST
            /// </summary>
            private string _CST_COFINS;
            /// <summary>
            /// REG is fixed to "C605". This struct mirrors C601 for COFINS, and it also has no
            /// NAT_BC_CRED.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C605"; } }
            public int FK { set; get; }
            public int PK { set; get; }
            /// <summary>
            /// Código da tabela 4.3.6 - Códigos de Situação Tributária (CST) do COFINS
            /// </summary>
            [R(FieldType.Numeric, 2, true)]
            public string CST_COFINS { get { return _CST_COFINS; } set { _CST_COFINS = value; } }

            /// <summary>
            /// Valor do itens
            /// </summary>
            private decimal _VL_ITEM;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_ITEM { get { return _VL_ITEM; } set { _VL_ITEM = value; } }

            /// <summary>
            /// Valor da Base de Calculo do COFINS
            /// </summary>
            private decimal _VL_BC_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_BC_COFINS { get { return _VL_BC_COFINS; } set { _VL_BC_COFINS = value; } }

            /// <summary>
            /// Aliquota do COFINS
            /// </summary>
            private decimal _ALIQ_COFINS;
            /// <summary>
            /// The COFINS rate uses four decimal places, like the other rate fields.
            /// </summary>
            [R(FieldType.Numeric, 8, false, 4)]
            public decimal ALIQ_COFINS { get { return _ALIQ_COFINS; } set { _ALIQ_COFINS = value; } }

            /// <summary>
            /// Valor do COFINS
            /// </summary>
            private decimal _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_COFINS { get { return _VL_COFINS; } set { _VL_COFINS = value; } }

            /// <summary>
            /// Codigo da Conta Analiítica
            /// </summary>
            private string _COD_CTA;
            [R(FieldType.Alphanumeric, 60, false)]
            public string COD_CTA { get { return _COD_CTA; } set { _COD_CTA = value; } }

            /// <summary>
            /// The C605 line has the column order REG, CST_COFINS, VL_ITEM, VL_BC_COFINS,
            /// ALIQ_COFINS, VL_COFINS, COD_CTA.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("CST_COFINS");
                    registro.Add("VL_ITEM");
                    registro.Add("VL_BC_COFINS");
                    registro.Add("ALIQ_COFINS");
                    registro.Add("VL_COFINS");
                    registro.Add("COD_CTA");

                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// Itens das NFCE Consolidadas
        /// Nível Hierárquico - 4
        /// Ocorrência - 100:N
        ///</summary>
        public struct RC609
        {
            /// <summary>
            /// Número do processo administrativo ou judicial
            /// </summary>
            private string _NUM_PROC;
            /// <summary>
            /// REG is fixed to "C609". Its layout is the same as C509.
            /// </summary>
            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C609"; } }
            public int FK { set; get; }
            public int PK { set; get; }

            [R(FieldType.Alphanumeric, 20, false)]
            public string NUM_PROC { get { return _NUM_PROC; } set { _NUM_PROC = value; } }

            /// <summary>
            /// Indicador de origem do processo:
            /// 1 - Justiça Federal
            /// 3 - Secretaria da Receita Federal do Brasil
            /// </summary>
            private string _IND_PROC;
            [R(FieldType.Alphanumeric, 1, true)]
            public string IND_PROC { get { return _IND_PROC; } set { _IND_PROC = value; } }

            /// <summary>
            /// The C609 line has NUM_PROC then IND_PROC after REG.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("NUM_PROC");
                    registro.Add("IND_PROC");
                    return registro.ToString();
                }
            }
        }

        ///<summary>
        /// CUPOM FISCAL ELETRÔNICO GERADO - CF-E (CONSOLIDADO POR TOTALIZADOR PARCIAL)
        /// Nível Hierárquico - 3
        /// Ocorrência - 1:N
        ///</summary>
        public struct RC800
        {
            /// <summary>
            /// Modelo do documento "59" (Tabela 4.1.1)
            /// </summary>
            private string _COD_MOD;
            /// <summary>
            /// Unlike C600, COD_MOD here is not marked as required.
            /// </summary>
            [R(FieldType.Alphanumeric, 2, false)]
            public string COD_MOD { get { return _COD_MOD; } set { _COD_MOD = value; } }

            /// <summary>
            /// Código da situação do documento fiscal
            /// (Tabela 4.1.2)
            /// 00 - Documento Regular
            /// 02 - Documento Cancelado
            /// 06 - Documento Fiscal Complementar
            /// </summary>
            private string _COD_SIT;
            /// <summary>
            /// Per the field's comment, COD_SIT uses the codes 00, 02 or 06. It is a string so the
            /// leading zero is kept.
            /// </summary>
            [R(FieldType.Numeric, 2, false)]
            public string COD_SIT { get { return _COD_SIT; } set { _COD_SIT = value; } }

            /// <summary>
            /// Número do CF-e a partir de 000000001 a 999999999.
            /// </summary>
            private string _NUM_CFE;
            /// <summary>
            /// NUM_CFE is kept as a string. Per the field's comment, the number runs from 000000001
            /// to 999999999, so it fits the nine positions only when zero-padded.
            /// </summary>
            [R(FieldType.Numeric, 9, false)]
            public string NUM_CFE { get { return _NUM_CFE; } set { _NUM_CFE = value; } }

            /// <summary>
            /// Data de emissão do documento.
            /// Deve ser uma data válida, no formato DDMMAAAA; não pode ser maior que a data do final da atividade comercial
            /// e, se existir em SPED anterior, deve ser igual à informada naquele SPED.
            /// </summary>
            private System.DateTime _DT_DOC;
            /// <summary>
            /// DT_DOC is non-nullable, so an unset date is DateTime.MinValue, not empty. Unlike
            /// DT_DOC in C600, it is not marked as required.
            /// </summary>
            [R(FieldType.Numeric, 8, false)]
            public System.DateTime DT_DOC { get { return _DT_DOC; } set { _DT_DOC = value; } }

            /// <summary>
            /// Total valor contábil
            /// </summary>
            private decimal _VL_CFE;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal VL_CFE { get { return _VL_CFE; } set { _VL_CFE = value; } }

            /// <summary>
            /// Valor total do PIS do(s) item(s) pertencente(s) ao mesmo totalizador parcial.
            /// </summary>
            private decimal? _VL_PIS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS { get { return _VL_PIS; } set { _VL_PIS = value; } }

            /// <summary>
            /// Valor total do COFINS do(s) item(s) pertencente(s) ao mesmo totalizador parcial.
            /// </summary>
            private decimal? _VL_COFINS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS { get { return _VL_COFINS; } set { _VL_COFINS = value; } }

            /// <summary>
            /// CNPJ OU CPF2 do destinatário, conforme o caso.
            /// Se o CF-e-SAT for identificado, informar CNPJ ou CPF do destinatário
            /// </summary>
            private string _CNPJ_CPF;
            /// <summary>
            /// CNPJ_CPF holds 14 positions, enough for a CNPJ. A CPF is shorter, so the stored text
            /// decides what is written.
            /// </summary>
            [R(FieldType.Numeric, 14, false)]
            public string CNPJ_CPF { get { return _CNPJ_CPF; } set { _CNPJ_CPF = value; } }

            /// <summary>
            /// Número de série do equipamento SAT-CF-e componente do ECF que gerou o arquivo de sessões fiscais a que se refere este arquivo de redução Z
            /// </summary>
            private string _NR_SAT;
            [R(FieldType.Numeric, 9, false)]
            public string NR_SAT { get { return _NR_SAT; } set { _NR_SAT = value; } }

            /// <summary>
            /// Chave da Sessão CF-e SAT - campo identificador único da sessão fiscal
            /// </summary>
            private string _CHV_CFE;
            /// <summary>
            /// CHV_CFE is a string of 44 digits. A number type could not hold all the digits and
            /// would drop leading zeros.
            /// </summary>
            [R(FieldType.Numeric, 44, false)]
            public string CHV_CFE { get { return _CHV_CFE; } set { _CHV_CFE = value; } }

            /// <summary>
            /// Total dos descontos sobre itens que compõe o totalizador parcial.
            /// </summary>
            private decimal? _VL_DESC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_DESC { get { return _VL_DESC; } set { _VL_DESC = value; } }

            /// <summary>
            /// Total base de cálculo das operações de ICMS
            /// Considerar no somatório os itens com CST_ICMS diferente de 30, 40, 41 e 50
            /// </summary>
            private decimal? _VL_MERC;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_MERC { get { return _VL_MERC; } set { _VL_MERC = value; } }

            /// <summary>
            /// Valor base de cálculo de ICMS - operação que não permite a apropriação de crédito
            /// ('NT', 'F', 'I') - Considerar no somatório os itens com CST_ICMS diferentes de '30', '40', '41' e '50'.
            /// </summary>
            private decimal? _VL_OUT_DA;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_OUT_DA { get { return _VL_OUT_DA; } set { _VL_OUT_DA = value; } }

            /// <summary>
            /// Total do valor do ICMS das operações tributadas.
            /// </summary>
            private decimal? _VL_ICMS;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_ICMS { get { return _VL_ICMS; } set { _VL_ICMS = value; } }

            /// <summary>
            /// Total do valor do PIS na modalidade ST.
            /// </summary>
            private decimal? _VL_PIS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_PIS_ST { get { return _VL_PIS_ST; } set { _VL_PIS_ST = value; } }

            /// <summary>
            /// Total do valor do COFINS na modalidade ST.
            /// </summary>
            private decimal? _VL_COFINS_ST;
            [R(FieldType.Numeric, -1, false, 2)]
            public decimal? VL_COFINS_ST { get { return _VL_COFINS_ST; } set { _VL_COFINS_ST = value; } }

            [R(FieldType.Alphanumeric, 4, true)]
            public string REG { get { return "C800"; } }
            public int FK { set; get; }
            public int PK { set; get; }

            /// <summary>
            /// The C800 line has 17 columns: REG followed by 16 fields, from COD_MOD through
            /// VL_COFINS_ST, in the order below.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital registro = new ArquivoDigital(this);

                    //Campos
                    registro.Add("REG");
                    registro.Add("COD_MOD");
                    registro.Add("COD_SIT");
                    registro.Add("NUM_CFE");
                    registro.Add("DT_DOC");
                    registro.Add("VL_CFE");
                    // VL_PIS and VL_COFINS come right after VL_CFE, ahead of the identification
                    // fields CNPJ_CPF, NR_SAT and CHV_CFE.
                    registro.Add("VL_PIS");
                    registro.Add("VL_COFINS");
                    registro.Add("CNPJ_CPF");
                    registro.Add("NR_SAT");
                    registro.Add("CHV_CFE");
                    // VL_DESC through VL_COFINS_ST follow CHV_CFE. Keep this block after the
                    // identification fields.
                    registro.Add("VL_DESC");
                    registro.Add("VL_MERC");
                    registro.Add("VL_OUT_DA");
                    registro.Add("VL_ICMS");
                    registro.Add("VL_PIS_ST");
                    registro.Add("VL_COFINS_ST");
                    return registro.ToString();
                }
            }
        }
    }
}
