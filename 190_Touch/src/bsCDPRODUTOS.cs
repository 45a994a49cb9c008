/// <summary>
/// Loads and saves one CDPRODUTOS row through a wrapper that keeps the row in a CDPRODUTOS object
/// exposed as Tab. Open selects by the CODBARRA column and copies each column into Tab by name with
/// ConvertValue. Callers then edit Tab, and Save pushes every column except CODBARRA through the
/// SQL assistant. It either inserts with CODBARRA named as the key or updates the row whose
/// CODBARRA matches Tab's value. Apart from CODBARRA, Open and Save walk the same column list, so a
/// column must appear in both to round-trip. Assign copies a whole product from another wrapper.
/// </summary>
public class bsCDPRODUTOS : Draberix.Sql_Assistant.mdlCrud{
        /// <summary>
        /// The wrapper starts with its own fresh product. A Save issued before any Open or Tab
        /// assignment writes whatever values a new CDPRODUTOS holds.
        /// </summary>
        private CDPRODUTOS _Tab = new CDPRODUTOS();
        public bsCDPRODUTOS( Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa ):base(adb,asa) {
        }
        /// <summary>
        /// Setting Tab replaces the held object, so wrapper and caller then share one instance and
        /// edits from either side reach the next Save.
        /// </summary>
        public CDPRODUTOS Tab{
            get{
                return _Tab;
            }
            set{
                _Tab = value;
            }
        }
        /// <summary>
        /// id is an integer, so it is compared with CODBARRA as an unquoted number; an id of 12345
        /// produces "where CODBARRA = 12345". Tab is filled only when a table with at least one row
        /// comes back, and otherwise it is left as it was.
        /// </summary>
        public override void Open(int id){
            System.Data.DataSet ds;
            ds = db.AsDataset(" Select * from CDPRODUTOS where CODBARRA = " + id.ToString());
            // Checking both counts avoids indexing into an empty Tables collection or reading from
            // an empty row set.
            if ( ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0  ){
                // CODBARRA is read back as text even though the lookup key was an integer, so Tab
                // carries it as a string, the form Update later quotes.
                _Tab.CODBARRA = Draberix.Class.ConvertValue.ToString("CODBARRA", ds );
                _Tab.DTCADAST = Draberix.Class.ConvertValue.ToDateTime("DTCADAST", ds );
                _Tab.DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", ds );
                _Tab.DESCRICAO = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds );
                _Tab.DESCRNF = Draberix.Class.ConvertValue.ToString("DESCRNF", ds );
                _Tab.UNIDADE = Draberix.Class.ConvertValue.ToString("UNIDADE", ds );
                _Tab.UNDCOMPRA = Draberix.Class.ConvertValue.ToString("UNDCOMPRA", ds );
                // Quantity, stock and price columns go through ToDecimal, which keeps exact
                // base-ten values rather than floating point.
                _Tab.QTDEMBAL = Draberix.Class.ConvertValue.ToDecimal("QTDEMBAL", ds );
                _Tab.QTDEMBALCPR = Draberix.Class.ConvertValue.ToDecimal("QTDEMBALCPR", ds );
                _Tab.CODFABRIC = Draberix.Class.ConvertValue.ToString("CODFABRIC", ds );
                _Tab.REFERENCIA = Draberix.Class.ConvertValue.ToString("REFERENCIA", ds );
                _Tab.CODGENERO = Draberix.Class.ConvertValue.ToInt("CODGENERO", ds );
                _Tab.CODGRUPO = Draberix.Class.ConvertValue.ToInt("CODGRUPO", ds );
                _Tab.CODSUBGRUPO = Draberix.Class.ConvertValue.ToInt("CODSUBGRUPO", ds );
                _Tab.CODFAMILIA = Draberix.Class.ConvertValue.ToInt("CODFAMILIA", ds );
                // ESTOATU, ESTOMIN and later ESTOIDEAL are decimals as well, so fractional stock
                // such as 2.5 is kept as read.
                _Tab.ESTOATU = Draberix.Class.ConvertValue.ToDecimal("ESTOATU", ds );
                _Tab.ESTOMIN = Draberix.Class.ConvertValue.ToDecimal("ESTOMIN", ds );
                _Tab.PRECOENTR = Draberix.Class.ConvertValue.ToDecimal("PRECOENTR", ds );
                _Tab.PRECOCUSTO = Draberix.Class.ConvertValue.ToDecimal("PRECOCUSTO", ds );
                _Tab.PRECOMED = Draberix.Class.ConvertValue.ToDecimal("PRECOMED", ds );
                _Tab.PRECOVEND = Draberix.Class.ConvertValue.ToDecimal("PRECOVEND", ds );
                _Tab.CODTRIB = Draberix.Class.ConvertValue.ToInt("CODTRIB", ds );
                _Tab.CODALIQ = Draberix.Class.ConvertValue.ToInt("CODALIQ", ds );
                _Tab.CODALIQNF = Draberix.Class.ConvertValue.ToInt("CODALIQNF", ds );
                _Tab.CODCLASIPI = Draberix.Class.ConvertValue.ToInt("CODCLASIPI", ds );
                _Tab.PERCICMSCR = Draberix.Class.ConvertValue.ToDecimal("PERCICMSCR", ds );
                _Tab.PERC_CREDICMS = Draberix.Class.ConvertValue.ToDecimal("PERC_CREDICMS", ds );
                _Tab.PERCREDUC = Draberix.Class.ConvertValue.ToDecimal("PERCREDUC", ds );
                _Tab.OBS = Draberix.Class.ConvertValue.ToString("OBS", ds );
                _Tab.MARGBRUT = Draberix.Class.ConvertValue.ToDecimal("MARGBRUT", ds );
                _Tab.MARGPARAM = Draberix.Class.ConvertValue.ToDecimal("MARGPARAM", ds );
                _Tab.CORREDOR = Draberix.Class.ConvertValue.ToString("CORREDOR", ds );
                _Tab.CODSETOR = Draberix.Class.ConvertValue.ToInt("CODSETOR", ds );
                _Tab.INFOBAL = Draberix.Class.ConvertValue.ToString("INFOBAL", ds );
                _Tab.DESCRBAL = Draberix.Class.ConvertValue.ToString("DESCRBAL", ds );
                _Tab.VALBALANCA = Draberix.Class.ConvertValue.ToInt("VALBALANCA", ds );
                _Tab.COMISSAO = Draberix.Class.ConvertValue.ToDecimal("COMISSAO", ds );
                _Tab.CODRECEITA = Draberix.Class.ConvertValue.ToInt("CODRECEITA", ds );
                _Tab.PESAVEL = Draberix.Class.ConvertValue.ToString("PESAVEL", ds );
                _Tab.APLICAPIS = Draberix.Class.ConvertValue.ToString("APLICAPIS", ds );
                _Tab.APLICCOFINS = Draberix.Class.ConvertValue.ToString("APLICCOFINS", ds );
                _Tab.PROMOCAO = Draberix.Class.ConvertValue.ToString("PROMOCAO", ds );
                _Tab.EMBALAGEM = Draberix.Class.ConvertValue.ToString("EMBALAGEM", ds );
                _Tab.COMPOSICAO = Draberix.Class.ConvertValue.ToString("COMPOSICAO", ds );
                _Tab.PEGAR_PESO = Draberix.Class.ConvertValue.ToString("PEGAR_PESO", ds );
                _Tab.ISS = Draberix.Class.ConvertValue.ToString("ISS", ds );
                _Tab.COMBUSTIVEL = Draberix.Class.ConvertValue.ToString("COMBUSTIVEL", ds );
                _Tab.DTALTERPRECO = Draberix.Class.ConvertValue.ToDateTime("DTALTERPRECO", ds );
                _Tab.DTVALIDPRECO = Draberix.Class.ConvertValue.ToDateTime("DTVALIDPRECO", ds );
                _Tab.TERMINAL = Draberix.Class.ConvertValue.ToInt("TERMINAL", ds );
                _Tab.IMPRIME = Draberix.Class.ConvertValue.ToString("IMPRIME", ds );
                _Tab.INATIVO = Draberix.Class.ConvertValue.ToString("INATIVO", ds );
                _Tab.CODPROD = Draberix.Class.ConvertValue.ToInt("CODPROD", ds );
                _Tab.HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", ds );
                _Tab.IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", ds );
                _Tab.ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", ds );
                _Tab.QTDEETIQ = Draberix.Class.ConvertValue.ToInt("QTDEETIQ", ds );
                _Tab.ESTOIDEAL = Draberix.Class.ConvertValue.ToDecimal("ESTOIDEAL", ds );
                _Tab.CODIMP_REMOTA = Draberix.Class.ConvertValue.ToInt("CODIMP_REMOTA", ds );
                _Tab.LIMITECRED = Draberix.Class.ConvertValue.ToDecimal("LIMITECRED", ds );
                _Tab.CHECALIMITE = Draberix.Class.ConvertValue.ToString("CHECALIMITE", ds );
                _Tab.PRODAUX = Draberix.Class.ConvertValue.ToString("PRODAUX", ds );
                _Tab.PRODGERAAUX = Draberix.Class.ConvertValue.ToString("PRODGERAAUX", ds );
                _Tab.HRALTERPRECO = Draberix.Class.ConvertValue.ToDateTime("HRALTERPRECO", ds );
                _Tab.GARANTIA_QTDE = Draberix.Class.ConvertValue.ToInt("GARANTIA_QTDE", ds );
                _Tab.GARANTIA_PERIODO = Draberix.Class.ConvertValue.ToString("GARANTIA_PERIODO", ds );
                _Tab.PESO_LIQUIDO = Draberix.Class.ConvertValue.ToDecimal("PESO_LIQUIDO", ds );
                _Tab.PESO_BRUTO = Draberix.Class.ConvertValue.ToDecimal("PESO_BRUTO", ds );
                _Tab.DIMENSAO_LARGURA = Draberix.Class.ConvertValue.ToDecimal("DIMENSAO_LARGURA", ds );
                _Tab.DIMENSAO_ALTURA = Draberix.Class.ConvertValue.ToDecimal("DIMENSAO_ALTURA", ds );
                _Tab.DIMENSAO_PROFUND = Draberix.Class.ConvertValue.ToDecimal("DIMENSAO_PROFUND", ds );
                _Tab.DIMENSAO_TIPOMEDIDA = Draberix.Class.ConvertValue.ToString("DIMENSAO_TIPOMEDIDA", ds );
                _Tab.DESCRICAO_TECNICA = Draberix.Class.ConvertValue.ToString("DESCRICAO_TECNICA", ds );
                _Tab.CELULAR = Draberix.Class.ConvertValue.ToString("CELULAR", ds );
                _Tab.RECEITA = Draberix.Class.ConvertValue.ToString("RECEITA", ds );
                _Tab.CODTIPOPRODUTO = Draberix.Class.ConvertValue.ToInt("CODTIPOPRODUTO", ds );
                _Tab.PERCTAXA_SERV = Draberix.Class.ConvertValue.ToDecimal("PERCTAXA_SERV", ds );
				// From here on the loads work exactly like those above. Each one needs a matching
				// AddField line in Save to be written back.
				_Tab.USAPDA = Draberix.Class.ConvertValue.ToString("USAPDA", ds );
				_Tab.PUBLICAWEB = Draberix.Class.ConvertValue.ToString("PUBLICAWEB", ds );
				_Tab.DESTAQUEVITRINE = Draberix.Class.ConvertValue.ToString("DESTAQUEVITRINE", ds );
				_Tab.VALORWEB = Draberix.Class.ConvertValue.ToDecimal("VALORWEB", ds );
				_Tab.IDCDTIPOCOFINS = Draberix.Class.ConvertValue.ToInt("IDCDTIPOCOFINS", ds );
				_Tab.IDCDTIPOPIS = Draberix.Class.ConvertValue.ToInt("IDCDTIPOPIS", ds );
				_Tab.MARGBRUTWEB = Draberix.Class.ConvertValue.ToDecimal("MARGBRUTWEB", ds );
				_Tab.CODLOJA = Draberix.Class.ConvertValue.ToString("CODLOJA", ds );
				_Tab.GRADE = Draberix.Class.ConvertValue.ToString("GRADE", ds );
				_Tab.CODCFOP = Draberix.Class.ConvertValue.ToInt("CODCFOP", ds );
				_Tab.CODSIMILAR = Draberix.Class.ConvertValue.ToInt("CODSIMILAR", ds );
				_Tab.CODGRUPOFISCAL = Draberix.Class.ConvertValue.ToString("CODGRUPOFISCAL", ds );
                // These two loads close the list. Any column not listed in this block keeps its
                // previous Tab value after Open.
                _Tab.PERCALIQSUBTRIB = Draberix.Class.ConvertValue.ToDecimal("PERCALIQSUBTRIB", ds);
                _Tab.TIPOSUBTRIB = Draberix.Class.ConvertValue.ToString("TIPOSUBTRIB", ds);
            }
        }
        /// <summary>
        /// Copies the other wrapper's product into the held Tab object through CDPRODUTOS.Assign
        /// and leaves the reference itself unchanged.
        /// </summary>
        public void Assign( bsCDPRODUTOS bs ){
            _Tab.Assign( bs.Tab );
        }
        /// <summary>
        /// Writes Tab to CDPRODUTOS and returns the assistant's success flag. CODBARRA is never
        /// added as a field, because Insert receives it as the key column name and Update uses it
        /// in the where clause.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp){
            // Clearing first drops any table name and fields left by an earlier call on the same
            // assistant, which would otherwise end up in this statement.
            sa.Clear();
            sa.Table = "CDPRODUTOS";
            // Date columns are passed as DateTime.ToString text, whose format follows the current
            // culture. The text the database receives therefore changes with the machine's culture
            // settings.
            sa.AddField("DTCADAST" ,_Tab.DTCADAST.ToString());
            sa.AddField("DTALTER" ,_Tab.DTALTER.ToString());
            sa.AddField("DESCRICAO" ,_Tab.DESCRICAO);
            sa.AddField("DESCRNF" ,_Tab.DESCRNF);
            sa.AddField("UNIDADE" ,_Tab.UNIDADE);
            sa.AddField("UNDCOMPRA" ,_Tab.UNDCOMPRA);
            sa.AddField("QTDEMBAL" ,_Tab.QTDEMBAL);
            sa.AddField("QTDEMBALCPR" ,_Tab.QTDEMBALCPR);
            sa.AddField("CODFABRIC" ,_Tab.CODFABRIC);
            sa.AddField("REFERENCIA" ,_Tab.REFERENCIA);
            sa.AddField("CODGENERO" ,_Tab.CODGENERO);
            sa.AddField("CODGRUPO" ,_Tab.CODGRUPO);
            sa.AddField("CODSUBGRUPO" ,_Tab.CODSUBGRUPO);
            sa.AddField("CODFAMILIA" ,_Tab.CODFAMILIA);
            // Stock and price values are passed as unchanged decimals. Nothing here recomputes
            // ESTOATU or PRECOVEND from the other fields.
            sa.AddField("ESTOATU" ,_Tab.ESTOATU);
            sa.AddField("ESTOMIN" ,_Tab.ESTOMIN);
            sa.AddField("PRECOENTR" ,_Tab.PRECOENTR);
            sa.AddField("PRECOCUSTO" ,_Tab.PRECOCUSTO);
            sa.AddField("PRECOMED" ,_Tab.PRECOMED);
            sa.AddField("PRECOVEND" ,_Tab.PRECOVEND);
            sa.AddField("CODTRIB" ,_Tab.CODTRIB);
            sa.AddField("CODALIQ" ,_Tab.CODALIQ);
            sa.AddField("CODALIQNF" ,_Tab.CODALIQNF);
            sa.AddField("CODCLASIPI" ,_Tab.CODCLASIPI);
            sa.AddField("PERCICMSCR" ,_Tab.PERCICMSCR);
            sa.AddField("PERC_CREDICMS" ,_Tab.PERC_CREDICMS);
            sa.AddField("PERCREDUC" ,_Tab.PERCREDUC);
            sa.AddField("OBS" ,_Tab.OBS);
            sa.AddField("MARGBRUT" ,_Tab.MARGBRUT);
            sa.AddField("MARGPARAM" ,_Tab.MARGPARAM);
            sa.AddField("CORREDOR" ,_Tab.CORREDOR);
            sa.AddField("CODSETOR" ,_Tab.CODSETOR);
            sa.AddField("INFOBAL" ,_Tab.INFOBAL);
            sa.AddField("DESCRBAL" ,_Tab.DESCRBAL);
            sa.AddField("VALBALANCA" ,_Tab.VALBALANCA);
            sa.AddField("COMISSAO" ,_Tab.COMISSAO);
            sa.AddField("CODRECEITA" ,_Tab.CODRECEITA);
            sa.AddField("PESAVEL" ,_Tab.PESAVEL);
            sa.AddField("APLICAPIS" ,_Tab.APLICAPIS);
            sa.AddField("APLICCOFINS" ,_Tab.APLICCOFINS);
            sa.AddField("PROMOCAO" ,_Tab.PROMOCAO);
            sa.AddField("EMBALAGEM" ,_Tab.EMBALAGEM);
            sa.AddField("COMPOSICAO" ,_Tab.COMPOSICAO);
            sa.AddField("PEGAR_PESO" ,_Tab.PEGAR_PESO);
            sa.AddField("ISS" ,_Tab.ISS);
            sa.AddField("COMBUSTIVEL" ,_Tab.COMBUSTIVEL);
            sa.AddField("DTALTERPRECO" ,_Tab.DTALTERPRECO.ToString());
            sa.AddField("DTVALIDPRECO" ,_Tab.DTVALIDPRECO.ToString());
            sa.AddField("TERMINAL" ,_Tab.TERMINAL);
            sa.AddField("IMPRIME" ,_Tab.IMPRIME);
            sa.AddField("INATIVO" ,_Tab.INATIVO);
            sa.AddField("CODPROD" ,_Tab.CODPROD);
            // HRALTER and later HRALTERPRECO are sent as full DateTime.ToString text rather than
            // through the time-typed overload, so both the date and the time part reach the
            // column.
            sa.AddField("HRALTER" ,_Tab.HRALTER.ToString());
            sa.AddField("IDSERVER" ,_Tab.IDSERVER);
            sa.AddField("ENVIADO" ,_Tab.ENVIADO);
            sa.AddField("QTDEETIQ" ,_Tab.QTDEETIQ);
            sa.AddField("ESTOIDEAL" ,_Tab.ESTOIDEAL);
            sa.AddField("CODIMP_REMOTA" ,_Tab.CODIMP_REMOTA);
            sa.AddField("LIMITECRED" ,_Tab.LIMITECRED);
            sa.AddField("CHECALIMITE" ,_Tab.CHECALIMITE);
            sa.AddField("PRODAUX" ,_Tab.PRODAUX);
            sa.AddField("PRODGERAAUX" ,_Tab.PRODGERAAUX);
            sa.AddField("HRALTERPRECO" ,_Tab.HRALTERPRECO.ToString());
            sa.AddField("GARANTIA_QTDE" ,_Tab.GARANTIA_QTDE);
            sa.AddField("GARANTIA_PERIODO" ,_Tab.GARANTIA_PERIODO);
            sa.AddField("PESO_LIQUIDO" ,_Tab.PESO_LIQUIDO);
            sa.AddField("PESO_BRUTO" ,_Tab.PESO_BRUTO);
            sa.AddField("DIMENSAO_LARGURA" ,_Tab.DIMENSAO_LARGURA);
            sa.AddField("DIMENSAO_ALTURA" ,_Tab.DIMENSAO_ALTURA);
            sa.AddField("DIMENSAO_PROFUND" ,_Tab.DIMENSAO_PROFUND);
            sa.AddField("DIMENSAO_TIPOMEDIDA" ,_Tab.DIMENSAO_TIPOMEDIDA);
            sa.AddField("DESCRICAO_TECNICA" ,_Tab.DESCRICAO_TECNICA);
            sa.AddField("CELULAR" ,_Tab.CELULAR);
            sa.AddField("RECEITA" ,_Tab.RECEITA);
            sa.AddField("CODTIPOPRODUTO" ,_Tab.CODTIPOPRODUTO);
            sa.AddField("PERCTAXA_SERV" ,_Tab.PERCTAXA_SERV);
			// The remaining fields mirror the later loads in Open one for one, so adding a column
			// means touching both lists.
			sa.AddField("USAPDA" ,_Tab.USAPDA);
			sa.AddField("PUBLICAWEB" ,_Tab.PUBLICAWEB);
			sa.AddField("DESTAQUEVITRINE" ,_Tab.DESTAQUEVITRINE);
			sa.AddField("VALORWEB" ,_Tab.VALORWEB);
			sa.AddField("IDCDTIPOCOFINS" ,_Tab.IDCDTIPOCOFINS);
			sa.AddField("IDCDTIPOPIS" ,_Tab.IDCDTIPOPIS);
			sa.AddField("MARGBRUTWEB" ,_Tab.MARGBRUTWEB);
			sa.AddField("CODLOJA" ,_Tab.CODLOJA);
			sa.AddField("GRADE" ,_Tab.GRADE);
			sa.AddField("CODCFOP" ,_Tab.CODCFOP);
			sa.AddField("CODSIMILAR" ,_Tab.CODSIMILAR);
			sa.AddField("CODGRUPOFISCAL" ,_Tab.CODGRUPOFISCAL);
            sa.AddField("PERCALIQSUBTRIB", _Tab.PERCALIQSUBTRIB);
            sa.AddField("TIPOSUBTRIB", _Tab.TIPOSUBTRIB);
         
            // Any enmCrud value other than Insert takes the update path, so the choice here is
            // strictly between the two.
            if ( tp == Draberix.Sql_Assistant.enmCrud.Insert ){
                // Insert is handed CODBARRA only as its key column name. Tab.CODBARRA itself is
                // not among the fields sent.
                return sa.Insert("CODBARRA");
            }
            else{
                // The barcode is quoted as text, and every single quote inside it is doubled so
                // the literal stays closed; a value like AB'12 becomes 'AB''12' in the where
                // clause. Calling ToString on a string returns the same value.
                return sa.Update(" where CODBARRA = '" + _Tab.CODBARRA.ToString().Replace("'", "''") + "'");
            }
        }
    }
