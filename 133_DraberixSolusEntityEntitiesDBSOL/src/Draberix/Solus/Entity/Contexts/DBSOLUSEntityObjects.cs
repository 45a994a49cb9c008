/*
 * Gives typed, lazily created query objects for the DBSOLUS tables, all built by the one BaseADO
 * passed in at construction. Each property checks its own backing field. On the first read it asks
 * that BaseADO for an IQueryable of the entity type, then keeps it for every later read on the
 * same instance. The properties share nothing but the connection object, so they can be read in
 * any order. A table's queryable is only created when its property is read.
 */
using System.Linq;
using Draberix.Solus.Entity.ADO;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.Entity.Contexts
{
    /// <summary>
    /// Entity objects class for the database: DBSOLUS
    /// Each table is read whole (select * from the table) on first use and kept until DBSOLUSContext.Refresh.
    /// </summary>
    public sealed class DBSOLUSEntityObjects
    {
        /// <summary>
        /// The one BaseADO that creates every queryable of this instance. Only the constructor
        /// assigns it, so all tables come from the same connection object.
        /// </summary>
        private BaseADO connectionDO;

        /// <summary>
        /// No query or queryable is created here. Nothing is built until a table property is read.
        /// </summary>
        public DBSOLUSEntityObjects(BaseADO connectionDO)
        {
            this.connectionDO = connectionDO;
        }

        /// <summary>
        /// A null field marks a table whose queryable is not yet created. Nothing in this class
        /// resets these fields, so once one is set, the same IQueryable is kept for the life of the
        /// instance.
        /// </summary>
        private IQueryable<cad_sat> _CAD_SAT;
        /// <summary>
        /// Property names are upper case even where the entity type, as with cad_sat here, is lower
        /// case. Callers use the property name, and the generic argument uses the type name.
        /// </summary>
        public IQueryable<cad_sat> CAD_SAT
        {
            // The first read calls CreateQueryableObject and stores its result in the field, and
            // later reads return the stored object. If the call returned null, the field would
            // stay null and the next read would call it again.
            get { return _CAD_SAT ?? (_CAD_SAT = connectionDO.CreateQueryableObject<cad_sat>()); }
        }

        private IQueryable<CDALTERPRODUTOS> _CDALTERPRODUTOS;
        /// <summary>
        /// Callers that add Where or OrderBy to a property get new query objects from LINQ. The
        /// cached IQueryable itself is not changed, so a later reader of the same property still
        /// gets it unfiltered.
        /// </summary>
        public IQueryable<CDALTERPRODUTOS> CDALTERPRODUTOS
        {
            get { return _CDALTERPRODUTOS ?? (_CDALTERPRODUTOS = connectionDO.CreateQueryableObject<CDALTERPRODUTOS>()); }
        }

        private IQueryable<CDCENTROCUSTO> _CDCENTROCUSTO;
        public IQueryable<CDCENTROCUSTO> CDCENTROCUSTO
        {
            get { return _CDCENTROCUSTO ?? (_CDCENTROCUSTO = connectionDO.CreateQueryableObject<CDCENTROCUSTO>()); }
        }

        private IQueryable<CDCFOP> _CDCFOP;
        public IQueryable<CDCFOP> CDCFOP
        {
            get { return _CDCFOP ?? (_CDCFOP = connectionDO.CreateQueryableObject<CDCFOP>()); }
        }

        /// <summary>
        /// CDCLIENTES, CDFORNECEDOR and the two CST types are taken from the Entities.DBSOLUS.SAF
        /// namespace, not from the Entities.DBSOLUS namespace imported at the top. These properties
        /// therefore return the SAF entity classes.
        /// </summary>
        private IQueryable<Entities.DBSOLUS.SAF.CDCLIENTES> _CDCLIENTES;
        public IQueryable<Entities.DBSOLUS.SAF.CDCLIENTES> CDCLIENTES
        {
            get { return _CDCLIENTES ?? (_CDCLIENTES = connectionDO.CreateQueryableObject<Entities.DBSOLUS.SAF.CDCLIENTES>()); }
        }

        private IQueryable<CDCONTABILISTAS> _CDCONTABILISTAS;
        public IQueryable<CDCONTABILISTAS> CDCONTABILISTAS
        {
            get { return _CDCONTABILISTAS ?? (_CDCONTABILISTAS = connectionDO.CreateQueryableObject<CDCONTABILISTAS>()); }
        }

        private IQueryable<CDECFS> _CDECFS;
        public IQueryable<CDECFS> CDECFS
        {
            get { return _CDECFS ?? (_CDECFS = connectionDO.CreateQueryableObject<CDECFS>()); }
        }

        private IQueryable<CDFORMAPGTO> _CDFORMAPGTO;
        public IQueryable<CDFORMAPGTO> CDFORMAPGTO
        {
            get { return _CDFORMAPGTO ?? (_CDFORMAPGTO = connectionDO.CreateQueryableObject<CDFORMAPGTO>()); }
        }

        private IQueryable<CDFORMULARIOS> _CDFORMULARIOS;
        public IQueryable<CDFORMULARIOS> CDFORMULARIOS
        {
            get { return _CDFORMULARIOS ?? (_CDFORMULARIOS = connectionDO.CreateQueryableObject<CDFORMULARIOS>()); }
        }

        private IQueryable<Entities.DBSOLUS.SAF.CDFORNECEDOR> _CDFORNECEDOR;
        public IQueryable<Entities.DBSOLUS.SAF.CDFORNECEDOR> CDFORNECEDOR
        {
            get { return _CDFORNECEDOR ?? (_CDFORNECEDOR = connectionDO.CreateQueryableObject<Entities.DBSOLUS.SAF.CDFORNECEDOR>()); }
        }

        private IQueryable<CDINFOCOMPLEMENTAR> _CDINFOCOMPLEMENTAR;
        public IQueryable<CDINFOCOMPLEMENTAR> CDINFOCOMPLEMENTAR
        {
            get { return _CDINFOCOMPLEMENTAR ?? (_CDINFOCOMPLEMENTAR = connectionDO.CreateQueryableObject<CDINFOCOMPLEMENTAR>()); }
        }

        private IQueryable<CDMAPARESUMO> _CDMAPARESUMO;
        public IQueryable<CDMAPARESUMO> CDMAPARESUMO
        {
            get { return _CDMAPARESUMO ?? (_CDMAPARESUMO = connectionDO.CreateQueryableObject<CDMAPARESUMO>()); }
        }

        private IQueryable<CDMUNICIPIOS> _CDMUNICIPIOS;
        public IQueryable<CDMUNICIPIOS> CDMUNICIPIOS
        {
            get { return _CDMUNICIPIOS ?? (_CDMUNICIPIOS = connectionDO.CreateQueryableObject<CDMUNICIPIOS>()); }
        }

        private IQueryable<CDNCM> _CDNCM;
        public IQueryable<CDNCM> CDNCM
        {
            get { return _CDNCM ?? (_CDNCM = connectionDO.CreateQueryableObject<CDNCM>()); }
        }

        private IQueryable<CDOPERADORES> _CDOPERADORES;
        public IQueryable<CDOPERADORES> CDOPERADORES
        {
            get { return _CDOPERADORES ?? (_CDOPERADORES = connectionDO.CreateQueryableObject<CDOPERADORES>()); }
        }

        private IQueryable<CDPRODUTOS> _CDPRODUTOS;
        public IQueryable<CDPRODUTOS> CDPRODUTOS
        {
            get { return _CDPRODUTOS ?? (_CDPRODUTOS = connectionDO.CreateQueryableObject<CDPRODUTOS>()); }
        }

        private IQueryable<CDTIPONF> _CDTIPONF;
        public IQueryable<CDTIPONF> CDTIPONF
        {
            get { return _CDTIPONF ?? (_CDTIPONF = connectionDO.CreateQueryableObject<CDTIPONF>()); }
        }

        private IQueryable<CDTIPOPRODUTO> _CDTIPOPRODUTO;
        public IQueryable<CDTIPOPRODUTO> CDTIPOPRODUTO
        {
            get { return _CDTIPOPRODUTO ?? (_CDTIPOPRODUTO = connectionDO.CreateQueryableObject<CDTIPOPRODUTO>()); }
        }

        private IQueryable<CDTRIBUTACAO> _CDTRIBUTACAO;
        public IQueryable<CDTRIBUTACAO> CDTRIBUTACAO
        {
            get { return _CDTRIBUTACAO ?? (_CDTRIBUTACAO = connectionDO.CreateQueryableObject<CDTRIBUTACAO>()); }
        }

        private IQueryable<CDUNIDADES> _CDUNIDADES;
        public IQueryable<CDUNIDADES> CDUNIDADES
        {
            get { return _CDUNIDADES ?? (_CDUNIDADES = connectionDO.CreateQueryableObject<CDUNIDADES>()); }
        }

        private IQueryable<EMPRESA> _EMPRESA;
        public IQueryable<EMPRESA> EMPRESA
        {
            get { return _EMPRESA ?? (_EMPRESA = connectionDO.CreateQueryableObject<EMPRESA>()); }
        }

        /// <summary>
        /// The fis_ tables follow the same naming, with an upper-case property and a lower-case
        /// entity type. They come from Entities.DBSOLUS, except the two CST types, which come from
        /// SAF.
        /// </summary>
        private IQueryable<fis_base_calculo_credito_pis_cofins> _FIS_BASE_CALCULO_CREDITO_PIS_COFINS;
        public IQueryable<fis_base_calculo_credito_pis_cofins> FIS_BASE_CALCULO_CREDITO_PIS_COFINS
        {
            get { return _FIS_BASE_CALCULO_CREDITO_PIS_COFINS ?? (_FIS_BASE_CALCULO_CREDITO_PIS_COFINS = connectionDO.CreateQueryableObject<fis_base_calculo_credito_pis_cofins>()); }
        }

        /// <summary>
        /// FIS_CST_COFINS and FIS_CST_PIS have separate backing fields, so reading one does not
        /// create the other.
        /// </summary>
        private IQueryable<Entities.DBSOLUS.SAF.fis_cst_cofins> _FIS_CST_COFINS;
        public IQueryable<Entities.DBSOLUS.SAF.fis_cst_cofins> FIS_CST_COFINS
        {
            get { return _FIS_CST_COFINS ?? (_FIS_CST_COFINS = connectionDO.CreateQueryableObject<Entities.DBSOLUS.SAF.fis_cst_cofins>()); }
        }

        private IQueryable<Entities.DBSOLUS.SAF.fis_cst_pis> _FIS_CST_PIS;
        public IQueryable<Entities.DBSOLUS.SAF.fis_cst_pis> FIS_CST_PIS
        {
            get { return _FIS_CST_PIS ?? (_FIS_CST_PIS = connectionDO.CreateQueryableObject<Entities.DBSOLUS.SAF.fis_cst_pis>()); }
        }

        private IQueryable<fis_natureza_receita_pis_cofins> _FIS_NATUREZA_RECEITA_PIS_COFINS;
        public IQueryable<fis_natureza_receita_pis_cofins> FIS_NATUREZA_RECEITA_PIS_COFINS
        {
            get { return _FIS_NATUREZA_RECEITA_PIS_COFINS ?? (_FIS_NATUREZA_RECEITA_PIS_COFINS = connectionDO.CreateQueryableObject<fis_natureza_receita_pis_cofins>()); }
        }

        private IQueryable<fis_nf_agrupamento> _FIS_NF_AGRUPAMENTO;
        public IQueryable<fis_nf_agrupamento> FIS_NF_AGRUPAMENTO
        {
            get { return _FIS_NF_AGRUPAMENTO ?? (_FIS_NF_AGRUPAMENTO = connectionDO.CreateQueryableObject<fis_nf_agrupamento>()); }
        }

        private IQueryable<fis_tipo_credito_pis_cofins> _FIS_TIPO_CREDITO_PIS_COFINS;
        public IQueryable<fis_tipo_credito_pis_cofins> FIS_TIPO_CREDITO_PIS_COFINS
        {
            get { return _FIS_TIPO_CREDITO_PIS_COFINS ?? (_FIS_TIPO_CREDITO_PIS_COFINS = connectionDO.CreateQueryableObject<fis_tipo_credito_pis_cofins>()); }
        }

        private IQueryable<NFFATITEMIMPORTACAO> _NFFATITEMIMPORTACAO;
        public IQueryable<NFFATITEMIMPORTACAO> NFFATITEMIMPORTACAO
        {
            get { return _NFFATITEMIMPORTACAO ?? (_NFFATITEMIMPORTACAO = connectionDO.CreateQueryableObject<NFFATITEMIMPORTACAO>()); }
        }

        private IQueryable<PARAM_PDV> _PARAM_PDV;
        public IQueryable<PARAM_PDV> PARAM_PDV
        {
            get { return _PARAM_PDV ?? (_PARAM_PDV = connectionDO.CreateQueryableObject<PARAM_PDV>()); }
        }

        /// <summary>
        /// This property has the same name as its entity type. Inside the getter, fis_doc_icms in
        /// the generic argument still resolves to the type, because C# lets a member share the name
        /// of its type. The backing field keeps the leading underscore so it stays distinct from
        /// both.
        /// </summary>
        private IQueryable<fis_doc_icms> _fis_doc_icms;
        public IQueryable<fis_doc_icms> fis_doc_icms
        {
            get { return _fis_doc_icms ?? (_fis_doc_icms = connectionDO.CreateQueryableObject<fis_doc_icms>()); }
        }
    }
}
