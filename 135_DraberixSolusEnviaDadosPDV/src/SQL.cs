/*
 * Builds the SELECT texts used to read point-of-sale tables such as banks, clients, sellers,
 * keyboards, operators, TEF, payment forms, conditions, administrators, parameters and company
 * data. Most builders append a WHERE clause from PerATU that limits rows to those whose
 * DTALTER+HRALTER falls in a window read from the static EnviaDadosPDV.DtAnterior and
 * EnviaDadosPDV.DtAtual. When EnviaDadosPDV.RefazAtualizacao is true, the clause is empty and the
 * whole table is selected. Every call reads those static values at that moment, so they must be
 * set before any query is built. Dates are written into the SQL as quoted literals by trataData.
 */
namespace Draberix.Solus.EnviaDadosPDV
{
    class SQL
    {
        /// <summary>
        /// Shortcut for the overload below with a zero day offset, so the date is formatted
        /// unchanged.
        /// </summary>
        private static string trataData(System.DateTime aData)
        {
            return trataData(aData, 0);
        }

        /// <summary>
        /// Formats month, day, four-digit year and 24-hour time; in a custom .NET pattern the "/"
        /// and ":" are replaced by the current culture's date and time separators. A negative
        /// AddDias moves the value back; -10 gives the same clock time ten days earlier.
        /// </summary>
        private static string trataData(System.DateTime aData, int AddDias)
        {
            // The zero branch gives the same text as AddDays(0); it only skips the call.
            if (AddDias == 0)
                return aData.ToString("MM/dd/yyyy HH:mm:ss");
            else
                return aData.AddDays(AddDias).ToString("MM/dd/yyyy HH:mm:ss");
        }

        public static string CDBANCOS()
        {
            // Any exception while building the text is caught and an empty string is returned
            // instead, so callers receive "" rather than an exception; the same pattern repeats in
            // every builder below.
            try
            {
                // Single-table query, so the unprefixed PerATU is used; DESCRICAO is exposed under
                // the alias NOME.
                return
                    " SELECT CODBANCO,INATIVO,DESCRICAO AS NOME" +
                    " FROM CDBANCOS " + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        public static string CDCLIENTES()
        {
            try
            {
                // The LEFT OUTER JOIN keeps clients that have no matching TIPOCLIENTE row, with
                // PERDESC null for them. The change filter is qualified with "C", so it tests the
                // client's own DTALTER/HRALTER; PerATU's leading space is what separates it from
                // the join text.
                return
              " SELECT C.CODCLI  AS CODCLIENTE,C.RAZAOSOCIAL,C.CNPJ,C.IE,C.CPF,C.RG," +
              "        C.ENDERECO,C.BAIRRO,C.CIDADE,C.ESTADO AS UF,C.CEP,C.SALDO," +
              "        C.DIAVCTOFATCARD AS DIAVENCFATCARD, C.NRCARTAO,C.BLOQCARTAO,C.DATAVALCARD," +
              "        C.BLOQCLI AS BLOQCLIENTE,C.INATIVO,T.PERDESC, C.SENHA" +
              " FROM CDCLIENTES C LEFT OUTER JOIN TIPOCLIENTE T ON T.TIPOCLI = C.TIPOCLI" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao, "C");
            }
            catch
            {
                return "";
            }
        }

        public static string CDVENDEDORES()
        {
            try
            {
                // The INNER JOIN drops sellers with no matching CDCOLABORADORES row, while the
                // LEFT OUTER JOIN keeps sellers whose collaborator has no CDFORNECEDOR, giving a
                // null CODFORNECEDOR. The filter uses the "V" prefix, so only the seller row's
                // change stamp decides inclusion.
                return
                " SELECT V.CODVENDEDOR,V.INATIVO,C.NOME,V.COMISSAO," +
                "         F.CODFORN AS CODFORNECEDOR,V.DIA_PGTO" +
                "  FROM CDVENDEDORES V INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES" +
                "   LEFT OUTER JOIN CDFORNECEDOR F ON F.IDCDCOLABORADORES = C.IDCDCOLABORADORES" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao, "V");
            }
            catch
            {
                return "";
            }
        }

        //--- Tecl ado   ------------------------------------------------------------------------------
        public static string CDTECLADO()
        {
            try
            {
                // Maps each keyboard column to the name expected on the receiving side through
                // aliases such as FECHAPDV AS SAIRPDV; columns without an alias keep their table
                // name.
                return
              " SELECT CODTECLADO AS IDTECLADO, NOMETECLADO AS NOME, CANCELACUPOM, CANCELAESPECIAL," +
              " EXCLUIITEM, ADPROD AS AD_PROD, ADOBS AS AD_OBS, ADCLI AS AD_CLI, IMPORTARPEDIDO AS AD_PEDIDO," +
              " COMANDA AS AD_COMANDA, GERENCIA, CONSPRECO, GAVETA, FECHAPDV AS SAIRPDV, VENDEDOR, ALTERPDV," +
              " DESCONTO, DINHEIRO, CHEQUE, TICKET, CARTAO, OUTROS," +
              " ZERO, UM, DOIS, TRES, QUATRO, CINCO, SEIS, SETE, OITO, NOVE, BACKSPACE, ESC, ENTER, VEZES, ALT, CTRL," +
              " SETABAIXO, SETACIMA, VIRGULA, MONTAITEM, ADDOBSPROD, BAIXA_TITULOS," +
              " INFO_CONSUMIDOR,  COMBUSTIVEL, LIBERA_BOMBA, OUTROS_SERVICOS, DOISPONTOS, AUTENTICARDOCUMENTO" +
              " FROM CDTECLADO" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        public static string CDOPERADORES()
        {
            try
            {
                // Same shape as the other builders, but the text is held in a local before
                // returning; the aliases rename the operator permission flags.
                string retorno =
                " SELECT CODOPER AS CODOPERADOR,INATIVO,NOME,SENHA,FECHAPDV AS SAIR_PDV," +
                " FECHAMENTODIA AS FECHAR_PDV,CANCELAITEM AS CANCELAR_ITEM, CANCELAESPECIAL AS CANCELAR_ESPECIAL," +
                " CANCELACUPOM AS CANCELAR_CUPOM, TRANSFERECOMANDA AS TRANSFERIR_COMANDA," +
                " CANCELACOMANDA AS CANCELAR_COMANDA,ABREGAVETA AS ABRIR_GAVETA, LIBERADESCONTO AS LIBERAR_DESCONTO," +
                " LIBERACLIENTE AS  LIBERAR_CLIENTE, GERENCIA AS ACESSAR_GERENCIA, ALTERPDV AS ALTER_PDV," +
                " OUTROS_SERVICOS AS OUTROS_SERVICOS, CANCELAR_ITEM_COMANDA, BLOQUEAR_COMANDA" +
                " FROM CDOPERADORES" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
                return retorno;
            }
            catch
            {
                return "";
            }
        }

        public static string CDTEF()
        {
            try
            {
                // DTALTER and HRALTER are selected as well as being used by the change filter.
                return
                " SELECT IDTEF,DESCRICAO,REDE,INSTALADO,PATHATV,PATHREQ,PATHRSP,PATHSTS, DTALTER,HRALTER" +
                " FROM CDTEF" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        public static string CDFORMAPGTO()
        {
            try
            {
                // Aliases rename the key and flag columns; the change filter applies to the single
                // CDFORMAPGTO table.
                return
              " SELECT CODFORMA AS CODFORMAPGTO,INATIVO,DESCRICAO, IMPRIMECOMPROVANTE AS IMPRIME_COMPROVANTE,PEDECLI AS PEDE_CLI," +
              " VERIFICASALDO AS VER_SALDO_CLI,VLRTAXA,PERMITENOPDV,PERMITE_TROCO, INDEX_ECF,PEDE_SENHACLI, IMPRIME_ITENS_COMPROVANTE, " +
              " USA_SANGRIA, USA_SUPRIMENTO " +
              " FROM CDFORMAPGTO" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        public static string CDCONDPGTO()
        {
            try
            {
                // The condition row carries twelve fixed due columns, VENC1 to VENC12, next to its
                // installment count QTDEPARC.
                return
                   " SELECT CODCOND AS CODCONDPGTO,INATIVO,DESCRICAO,QTDPARC AS QTDEPARC,PERACRESC,PERDESC," +
                   " VENC1,VENC2,VENC3,VENC4,VENC5,VENC6,VENC7,VENC8,VENC9," +
                   " VENC10,VENC11,VENC12" +
                   " FROM CDCONDPGTO" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        public static string CDADMINISTRADORAS()
        {
            try
            {
                // The INNER JOIN excludes administrators whose CODFORMAPGTO has no matching
                // CDFORMAPGTO.CODFORMA; the "A" prefix makes the change filter test the
                // administrator row.
                return
                    " SELECT A.CODADMINISTRADORA,A.INATIVO,A.CODFORMAPGTO,A.NOME,A.PERCTAXAADM AS PRC_TAXAADM," +
                    "   A.PEGAVENC_CLI,A.FORAQTDEDIAS,A.DIASREEMBOLSO," +
                    "   A.LANC_BT_FINANC_PAGAR AS LANC_BX_PAGAR,A.LANC_BT_FINANC_RECEBER AS LANC_BX_RECEBER," +
                    "   A.IDTEF,A.CODFORN AS CODFORNECEDOR,A.CHECA_DADOS_CLI,A.IMP_CONTRA_VALE " +
                    " FROM CDADMINISTRADORAS A INNER JOIN CDFORMAPGTO F ON A.CODFORMAPGTO = F.CODFORMA" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao, "A");
            }
            catch
            {
                return "";
            }
        }

        public static string PARAM_PDV_GERAL()
        {
            try
            {
                // No change filter, so both parameter tables are always read in full. The comma
                // join has no condition, so it returns every pairing of rows; with one row in each
                // table, that is a single row. PRC_MAX_ACRES is the constant 0, not a column.
                return
                    " SELECT P.PESAVEL5DIGITOS,P.PEDE_VENDEDOR, P.FECHAMENTO_CAIXA_IMPR_VALORES AS IMP_VLR_FECHAMENTO, " +
                    "  P.MOSTRAR_QTD_ESTQ_PDV AS MOSTRA_QTDE_ESTOQ, P.PROD_SEM_PRECO AS PERM_PROD_SEM_PRECO, " +
                    "  P.BARRA_PROD_ESTQ_ABAIXO_1 AS BARRA_PROD_SEM_ESTOQ, P.DESCONTO_MAXIMO_PERMITIDO AS PRC_MAX_DESC, " +
                    "  0 PRC_MAX_ACRES, P.VALOR_MAXIMO_SANGRIA AS VLR_MAX_SANGRIA, P.DESCONTO_SENHA  AS SENHA_DESC, P.GAVETA_SENHA AS SENHA_GAV, " +
                    "  P.MSG_PROMO_ECF AS  MSG_PROMO, P.CHECAR_ESTADO_GAVETA AS CHK_ESTADO_GAVETA, P.CABECALHO_NAO_FISCAL AS CABECALHO_NF, " +
                    "  P.RODAPE_NAO_FISCAL AS RODAPE_NF, P.ALTERPDV_SENHA AS SENHA_ALTPDV, P.USA_MESA, P.GERENCIA_SENHA AS SENHA_GER, " +
                    "  P.PESO_MAXIMO_BALANCA AS PESO_MAX_BAL, A.TIPO_COMISSAO, A.FORMA_DINHEIRO AS COD_FORMA_DINHEIRO, A.FORMA_TICKET AS COD_FORMA_TICKET, " +
                    "  A.FORMA_CHEQUE AS COD_FORMA_CHEQUE, A.FORMA_CARTAO AS COD_FORMA_CARTAO, A.FORMA_PGTO_COMISSAO AS COD_FORMA_COMISSAO, " +
                    "  P.NR_VIA_NP, P.TIPO_MONT_ITEM,  P.PATH_IMP_REMOTA,  P.CMD_FECHAR_DEFAULT,  P.VER_IMP_FECHAMENTO,  P.HR_MIN_FECHAMENTO " +
                    " FROM PARAM_PDV_GERAL P,PARAM_ADMIN A";
            }
            catch
            {
                return "";
            }
        }

        public static string PARAM_PDV()
        {
            try
            {
                // Also read in full without a change filter. The INNER JOIN matches on keyboard
                // name, so a PARAM_PDV row whose NOME_TECLADO has no CDTECLADO.NOMETECLADO is left
                // out.
                return
                " SELECT PDV,PDVNF,PDV_TIPO AS TIPOVDA,TEMPO_ESPERA,LETREIRO_ESPERA,DIRETORIO_IMAGEM, " +
                "  CODTECLADO AS IDTECLADO,DISPLAYTECLADO,ECOABARRA AS ECOA_BARRA,INSTAL_IMPRESSAO, " +
                "  INSTAL_IMPRESSAO_NF AS INSTAL_IMPRESSAONF,INSTAL_GAVETA,INSTAL_LEITOR, " +
                "  INSTAL_TEF,INSTAL_BALANCA,PORTA_IMPRESSAO,PORTA_IMPRESSAO_NF AS PORTA_IMPRESSAONF, " +
                "  PORTA_LEITOR,PORTA_BALANCA,TRUNCAR_VLR_PROD AS TRUNCAR_VALOR, HABILITA_COMANDA AS HAB_COMANDA, " +
                "  HAB_IMP_REMOTA,CMD_HAB_IMP_REMOTA AS HAB_CMD_REMOTA, CMD_GERAR,CMD_AUX_GERAR AS CMD_GERAR_AUX, " +
                "  CMD_TRANSFERIR,CMD_CANCELAR, PEDE_NRPESSOAS AS CMD_PEDE_NRPESSOAS,BLOQ_COMANDA_FECHAR AS CMD_BLOQ_FECHAR, " +
                "  IT_IMPRESSAO,IT_IMPRESSAO_NF AS IT_IMPRESSAONF,TIPO_BALANCA, EMITE_TOT_FECHA_DUAL AS IMP_RESUMO_VENDAS," +
                "  TX_UPD_DISPLAY, VLR_MAX_ITEM_VENDA AS VLR_MAX_ITEM,CMD_FECHAR,CMD_CONSULTAR, " +
                "  CMD_AUX_CONSULTAR AS CMD_CONSULTAR_AUX,CMD_EMITIR,CMD_AUX_EMITIR AS CMD_EMITIR_AUX, " +
                "  ALTER_STATUS_CMD_VDA,ALTER_STATUS_CMD_AUX,NR_LINHA_ESP_DUAL,FECHA_PDV_CMD_ABERTA, " +
                "  TP_GERA_ARQ_SINTEGRA, CMD_IMP_LISTA_LOCAL, PERM_ALTERPDV " +
                " FROM PARAM_PDV P" +
                "		 INNER JOIN CDTECLADO T ON T.NOMETECLADO = P.NOME_TECLADO ";
            }
            catch
            {
                return "";
            }
        }

        public static string EMPRESA()
        {
            try
            {
                // Whole table with every column and no change filter.
                return "SELECT * FROM EMPRESA";
            }
            catch
            {
                return "";
            }
        }

        public static string PARAM_NFP_GERAL()
        {
            try
            {
                // Whole table with every column and no change filter.
                return "SELECT * FROM PARAM_NFP_GERAL";
            }
            catch
            {
                return "";
            }
        }

        public static string PARAM_NFP_PDV()
        {
            try
            {
                // Whole table with every column and no change filter.
                return "SELECT * FROM PARAM_NFP_PDV";
            }
            catch
            {
                return "";
            }
        }

        public static string CDCONDFORMA()
        {
            try
            {
                // Unlike the other builders, this text has no leading space; the filter still
                // starts with its own space.
                return
                "SELECT IDCONDFORMA,INATIVO,CODFORMA AS CODFORMAPGTO,CODCOND AS CODCONDPGTO," +
                "VAR_DIAS_DTVENC AS MAX_DIAS_VENC,DESC_COMISSAO,PERACRESC " +
                "FROM CDCONDFORMA" + SQL.PerATU(EnviaDadosPDV.RefazAtualizacao);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Filter for joined queries, where Prefixo is the alias of the table whose change stamp
        /// counts. With Prefixo "C" and no refresh, the result is " WHERE C.DTALTER+C.HRALTER &gt;
        /// 'start' AND C.DTALTER+C.HRALTER &lt;= 'end' ". Here start is DtAnterior minus ten days,
        /// and end is DtAtual. The lower bound is exclusive and the upper bound inclusive.
        /// </summary>
        public static string PerATU(bool refazerAtualizacao, string Prefixo)
        {
            try
            {
                // Because the window reaches ten days before DtAnterior, a row changed within
                // those ten days can fall in the windows of several calls and be selected again.
                if (!refazerAtualizacao)
                    return " WHERE " + Prefixo + ".DTALTER+" + Prefixo + ".HRALTER > '" + SQL.trataData(EnviaDadosPDV.DtAnterior, -10) + "' AND " + Prefixo + ".DTALTER+" + Prefixo + ".HRALTER <= '" + SQL.trataData(EnviaDadosPDV.DtAtual) + "' ";
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Unprefixed form for single-table queries; it builds the same window as the overload
        /// above, with bare DTALTER and HRALTER, and returns "" when refazerAtualizacao is true.
        /// </summary>
        public static string PerATU(bool refazerAtualizacao)
        {
            try
            {
                if (!refazerAtualizacao)
                    return " WHERE DTALTER+HRALTER > '" + SQL.trataData(EnviaDadosPDV.DtAnterior, -10) + "' AND DTALTER+HRALTER <= '" + SQL.trataData(EnviaDadosPDV.DtAtual) + "' ";
                else
                    return "";
            }
            catch
            {
                return "";
            }

        }
    }
}
