using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Classe que representa os itens da nota fiscal de entrada tabela : ESTOQUE.NFENTRADAITEM
    /// </summary>
    public class NFENTRADAITEM_BASE_CADASTRO : ICloneable
    {
        /// <summary>
        /// Campo IDENF 
        /// </summary>
        public int IDENF
        { set; get; }

        /// <summary>
        /// Campo VLRCOFINS 
        /// </summary>
        public decimal VLRCOFINS
        { set; get; }

        /// <summary>
        /// Campo VLRPIS 
        /// </summary>
        public decimal VLRPIS
        { set; get; }

        /// <summary>
        /// Campo VLRPISCRED 
        /// </summary>
        public decimal VLRPISCRED
        { set; get; }

        /// <summary>
        /// Campo VLRCOFINSCRED  
        /// </summary>
        public decimal VLRCOFINSCRED
        {
            // These four amounts are non-nullable decimals. A missing value reads as 0, not null,
            // unlike the nullable totals on NFENTRADA.
            set;
            get;
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy. Every member here is an int or decimal, so the
        /// copy shares nothing with the original. The result is object and must be cast back by the
        /// caller.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }   

    /// <summary>
    /// Classe que representa a tabela ESTOQUE.NFENTRADA
    /// </summary>
    public class NFENTRADA:ICloneable
    {
        /// <summary>
        /// Campo IDENF 
        /// </summary>
        public int IDENF
        { set; get; }
        /// <summary>
        /// Campo CODNOTA 
        /// </summary>
        public int CODNOTA
        { set; get; }
        /// <summary>
        /// Campo CODFORN 
        /// </summary>
        public int CODFORN
        { set; get; }
        /// <summary>
        /// Campo CODLOJA 
        /// </summary>
        public int? CODLOJA
        { set; get; }
        /// <summary>
        /// Campo CODCFOP 
        /// </summary>
        public string CODCFOP
        { set; get; }
        /// <summary>
        /// Campo DTEMISSAO 
        /// </summary>
        public DateTime? DTEMISSAO
        { set; get; }
        /// <summary>
        /// Campo DTENTRADA 
        /// </summary>
        public DateTime? DTENTRADA
        { set; get; }
        /// <summary>
        /// Campo DESTACES 
        /// </summary>
        public string DESTACES
        { set; get; }
        /// <summary>
        /// Campo DESTFIN 
        /// </summary>
        public string DESTFIN
        { set; get; }
        /// <summary>
        /// Campo DESTFRETE 
        /// </summary>
        public string DESTFRETE
        { set; get; }
        /// <summary>
        /// Campo DESTSEGUR 
        /// </summary>
        public string DESTSEGUR
        { set; get; }
        /// <summary>
        /// Campo TOTBASEICMS 
        /// </summary>
        public decimal? TOTBASEICMS
        { set; get; }
        /// <summary>
        /// Campo TOTICMS 
        /// </summary>
        public decimal? TOTICMS
        { set; get; }
        /// <summary>
        /// Campo TOTIPI 
        /// </summary>
        public decimal? TOTIPI
        { set; get; }
        /// <summary>
        /// Campo TOTNOTA 
        /// </summary>
        public decimal? TOTNOTA
        { set; get; }
        /// <summary>
        /// Campo TOTSERVICO 
        /// </summary>
        public decimal? TOTSERVICO
        { set; get; }
        /// <summary>
        /// Campo TOTSUBSTRIB 
        /// </summary>
        public decimal? TOTSUBSTRIB
        { set; get; }
        /// <summary>
        /// Campo VLRDESC 
        /// </summary>
        public decimal? VLRDESC
        { set; get; }
        /// <summary>
        /// Campo VLRDESPACES 
        /// </summary>
        public decimal? VLRDESPACES
        { set; get; }
        /// <summary>
        /// Campo VLRDESPFIN 
        /// </summary>
        public decimal? VLRDESPFIN
        { set; get; }
        /// <summary>
        /// Campo VLRFRETE 
        /// </summary>
        public decimal? VLRFRETE
        { set; get; }
        /// <summary>
        /// Campo VLRSEGURO 
        /// </summary>
        public decimal? VLRSEGURO
        { set; get; }
        /// <summary>
        /// Campo VLRISS 
        /// </summary>
        public decimal? VLRISS
        { set; get; }
        /// <summary>
        /// Campo SERIE 
        /// </summary>
        public string SERIE
        { set; get; }
        /// <summary>
        /// Campo SUBSERIE 
        /// </summary>
        public string SUBSERIE
        { set; get; }
        /// <summary>
        /// Campo STATUS_NF 
        /// </summary>
        public string STATUS_NF
        { set; get; }
        /// <summary>
        /// Campo OBS 
        /// </summary>
        public string OBS
        { set; get; }
        /// <summary>
        /// Campo CNPJFORN 
        /// </summary>
        public string CNPJFORN
        { set; get; }
        /// <summary>
        /// Campo TOTBASESUBST 
        /// </summary>
        public decimal? TOTBASESUBST
        { set; get; }
        /// <summary>
        /// Campo CODFORM 
        /// </summary>
        public int? CODFORM
        { set; get; }

        /// <summary>
        /// Backing field for CHAVEACESSO. Read it only through the property, or the empty and
        /// "NULL" checks are skipped.
        /// </summary>
        private string _CHAVEACESSO;
        /// <summary>
        /// Campo CHAVEACESSO 
        /// </summary>
        public string CHAVEACESSO
        {
            // Returns null for a null or empty key and for the text "NULL" in any letter case, so
            // "null", "Null" and "NULL" all read as no key. Any other value comes back exactly as
            // stored, with its own case; only the comparison is uppercased. A blank such as " " is
            // not empty and is returned as is.
            get { return string.IsNullOrEmpty(_CHAVEACESSO) ? null : _CHAVEACESSO.ToUpper() == "NULL" ? null : _CHAVEACESSO; }
            // The raw value is kept, so the field can hold "NULL" while the property reports null.
            // Clone copies this raw text, not the cleaned value.
            set { _CHAVEACESSO =value; }
        }
        /// <summary>
        /// Campo id_fis_doc_icms 
        /// </summary>
        public int? id_fis_doc_icms
        { set; get; }
        /// <summary>
        /// Campo IDINFOCOMPLEMENTAR 
        /// </summary>
        public int? IDINFOCOMPLEMENTAR
        { set; get; }
        /// <summary>
        /// Campo TOTCOFINS 
        /// </summary>
        public decimal? TOTCOFINS
        { set; get; }
        /// <summary>
        /// Campo TOTPIS 
        /// </summary>
        public decimal? TOTPIS
        { set; get; }
        /// <summary>
        /// Campo id_nf_agrupamento 
        /// </summary>
        public int? id_nf_agrupamento
        { set; get; }
        /// <summary>
        /// Campo bloco_efd_pis_cofins 
        /// </summary>
        public string bloco_efd_pis_cofins
        { set; get; }
        /// <summary>
        /// Campo TOTPISCRED 
        /// </summary>
        public decimal? TOTPISCRED
        { set; get; }
        /// <summary>
        /// Campo TOTCOFINSCRED 
        /// </summary>
        public decimal? TOTCOFINSCRED
        { set; get; }
        /// <summary>
        /// Campo CONTAFRETE 
        /// </summary>
        public int? CONTAFRETE
        { set; get; }
        /// <summary>
        /// Campo CODCLASSE_CONSUMO_AGUA 
        /// </summary>
        public int? CODCLASSE_CONSUMO_AGUA
        { set; get; }
        /// <summary>
        /// Campo COD_DOC_ICMS 
        /// </summary>
        public string COD_DOC_ICMS
        { set; get; }
        /// <summary>
        /// Campo TIPOOPERACAO 
        /// </summary>
        public string TIPOOPERACAO
        { set; get; }

        public object Clone()
        {
            // Shallow copy: value types and nullables are copied, and strings are immutable.
            // Setting a property on the copy therefore leaves the original unchanged. Any
            // reference-type member added later would be shared by both. The raw key text,
            // including "NULL", is copied as is.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Classe que representa a tabela ESTOQUE.NFENTRADA
    /// </summary>
    public class NFENTRADA_BASE_CADASTRO : ICloneable
    {
        /// <summary>
        /// Campo IDENF 
        /// </summary>
        public int IDENF
        { set; get; }
        
        /// <summary>
        /// Campo DESTFRETE 
        /// </summary>
        public string DESTFRETE
        { set; get; }
      
        /// <summary>
        /// Shallow copy of the two members. The int is copied and the string is immutable, so the
        /// copy is independent.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Carries IDNFFAT, the same name as the key of NFFAT. Most amounts are nullable, so an unset
    /// value reads as null rather than 0.
    /// </summary>
    public class NFFATITEM:ICloneable
    {
        /// <summary>
        /// Non-nullable, so an unset id reads as 0 and cannot be told apart from a stored 0.
        /// </summary>
        public int IDNFFATITEM
        { set; get; }
        public int IDNFFAT
        { set; get; }
        public string CODBARRA
        { set; get; }
        public string DESCRICAO
        { set; get; }
        public string UNIDADE
        { set; get; }
        public decimal? QTDE
        { set; get; }
        public decimal? PRECOVEND
        { set; get; }
        public decimal? VLRTOTAL
        { set; get; }
        public string SITTRIB
        { set; get; }
        public string CODCFOP
        { set; get; }
        /// <summary>
        /// Non-nullable int, unlike most members here. A line with no product reads as 0.
        /// </summary>
        public int CODPROD
        { set; get; }
        public decimal? ALIQICMS
        { set; get; }
        public decimal? BASEICMS
        { set; get; }
        public decimal? VLRICMS
        { set; get; }
        public decimal? ALIQIPI
        { set; get; }
        public decimal? BASEIPI
        { set; get; }
        public decimal? VLRIPI
        { set; get; }
        public decimal? ALIQSUBST
        { set; get; }
        public decimal? BASESUBST
        { set; get; }
        public decimal? VLRSUBST
        { set; get; }
        public decimal? VLRACRESUNIT
        { set; get; }
        public decimal? VLRDESCUNIT
        { set; get; }
        public decimal? PERCREDUC
        { set; get; }
        public string STATUS
        { set; get; }
        public string CODNCM
        { set; get; }
        /// <summary>
        /// The base with ICMS and the base without ICMS are separate properties. Nothing in this
        /// class derives one from the other, so each must be filled on its own.
        /// </summary>
        public decimal? BASECOFINS
        { set; get; }
        public decimal? BASECOFINS_SEM_ICMS
        { set; get; }
        public decimal? BASEPIS
        { set; get; }
        public decimal? BASEPIS_SEM_ICMS
        { set; get; }
        public string COD_NAT_BC_CRED_COFINS
        { set; get; }
        public string COD_NAT_BC_CRED_PIS
        { set; get; }
        public string COD_TIPO_CREDITO_COFINS
        { set; get; }
        public string COD_TIPO_CREDITO_PIS
        { set; get; }
        public int? CODTIPOPRODUTO
        { set; get; }
        /// <summary>
        /// CST codes are held as int?, so leading zeros are not kept; e.g. "01" is stored as 1.
        /// Format them back to two digits where text is needed.
        /// </summary>
        public int? CSTCOFINS
        { set; get; }
        public int? CSTPIS
        { set; get; }
        public string EX_IPI
        { set; get; }
        public string NAT_RECEITA_COFINS
        { set; get; }
        public string NAT_RECEITA_PIS
        { set; get; }
        public decimal? PERCCOFINS
        { set; get; }
        public decimal? PERCPIS
        { set; get; }
        /// <summary>
        /// Stored apart from VLRCOFINS. Changing one does not update the other.
        /// </summary>
        public decimal? VLRCOFINS
        { set; get; }
        public decimal? VLRCOFINS_SEM_ICMS
        { set; get; }
        public decimal? VLRPIS
        { set; get; }
        public decimal? VLRPIS_SEM_ICMS
        { set; get; }
        public decimal? VLRFRETE
        { set; get; }
        public decimal? VLRSEGURO
        { set; get; }

        /// <summary>
        /// Backing field for TIPOES. It can differ in case from what the property returns.
        /// </summary>
        private string _TIPOES;
        public string TIPOES
        {
            // Null or empty reads as null, and any other value is returned uppercased, e.g. "s"
            // reads as "S". Unlike CHAVEACESSO, the text "null" is not treated as empty here and
            // reads as "NULL".
            get { return string.IsNullOrEmpty(_TIPOES) ? null : _TIPOES.ToUpper(); }
            // Stored as given, so the field may hold lowercase text. Compare TIPOES through the
            // getter so "e" and "E" match.
            set { _TIPOES = value; }
        }
        /// <summary>
        /// No normalisation here, unlike TIPOES. Case and empty strings pass through unchanged.
        /// </summary>
        public string TIPOOPERACAO
        { set; get; }

        public string IND_MOV
        { set; get; }

        public decimal? VL_OPR
        { set; get; }
    
        public object Clone()
        {
            // Shallow copy. All members are value types, nullables or strings, so edits to the
            // copy do not reach the original. The raw TIPOES text is copied, not its uppercased
            // form.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Classe que representa a tabela ESTOQUE.NFFAT
    /// </summary>
    public class NFFAT : ICloneable
    {
        /// <summary>
        /// Campo IDNFFAT 
        /// </summary>
        public int IDNFFAT
        { set; get; }
        /// <summary>
        /// Campo CODNOTA 
        /// </summary>
        public int CODNOTA
        { set; get; }
        /// <summary>
        /// Campo CODFORM 
        /// </summary>
        public int? CODFORM
        { set; get; }
        /// <summary>
        /// Campo SERIE 
        /// </summary>
        public string SERIE
        { set; get; }
        /// <summary>
        /// Campo SUBSERIE 
        /// </summary>
        public string SUBSERIE
        { set; get; }
        /// <summary>
        /// Campo TIPOES 
        /// </summary>
        public string TIPOES
        { set; get; }
        /// <summary>
        /// Campo TIPONF 
        /// </summary>
        public int? TIPONF
        { set; get; }
        /// <summary>
        /// Campo DTEMISSAO 
        /// </summary>
        public DateTime? DTEMISSAO
        { set; get; }
        /// <summary>
        /// Campo DTSAIDA 
        /// </summary>
        public DateTime? DTSAIDA
        { set; get; }
        /// <summary>
        /// Campo CODCLI 
        /// </summary>
        public int? CODCLI
        { set; get; }
        /// <summary>
        /// Campo NOMECLI 
        /// </summary>
        public string NOMECLI
        { set; get; }
        /// <summary>
        /// Campo OBSNOTA 
        /// </summary>
        public string OBSNOTA
        { set; get; }
        /// <summary>
        /// Campo ENDENTRG 
        /// </summary>
        public string ENDENTRG
        { set; get; }
        /// <summary>
        /// Campo CIDADEENTRG 
        /// </summary>
        public string CIDADEENTRG
        { set; get; }
        /// <summary>
        /// Campo PLACATRANS 
        /// </summary>
        public string PLACATRANS
        { set; get; }
        /// <summary>
        /// Campo CONTAFRETE 
        /// </summary>
        public int? CONTAFRETE
        { set; get; }
        /// <summary>
        /// Campo TOTVLRFRETE 
        /// </summary>
        public decimal? TOTVLRFRETE
        { set; get; }
        /// <summary>
        /// Campo PESOBRUTOFRETE 
        /// </summary>
        public decimal? PESOBRUTOFRETE
        { set; get; }
        /// <summary>
        /// Campo PESOLIQFRETE 
        /// </summary>
        public decimal? PESOLIQFRETE
        { set; get; }
        /// <summary>
        /// Campo QTDEFRETE 
        /// </summary>
        public decimal? QTDEFRETE
        { set; get; }
        /// <summary>
        /// Campo CODLOJASAIDA 
        /// </summary>
        public int? CODLOJASAIDA
        { set; get; }
        /// <summary>
        /// Campo ENDSAIDA 
        /// </summary>
        public string ENDSAIDA
        { set; get; }
        /// <summary>
        /// Campo CIDADESAIDA 
        /// </summary>
        public string CIDADESAIDA
        { set; get; }
        /// <summary>
        /// Campo CNPJSAIDA 
        /// </summary>
        public string CNPJSAIDA
        { set; get; }
        /// <summary>
        /// Campo IESAIDA 
        /// </summary>
        public string IESAIDA
        { set; get; }
        /// <summary>
        /// Campo TOTVLRSEGURO 
        /// </summary>
        public decimal? TOTVLRSEGURO
        { set; get; }
        /// <summary>
        /// Campo TOTVLROUTRASDESP 
        /// </summary>
        public decimal? TOTVLROUTRASDESP
        { set; get; }
        /// <summary>
        /// Campo TOTBASEICMS 
        /// </summary>
        public decimal? TOTBASEICMS
        { set; get; }
        /// <summary>
        /// Campo TOTVLRICMS 
        /// </summary>
        public decimal? TOTVLRICMS
        { set; get; }
        /// <summary>
        /// Campo TOTBASEICMSSUBST 
        /// </summary>
        public decimal? TOTBASEICMSSUBST
        { set; get; }
        /// <summary>
        /// Campo TOTVLRICMSSUBST 
        /// </summary>
        public decimal? TOTVLRICMSSUBST
        { set; get; }
        /// <summary>
        /// Campo TOTVLRIPI 
        /// </summary>
        public decimal? TOTVLRIPI
        { set; get; }
        /// <summary>
        /// Campo TOTVLRACRES 
        /// </summary>
        public decimal? TOTVLRACRES
        { set; get; }
        /// <summary>
        /// Campo TOTVLRDESC 
        /// </summary>
        public decimal? TOTVLRDESC
        { set; get; }
        /// <summary>
        /// Campo TOTVLRSERVICOS 
        /// </summary>
        public decimal? TOTVLRSERVICOS
        { set; get; }
        /// <summary>
        /// Campo TOTVLRMERCADORIAS 
        /// </summary>
        public decimal? TOTVLRMERCADORIAS
        { set; get; }
        /// <summary>
        /// Campo TOTVLRNOTA 
        /// </summary>
        public decimal? TOTVLRNOTA
        { set; get; }
        /// <summary>
        /// Campo STATUS 
        /// </summary>
        public string STATUS
        { set; get; }
        /// <summary>
        /// Campo CLI_CNPJ 
        /// </summary>
        public string CLI_CNPJ
        { set; get; }
        /// <summary>
        /// Campo CLI_CPF 
        /// </summary>
        public string CLI_CPF
        { set; get; }
        /// <summary>
        /// Campo DTENTRADA 
        /// </summary>
        public DateTime? DTENTRADA
        { set; get; }
        /// <summary>
        /// Campo NRCASAENTRG 
        /// </summary>
        public string NRCASAENTRG
        { set; get; }
        /// <summary>
        /// Campo NRCASASAIDA 
        /// </summary>
        public string NRCASASAIDA
        { set; get; }
        /// <summary>
        /// Campo CODSTATUSNFE 
        /// </summary>
        public int? CODSTATUSNFE
        { set; get; }
        /// <summary>
        /// Campo CODCFOP 
        /// </summary>
        public string CODCFOP
        { set; get; }
        /// <summary>
        /// Campo UFPLACATRANS 
        /// </summary>
        public string UFPLACATRANS
        { set; get; }
        /// <summary>
        /// Campo INFOADIC 
        /// </summary>
        public string INFOADIC
        { set; get; }
        /// <summary>
        /// Backing field for CHAVEACESSO. Reading it directly skips the null and "NULL" handling in
        /// the getter.
        /// </summary>
        private string _CHAVEACESSO;
        /// <summary>
        /// Campo CHAVEACESSO 
        /// </summary>
        public string CHAVEACESSO
        {
            // Same rule as the NFENTRADA key: null, empty or "NULL" in any case reads as null. Any
            // other value is returned unchanged, with its original case.
            get { return string.IsNullOrEmpty(_CHAVEACESSO) ? null : _CHAVEACESSO.ToUpper() == "NULL" ? null : _CHAVEACESSO; }
            // Stores the value as given, so a "NULL" string survives in the field and in a clone.
            set { _CHAVEACESSO = value; }
        }
        /// <summary>
        /// Campo IDINFOCOMPLEMENTAR 
        /// </summary>
        public int? IDINFOCOMPLEMENTAR
        { set; get; }
        /// <summary>
        /// Campo TOTVLRCOFINS 
        /// </summary>
        public decimal? TOTVLRCOFINS
        { set; get; }
        /// <summary>
        /// Campo TOTVLRPIS 
        /// </summary>
        public decimal? TOTVLRPIS
        { set; get; }
        /// <summary>
        /// Campo TIPOOPERACAO 
        /// </summary>
        public string TIPOOPERACAO
        { set; get; }
        /// <summary>
        /// Campo IND_CARGA 
        /// </summary>
        public int? IND_CARGA
        { set; get; }
        /// <summary>
        /// Campo COD_MUN_COL 
        /// </summary>
        public string COD_MUN_COL
        { set; get; }
        /// <summary>
        /// Campo CNPJENTRG 
        /// </summary>
        public string CNPJENTRG
        { set; get; }
        /// <summary>
        /// Campo IEENTRG 
        /// </summary>
        public string IEENTRG
        { set; get; }
        /// <summary>
        /// Campo CPFENTRG 
        /// </summary>
        public string CPFENTRG
        { set; get; }
        /// <summary>
        /// Campo COD_MUN_ENTRG 
        /// </summary>
        public string COD_MUN_ENTRG
        { set; get; }
        /// <summary>
        /// Campo COD_DOC_ICMS 
        /// </summary>
        public string COD_DOC_ICMS
        { set; get; }
        /// <summary>
        /// Campo VFCPUFDEST 
        /// </summary>
        public decimal? VFCPUFDEST
        { set; get; }
        /// <summary>
        /// Campo VICMSUFDEST 
        /// </summary>
        public decimal? VICMSUFDEST
        { set; get; }
        /// <summary>
        /// Campo VICMSUFREMET 
        /// </summary>
        public decimal? VICMSUFREMET
        { set; get; }
        /// <summary>
        /// Campo INDFINAL 
        /// </summary>
        public int? INDFINAL
        { set; get; }
        /// <summary>
        /// Campo IDDEST 
        /// </summary>
        public int? IDDEST
        { set; get; }
        /// <summary>
        /// Campo INDIE_CONTRIBUINTE 
        /// </summary>
        public int? INDIE_CONTRIBUINTE
        { set; get; }

        /// <summary>
        /// Campo CODFINALIDADENFE 
        /// </summary>
        public int? CODFINALIDADENFE
        { set; get; }


        public object Clone()
        {
            // Shallow copy of every member, including the raw CHAVEACESSO text. No member is a
            // mutable reference, so the copy can be changed without affecting the source.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Classe que representa a tabela ESTOQUE.PLANO_CONTAS
    /// </summary>
    public class PLANO_CONTAS : ICloneable
    {
        /// <summary>
        /// Campo IDREF 
        /// </summary>
        public int IDREF
        { set; get; }
        /// <summary>
        /// Campo IDLANCTELAS 
        /// </summary>
        public string IDLANCTELAS
        { set; get; }
        /// <summary>
        /// Campo DESCRICAO 
        /// </summary>
        public string DESCRICAO
        { set; get; }
        /// <summary>
        /// Campo NIVEL 
        /// </summary>
        public string NIVEL
        { set; get; }
        /// <summary>
        /// Campo CODPLANOCONTAS 
        /// </summary>
        public string CODPLANOCONTAS
        { set; get; }
        /// <summary>
        /// Campo DTALTER 
        /// </summary>
        public DateTime? DTALTER
        { set; get; }
        /// <summary>
        /// Campo COD_NATUREZA 
        /// </summary>
        public string COD_NATUREZA
        { set; get; }
        /// <summary>
        /// Campo IND_CTA 
        /// </summary>
        public string IND_CTA
        { set; get; }

        public object Clone()
        {
            // Shallow copy. Strings and DateTime? are not shared mutably, so edits to the copy
            // leave the original unchanged.
            return MemberwiseClone();
        }
    }
}
