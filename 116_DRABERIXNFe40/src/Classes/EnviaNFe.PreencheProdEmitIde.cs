/*
 * Fills the data objects of an electronic invoice from order, company and database records:
 * per-item product data with its import, export, vehicle and returned-IPI parts, the issuer and
 * its address, the delivery and pickup places, and the identification block with its referenced
 * documents. Each method writes into a structure passed by ref, so the caller owns that object and
 * sees the filled fields afterwards. preencheVeiculo writes into det.prod, so preencheProd must
 * run first for the same item. preencheEmit ends by calling preencheEnderEmit, and preencheIde
 * ends by calling preencheNfRef. Most decimal values become text with a dot as the separator,
 * whatever the current culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DRABERIX.NFe2;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.Enumerados;
using DRABERIX.NFe40.Classes.Estrutura;
using Draberix.Class;
using Draberix.Sql_Assistant;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        #region Metodos

        /// <summary>
        /// Builds a new product object for one item and replaces any earlier det.prod, so a vehicle
        /// attached before this call would be lost. The id argument is used as the product Id and
        /// also as the import document id, while export entries are linked through det.detId
        /// instead.
        /// </summary>
        private void preencheProd(ref DadosDet det, CRUD.DADOS.Produto env, Int32 id)
        {
            det.prod = new DadosProduto();
            // An empty complementary text becomes null before removeCaracteres runs, so accents
            // are only normalized on real text.
            var infoComplementar = string.IsNullOrEmpty(env.InfoAdic.InfoComplementar) ? null : env.InfoAdic.InfoComplementar.NormalizeAccentedCharacters();
            det.informacaoAdicionalProduto = this.removeCaracteres(infoComplementar);

            det.prod.detId = det.detId;
            det.prod.Id = id;
            det.prod.cfop = env.Tributacao.CodCfop.ToInt32();
            det.prod.codEAN = setaCodBarra(env.Item.CodBarra);
            // The taxable barcode always mirrors the commercial barcode; the item has no separate
            // taxable EAN.
            det.prod.codEANTributavel = det.prod.codEAN;
            // A missing NCM falls back to the placeholder "00" instead of null.
            det.prod.codNCM = env.Tributacao.CodNcm.IsNullOrEmpty() ? "00" : env.Tributacao.CodNcm;
            det.prod.codNVE = env.Tributacao.CodNVE.IsNullOrEmpty() ? null : env.Tributacao.CodNVE;
            // CEST, indEscala, CNPJfab and codBenef all treat both an empty value and the literal
            // "0" as absent and store null, e.g. a CodCEST of "0" gives null, and "1234567" is
            // kept as is.
            det.prod.codCEST = env.Tributacao.CodCEST.IsNullOrEmpty() ? null : env.Tributacao.CodCEST == "0" ? null : env.Tributacao.CodCEST;
            det.prod.indEscala = env.Tributacao.indEscala.IsNullOrEmpty() ? null : env.Tributacao.indEscala == "0" ? null : env.Tributacao.indEscala;
            det.prod.CNPJfab = env.Tributacao.CNPJFab.IsNullOrEmpty() ? null : env.Tributacao.CNPJFab == "0" ? null : env.Tributacao.CNPJFab;
            det.prod.codBenef = env.Tributacao.CodBenef.IsNullOrEmpty() ? null : env.Tributacao.CodBenef == "0" ? null : env.Tributacao.CodBenef;
            det.prod.codProduto = env.Item.CodigoProduto;
            det.prod.descProdutoServico = env.Item.Descricao.NormalizeAccentedCharacters();
            // Quantities keep four decimals and any comma becomes a dot, e.g. 2.5 in a comma
            // culture gives "2,5000" and then "2.5000". The taxable quantity below repeats the
            // same value.
            det.prod.quantidade = env.Item.Qtde.ToString("0.0000").Replace(",", ".");
            det.prod.quantidadeTributavel = env.Item.Qtde.ToString("0.0000").Replace(",", ".");
            det.prod.unidade = env.Item.Und;
            // The taxable unit falls back to the commercial unit when none is given.
            det.prod.unidadeTributavel = env.Item.UndTrib.IsNullOrEmpty() ? det.prod.unidade : env.Item.UndTrib;

            // Optional money values (discount, other expenses, freight, insurance) are left null
            // when zero, while the totals below use "0" for zero, e.g. a discount of 0 gives null
            // but a net total of 0 gives "0".
            det.prod.vlrDesconto = env.Item.VlrDesconto == 0 ? null : env.Item.VlrDesconto.ToString("0.00").Replace(",", ".");
            det.prod.vlrOutrasDespesas = env.Item.VlrDespAcessorias == 0 ? null : env.Item.VlrDespAcessorias.ToString("0.00").Replace(",", ".");
            det.prod.vlrTotalProduto = env.Item.VlrLiquidoTotal == 0 ? "0" : env.Item.VlrLiquidoTotal.ToString("0.00").Replace(",", ".");
            // The unit price gets "0" for zero, but the taxable unit price below has no such case
            // and gives "0.0000" for the same input.
            det.prod.vlrUnitario = env.Item.VlrUnit == 0 ? "0" : env.Item.VlrUnit.ToString("0.0000").Replace(",", ".");
            det.prod.vlrUnitarioTributacao = env.Item.VlrUnit.ToString("0.0000").Replace(",", ".");
            det.prod.vlrTotalFrete = env.Item.VlrFrete == 0 ? null : env.Item.VlrFrete.ToString("0.00").Replace(",", ".");
            det.prod.vlrTotalSeguro = env.Item.VlrSeguro == 0 ? null : env.Item.VlrSeguro.ToString("0.00").Replace(",", ".");

            det.prod.informacoesPedido = string.IsNullOrWhiteSpace(env.Item.NumPedidoCompra) ? null : env.Item.NumPedidoCompra;
            // Item numbers of zero or below are treated as absent and stored as null.
            det.prod.numeroItemPedido = env.Item.NumItemPedidoCompra > 0 ? env.Item.NumItemPedidoCompra : null;
            // Set to 1 only when the net item total is positive; a zero or negative total gives 0.
            det.prod.produtoCompoeTocytaNiata = env.Item.VlrLiquidoTotal > 0 ? 1 : 0;

            // The whole import block, including the FCI number, is filled only when an import
            // document number is present; otherwise detImportacao stays unset.
            if (!string.IsNullOrEmpty(env.Importacao.NumDocumentoImportacao))
            {
                det.prod.numeroControleFCI = env.Importacao.NumFci.IsNullOrEmpty() ? null : env.Importacao.NumFci;

                det.prod.detImportacao = new DadosImportacao();
                det.prod.detImportacao.diId = id;
                det.prod.detImportacao.prodId = det.prod.Id;
                det.prod.detImportacao.codigoExportador = env.Importacao.CodExportador;
                // Dates are written as "yyyy-MM-dd", e.g. 5 March 2021 becomes "2021-03-05".
                if (!string.IsNullOrEmpty(env.Importacao.DataRegistro.ToString()))
                {
                    det.prod.detImportacao.dtRegistroDocumentoImportacao = env.Importacao.DataRegistro.ToString("yyyy-MM-dd");
                }
                else
                {
                    det.prod.detImportacao.dtRegistroDocumentoImportacao = null;
                }
                if (!string.IsNullOrEmpty(env.Importacao.DataDesembaraco.ToString()))
                {
                    det.prod.detImportacao.dataDesembaraco = env.Importacao.DataDesembaraco.ToString("yyyy-MM-dd");
                }
                else
                {
                    det.prod.detImportacao.dataDesembaraco = null;
                }
                det.prod.detImportacao.localDesembaraco = env.Importacao.LocalDesembaraco.NormalizeAccentedCharacters();
                det.prod.detImportacao.numDocumentoImportacao = env.Importacao.NumDocumentoImportacao;
                det.prod.detImportacao.ufDesembaracao = env.Importacao.UFDesembaraco;
                // The buyer CNPJ is stripped by removeCaracteres first, so a value that ends up
                // empty is stored as null.
                var cnpj = this.removeCaracteres(env.Importacao.CnpjAdquirente);
                det.prod.detImportacao.cnpjAdquirente = cnpj.IsNullOrEmpty() ? null : cnpj;
                det.prod.detImportacao.intermedio = env.Importacao.Intermedio;
                det.prod.detImportacao.ufTerceiro = env.Importacao.UFTerceiro.IsNullOrEmpty() ? null : env.Importacao.UFTerceiro;
                det.prod.detImportacao.viaTransporte = env.Importacao.ViaTransporte;
                // Unlike the other amounts, this value uses the default decimal formatting with no
                // fixed number of places, so it keeps the scale it was stored with; only the comma
                // is swapped for a dot. Zero or negative gives null.
                if (env.Importacao.VlrAfrmn > 0)
                {
                    det.prod.detImportacao.vlrAfrmn = env.Importacao.VlrAfrmn.ToString().Replace(',', '.');
                }
                else
                {
                    det.prod.detImportacao.vlrAfrmn = null;
                }
                // The additions list is created even when there are no additions, so an import
                // always carries a list, possibly empty.
                det.prod.detImportacao.adicao = new List<DadosAdicao>();

                foreach (var Adicoes in env.Importacao.Adicao)
                {
                    DadosAdicao adicao = new DadosAdicao();
                    adicao.codFabricanteEstrangeiro = Adicoes.CodFabricante;
                    adicao.numAdicao = Adicoes.NumAdicao;
                    adicao.numSequencialAdicao = Adicoes.NumSeqAdicao;
                    // A zero discount per addition is stored as null; other values get two
                    // decimals with a dot.
                    adicao.vlrDescontoItemDI = Adicoes.VlrDesconto != 0 ? Adicoes.VlrDesconto.ToString("0.00").Replace(",", ".") : null;
                    // Each addition points back to the product through the import's prodId, which
                    // equals the id argument.
                    adicao.id = det.prod.detImportacao.prodId;
                    adicao.diId = id;
                    adicao.numDrawback = Adicoes.NumDrawback;
                    det.prod.detImportacao.adicao.Add(adicao);
                }
            }

            // The null-conditional check skips a null export list as well as an empty one, leaving
            // det.prod.exportacao unset in both cases.
            if (env.Exportacao?.Count > 0)
            {
                det.prod.exportacao = new List<DadosItemExportacao>();
                foreach (var exportacao in env.Exportacao)
                {
                    DadosItemExportacao itemExportacao = new DadosItemExportacao();
                    itemExportacao.chaveAcesso = exportacao.ChaveAcesso;
                    itemExportacao.numDraw = exportacao.NumDrawback;
                    itemExportacao.numRegistro = exportacao.NumRegistro;
                    itemExportacao.qtdeExp = exportacao.Qtde;
                    // Export entries are keyed by det.detId, not by the product id used elsewhere
                    // in this method.
                    itemExportacao.prodId = det.detId;
                    det.prod.exportacao.Add(itemExportacao);
                }
            }
        }

        /// <summary>
        /// Creates the returned-tax block only when the returned IPI value is positive; a null imp
        /// gives 0 and leaves det.impostoDevol untouched.
        /// </summary>
        private void preencheImpostoDevolucao(ref DadosDet det, CRUD.DADOS.ImpostoDevolucao imp, Int32 numeroItem)
        {
            decimal vIpiDevol = imp?.IpiDevolucao.ValorIpiDevolucao ?? 0;
            if (vIpiDevol > 0)
            {
                det.impostoDevol = new DadosImpostoDevolucao();
                det.impostoDevol.detId = det.detId;
                det.impostoDevol.Id = numeroItem;
                // The percentage is converted to text and any comma replaced, e.g. 100 stays "100"
                // and 12,5 becomes "12.5".
                det.impostoDevol.pDevol = ConvertValue.ToString(imp?.PercentualDevolucao ?? 0)?.Replace(",", ".");
                det.impostoDevol.IPI = new DadosImpostoIpiDevolucao();
                det.impostoDevol.IPI.impostoDevolId = numeroItem;
                // The IPI value is kept as a decimal, not converted to text like the percentage.
                det.impostoDevol.IPI.vIPIDevol = vIpiDevol;
            }
        }

        /// <summary>
        /// Writes into det.prod, so det.prod must already exist, which preencheProd ensures; idItem
        /// becomes the vehicle's product link.
        /// </summary>
        private void preencheVeiculo(ref DadosDet det, CRUD.DADOS.Veiculo env, Int32 iPed, int idItem)
        {
            det.prod.veiculo = new DadosVeiculo();

            det.prod.veiculo.prodId = idItem;
            // Years and the brand/model code are stored as text; the fuel type goes through
            // ToInt32.
            det.prod.veiculo.anoFab = env.AnoFabricacao.ToString();
            det.prod.veiculo.anoMod = env.AnoModelo.ToString();
            det.prod.veiculo.chassi = env.Chassi;
            det.prod.veiculo.cilindradas = env.Cilindrada;
            det.prod.veiculo.codCorDenatran = env.CodCorDenatran;
            det.prod.veiculo.codCorMont = env.CodCor;
            det.prod.veiculo.codMarcaMod = env.CodMarcaModelo.ToString();
            det.prod.veiculo.combustivel = env.TipoCombustivel.ToInt32();
            det.prod.veiculo.condVeiculo = env.CondicaoVeiculo;
            det.prod.veiculo.condVin = env.Vin;
            det.prod.veiculo.descCor = env.Cor;
            det.prod.veiculo.distEixos = env.DistanciaEixos;
            det.prod.veiculo.especie = env.EspecieVeiculo.ToString();
            det.prod.veiculo.lotacao = env.Lotacao;
            det.prod.veiculo.numMotor = env.NumMotor;
            det.prod.veiculo.numSerie = env.NumSerie;
            det.prod.veiculo.pesoBruto = env.PesoBruto;
            det.prod.veiculo.pesoLiq = env.PesoBruto;
            det.prod.veiculo.potencia = env.Potencia;
            det.prod.veiculo.restricao = env.TipoRestricao;
            det.prod.veiculo.tipoOperacao = env.TipoOperacao;
            det.prod.veiculo.tipoPintura = env.TipoPintura;
            det.prod.veiculo.tipoVeiculo = env.TipoVeiculo;
            det.prod.veiculo.tracaoMax = env.Cmt;
        }

        /// <summary>
        /// Loads the company record by its authentication key and maps name, tax regime and IE onto
        /// the issuer, then fills the address with a separate query.
        /// </summary>
        private void preencheEmit(string autenticacao, ref DadosEmitenteNota emit, Int32 emitId, Int32 infnfeId, DbNFekcms dbDraberix)
        {
            bsCDEMPRESAS bsEmpresa = new bsCDEMPRESAS(dbDraberix.Adb, dbDraberix.Sa);
            bsEmpresa.Open(autenticacao);

            emit.emitId = emitId;
            emit.infNFeId = infnfeId;
            emit.cnpj = this.removeCaracteres(bsEmpresa.Tab.CNPJ);
            var nmFantasia = bsEmpresa.Tab.FANTASIA.NormalizeAccentedCharacters();
            // An empty trade name becomes null, while the company name is always copied after
            // normalization.
            emit.nomeFantasia = string.IsNullOrEmpty(nmFantasia) ? null : nmFantasia;
            emit.razaoSocial = bsEmpresa.Tab.RAZAOSOCIAL.NormalizeAccentedCharacters();
            // Only three regimes are mapped; any other value leaves emit.regimeTributario as it
            // was.
            switch (bsEmpresa.Tab.REGIME_TRIBUTACAO)
            {
                case NFe2.EnmRegimeTributario.REGIME_NORMAL:
                    emit.regimeTributario = RegimeTributario.regimeNormal;
                    break;

                case NFe2.EnmRegimeTributario.SIMPLES_NACIONAL:
                    emit.regimeTributario = RegimeTributario.simplesNacional;
                    break;

                case NFe2.EnmRegimeTributario.SIMPLES_NACIONAL_EXCESSO_RECEITA_BRUTA:
                    emit.regimeTributario = RegimeTributario.simplesNacionalExcessoReceitaBruta;
                    break;
            }
            emit.ie = this.removeCaracteres(bsEmpresa.Tab.IE);
            // The address is filled last because it copies emit.emitId, which is set above.
            this.preencheEnderEmit(autenticacao, ref emit, dbDraberix);
        }

        /// <summary>
        /// Reads the company row by authentication key, then the municipality and state through the
        /// company's IDMUNICIPIO. The address is created only when both queries return rows;
        /// otherwise emit.enderEmit is left as it was.
        /// </summary>
        private void preencheEnderEmit(string autenticacao, ref DadosEmitenteNota emit, DbNFekcms dbDraberix)
        {
            DataSet empDs = dbDraberix.Db.GetDataSet("SELECT * FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            DataSet munDs = dbDraberix.Db.GetDataSet("SELECT M.CODIBGE, M.MUNICIPIO, E.SIGLA FROM CDMUNICIPIOS M " +
                " INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO " +
                " WHERE IDMUNICIPIO = " + empDs.GetCell<int>("IDMUNICIPIO").ToString());
            if (empDs.Tables[0].Rows.Count > 0 && munDs.Tables[0].Rows.Count > 0)
            {
                emit.enderEmit = new DadosEnderecoEmitente();
                emit.enderEmit.emitId = emit.emitId;
                emit.enderEmit.fone = this.removeCaracteres(empDs.GetCell<string>("TELEFONE"));
                emit.enderEmit.logradouro = empDs.GetCell<string>("ENDERECO").NormalizeAccentedCharacters();
                emit.enderEmit.numero = empDs.GetCell<string>("NRCASA");
                // An empty complement becomes null; anything else is normalized.
                emit.enderEmit.complemento = empDs.GetCell<string>("COMPLEMENTO") != "" ? empDs.GetCell<string>("COMPLEMENTO").NormalizeAccentedCharacters() : null;
                emit.enderEmit.cep = this.removeCaracteres(empDs.GetCell<string>("CEP"));
                emit.enderEmit.bairro = empDs.GetCell<string>("BAIRRO").NormalizeAccentedCharacters();
                emit.enderEmit.municipio = munDs.GetCell<string>("MUNICIPIO").NormalizeAccentedCharacters();
                emit.enderEmit.uf = munDs.GetCell<string>("SIGLA");
                emit.enderEmit.codMunicipio = munDs.GetCell<string>("CODIBGE");
                // The country is fixed to code 1058 with the name "Brasil" for every issuer
                // address.
                emit.enderEmit.codPais = 1058;
                emit.enderEmit.pais = "Brasil";
            }
        }

        /// <summary>
        /// Loads the delivery record for the note id from the invoice database and copies it into
        /// entrega, using the company database only for the municipality code lookup.
        /// </summary>
        private void preencheEntrega(string autenticacao, ref DadosLocalEntrega entrega, Int32 infnfeId, Int32 idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsENTREGA bsEntrega = new bsENTREGA(dbNfe.Adb, dbNfe.Sa);
            bsEntrega.Open(idNota);

            string cnpj = this.removeCaracteres(bsEntrega.Tab.CNPJ);
            string cpf = this.removeCaracteres(bsEntrega.Tab.CPF);

            entrega.infNFeId = infnfeId;
            // Both documents are stripped of characters first; whichever is empty becomes null, so
            // normally only one of CNPJ or CPF is set.
            entrega.cnpj = cnpj.IsNullOrEmpty() ? null : cnpj;
            entrega.cpf = cpf.IsNullOrEmpty() ? null : cpf;
            entrega.logradouro = bsEntrega.Tab.ENDERECO.NormalizeAccentedCharacters();
            entrega.numero = bsEntrega.Tab.NUMEND;
            // A state of "EX" skips the lookup and uses the fixed code "9999999"; any other state
            // resolves the code from the municipality name and state.
            entrega.codMunicipio = bsEntrega.Tab.UF == "EX" ? "9999999" : dbDraberix.CapturaCodIBGEMunicipio(bsEntrega.Tab.MUNICIPIO, bsEntrega.Tab.UF);
            entrega.complemento = bsEntrega.Tab.COMPLEMENTO != "" ? bsEntrega.Tab.COMPLEMENTO.NormalizeAccentedCharacters() : null;
            // The district is normalized and then stripped by removeCaracteres, unlike the other
            // text fields here.
            entrega.bairro = removeCaracteres(bsEntrega.Tab.BAIRRO.NormalizeAccentedCharacters());
            entrega.municipio = bsEntrega.Tab.MUNICIPIO.NormalizeAccentedCharacters();
            entrega.uf = bsEntrega.Tab.UF;
        }

        /// <summary>
        /// Loads the pickup record for the note id and copies it into retirada. The municipality
        /// code is always looked up by name and state, with no "EX" case as in preencheEntrega.
        /// </summary>
        private void preencheRetirada(string autenticacao, ref DadosLocalRetirada retirada, Int32 infNfe, Int32 idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsRETIRADA bsRetirada = new bsRETIRADA(dbNfe.Adb, dbNfe.Sa);
            bsRetirada.Open(idNota);
            retirada.bairro = bsRetirada.Tab.BAIRRO.NormalizeAccentedCharacters();
            retirada.cnpj = this.removeCaracteres(bsRetirada.Tab.CNPJ);
            retirada.codMunicipio = dbDraberix.CapturaCodIBGEMunicipio(bsRetirada.Tab.MUNICIPIO, bsRetirada.Tab.UF);
            retirada.complemento = bsRetirada.Tab.COMPLEMENTO.IsNotNullOrEmpty() ? bsRetirada.Tab.COMPLEMENTO.NormalizeAccentedCharacters() : null;
            // The CPF is stripped only when it is not the empty string; an empty CPF becomes null.
            retirada.cpf = bsRetirada.Tab.CPF != "" ? this.removeCaracteres(bsRetirada.Tab.CPF) : null;
            retirada.infNFeId = infNfe;
            retirada.logradouro = bsRetirada.Tab.ENDERECO.NormalizeAccentedCharacters();
            retirada.municipio = bsRetirada.Tab.MUNICIPIO.NormalizeAccentedCharacters();
            retirada.numero = bsRetirada.Tab.NUMEND;
            retirada.uf = bsRetirada.Tab.UF;
        }

        /// <summary>
        /// Fills the identification block from the order package, the company record and the access
        /// key, then adds referenced documents through preencheNfRef.
        /// </summary>
        private void preencheIde(string autenticacao, ref DadosIdentificacaoNota ide, Int32 infnfeId, Int32 ideId, PacoteEnvio pct, string chaveAcesso, int idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            bsCDEMPRESAS bsEmpresa = new bsCDEMPRESAS(dbDraberix.Adb, dbDraberix.Sa);
            bsEmpresa.Open(autenticacao);

            ide.ideId = ideId;
            ide.infNFeId = infnfeId;
            // The municipality name comes from the company record but the state comes from the
            // package's issuer, and both feed the IBGE lookup.
            ide.codMunicipioFatoGerador = dbDraberix.CapturaCodIBGEMunicipio(bsEmpresa.Tab.MUNICIPIO, pct.Emitente.UF);
            // Timestamps use ISO form with the offset, e.g. "2021-03-05T14:30:00-03:00".
            ide.dataEmissao = pct.Nota.DataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // The exit/entry time is set only for model "55"; for other models it is left as it
            // was.
            if (pct.Nota.CodModeloDocumentoFiscal == "55")
            {
                ide.dataSaidaOuEntrada = pct.Nota.DataHoraUltimoMovto.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
            ide.modeloNotaFiscal = pct.Nota.CodModeloDocumentoFiscal;
            ide.numNotaFiscal = pct.Nota.NumDocumento;
            ide.serieNotaFiscal = pct.Nota.Serie.ToInt32();
            ide.naturezaOperacao = pct.Nota.NaturezaOperacao.NormalizeAccentedCharacters();
            ide.identDestOperacao = (IdentDestinoOperacao)pct.Nota.IdentificadorLocalDestino;
            ide.indConsumidorFinal = (IndicaConsumidorFinal)pct.Nota.IndicadorConsumidorFinal;
            ide.indPresConsumidor = (IndicadorPresencaConsumidor)pct.Nota.IndicadorPresenca;

            // The intermediary indicator is kept only for presence values above 1, e.g. 1 gives
            // null and 2 keeps the cast value.
            if (pct.Nota.IndicadorPresenca > 1)
            {
                ide.indIntermediador = (IndicadorIntermediador)pct.Nota.IndicadorIntermediador;
            }
            else
            {
                ide.indIntermediador = null;
            }

            // Model "55" prints in portrait; every other model gets the consumer-receipt layout.
            if (ide.modeloNotaFiscal.ToString().Equals("55"))
            {
                ide.formatoImpressaoDANFE = TipoImpressaoDANFE.retrato;
            }
            else
            {
                ide.formatoImpressaoDANFE = TipoImpressaoDANFE.danfeNfce;
            }

            ide.uf = dbDraberix.CapturaCodIBGEEstado(pct.Emitente.UF);

            ide.tipoDocumentoFiscal = pct.Nota.TipoEntradaSaida == "S" ? TipoDocFiscal.saida : TipoDocFiscal.entrada;

            // The emission form is assigned only for model "55"; other models keep whatever value
            // the object already had.
            if (pct.Nota.CodModeloDocumentoFiscal == "55")
            {
                ide.formaEmissaoNfe = (FormaEmissaoNFe)pct.Nota.TipoEmissao;
            }

            // Emission types 6 and 7 carry a contingency reason and start time; every other type
            // clears both to null.
            if (pct.Nota.TipoEmissao == 6 || pct.Nota.TipoEmissao == 7)
            {
                ide.justificativaContigencia = pct.Nota.JustificativaContingencia;
                ide.dataHoraEntradaEmContigencia = pct.Nota.DatahoraContingencia.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
            else
            {
                ide.dataHoraEntradaEmContigencia = null;
                ide.justificativaContigencia = null;
            }
            ide.finalidadeDaEmissao = (FinalidadeEmissao)pct.Nota.FinalidadeEmissao;
            ide.processoEmissaoNfe = ProcessoEmissaoNFe.aplicativoContribuinte;

            DataSet empDs = dbDraberix.Db.GetDataSet("SELECT AMBIENTE FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            // Only an "AMBIENTE" value of "P", in either case, selects production; any other
            // value, or no matching company row, selects homologation.
            var tipoAmb = empDs.Tables[0].Rows.Count > 0 ? empDs.GetCell<string>().ToUpper() == "P" ? TipoAmbiente.producao : TipoAmbiente.homologacao : TipoAmbiente.homologacao;

            ide.tipoDoAmbienteDeEmissao = tipoAmb;
            // The check digit is the last character of the access key parsed as a number, e.g. a
            // key ending in "7" gives 7; an empty key makes Substring throw.
            ide.digitoVerificadorChaveAcesso = chaveAcesso.Substring(chaveAcesso.Length - 1, 1).ToInt32();
            ide.versaoProcessoEmissaoNfe = "1.0.0";

            this.preencheNfRef(autenticacao, ref ide, idnota, dbDraberix, dbNfe, pct.DocRef);
        }

        /// <summary>
        /// Rebuilds ide.nfRef from the referenced documents. One shared counter i numbers every
        /// entry from 1, so ids stay unique across all kinds, and one docRef can add up to three
        /// entries.
        /// </summary>
        private void preencheNfRef(string autenticacao, ref DadosIdentificacaoNota ide, Int32 idNota, DbNFekcms dbDraberix, DbNFe dbNfe, List<CRUD.DADOS.DocRef> docs)
        {
            ide.nfRef = new List<DadosNFref>();
            Int32 i = 1;
            foreach (var docRef in docs)
            {
                // An electronic key reference is added only when it has a non-empty access key; it
                // takes the current counter and advances it.
                if (docRef.DocERef != null && docRef.DocERef.ChaveAcesso.IsNotNullOrEmpty())
                {
                    DadosNFref nfRef = new DadosNFref();

                    nfRef.ideId = ide.ideId;
                    nfRef.nfRefId = i++;
                    nfRef.refNFe = docRef.DocERef.ChaveAcesso;
                    ide.nfRef.Add(nfRef);
                }

                // A receipt reference needs a positive COO number; the outer and inner ids both
                // get the same counter value before it advances, e.g. after one key reference both
                // are 2.
                if (docRef.CFRef != null && docRef.CFRef.NumCoo > 0)
                {
                    DadosNFref nfRef = new DadosNFref();

                    nfRef.ideId = ide.ideId;
                    nfRef.nfRefId = i;

                    nfRef.refEcf = new DadosRefECF();
                    // The modality is always "2D" for these references.
                    nfRef.refEcf.modalidade = "2D";
                    nfRef.refEcf.nfRefId = i++;
                    nfRef.refEcf.numCOO = docRef.CFRef.NumCoo;
                    nfRef.refEcf.numECF = docRef.CFRef.NumEcf;
                    ide.nfRef.Add(nfRef);
                }

                // Paper note references need a positive number and a model code; the model and the
                // rural-producer flag choose the branch, and anything else, such as model 2 from a
                // rural producer, adds nothing.
                if (docRef.NFRef != null && docRef.NFRef.NumDocumento > 0)
                {
                    if (docRef.NFRef.CodModeloDocumentoFiscal.IsNotNullOrEmpty())
                    {
                        if (docRef.NFRef.CodModeloDocumentoFiscal.ToInt32() == 1 && !docRef.NFRef.ProdutorRural)
                        {
                            DadosNFref nfRef = new DadosNFref();

                            nfRef.ideId = ide.ideId;
                            nfRef.nfRefId = i;

                            nfRef.refNf = new DadosRefNF();
                            nfRef.refNf.nfRefId = i++;
                            var codUF = dbDraberix.CapturaCodIBGEEstado(docRef.NFRef.UF);
                            nfRef.refNf.codUf = codUF;
                            nfRef.refNf.AAMM = docRef.NFRef.AnoMes;
                            nfRef.refNf.cnpj = docRef.NFRef.Cnpj;
                            nfRef.refNf.modelo = docRef.NFRef.CodModeloDocumentoFiscal;
                            // The series goes through ToInt32 and back to text, so a series like
                            // "001" that parses to 1 is written as "1".
                            nfRef.refNf.serie = docRef.NFRef.Serie.ToInt32().ToString();
                            nfRef.refNf.numNotaFiscal = docRef.NFRef.NumDocumento.ToString();
                            ide.nfRef.Add(nfRef);
                        }
                        else if (docRef.NFRef.CodModeloDocumentoFiscal.ToInt32() == 2 && !docRef.NFRef.ProdutorRural)
                        {
                            DadosNFref nfRef = new DadosNFref();

                            nfRef.ideId = ide.ideId;
                            nfRef.nfRefId = i;

                            nfRef.refNf = new DadosRefNF();
                            nfRef.refNf.nfRefId = i++;
                            var codUF = dbDraberix.CapturaCodIBGEEstado(docRef.NFRef.UF);
                            nfRef.refNf.codUf = codUF;
                            nfRef.refNf.AAMM = docRef.NFRef.AnoMes;
                            nfRef.refNf.cnpj = docRef.NFRef.Cnpj;
                            nfRef.refNf.modelo = docRef.NFRef.CodModeloDocumentoFiscal;
                            nfRef.refNf.serie = docRef.NFRef.Serie.ToInt32().ToString();
                            nfRef.refNf.numNotaFiscal = docRef.NFRef.NumDocumento.ToString();
                            ide.nfRef.Add(nfRef);
                        }
                        else if (docRef.NFRef.CodModeloDocumentoFiscal.ToInt32() == 4 || (docRef.NFRef.ProdutorRural && docRef.NFRef.CodModeloDocumentoFiscal.ToInt32() == 1))
                        {
                            DadosNFref nfRef = new DadosNFref();

                            nfRef.ideId = ide.ideId;
                            nfRef.nfRefId = i;

                            nfRef.refNfp = new DadosRefNFP();
                            nfRef.refNfp.nfrefId = i++;
                            nfRef.refNfp.codUf = Convert.ToString(dbDraberix.CapturaCodIBGEEstado(docRef.NFRef.UF));
                            nfRef.refNfp.AAMM = docRef.NFRef.AnoMes;
                            nfRef.refNfp.cnpj = docRef.NFRef.Cnpj;
                            nfRef.refNfp.cpf = docRef.NFRef.Cpf;
                            nfRef.refNfp.ie = docRef.NFRef.IE;
                            nfRef.refNfp.modelo = docRef.NFRef.CodModeloDocumentoFiscal;
                            nfRef.refNfp.serie = docRef.NFRef.Serie;
                            nfRef.refNfp.numeroNotaFiscal = docRef.NFRef.NumDocumento;
                            ide.nfRef.Add(nfRef);
                        }
                    }
                }
            }
        }

        #endregion Metodos
    }
}
