namespace DRABERIX.NFe2
{
    /// <summary>
    /// CLASSE REFERENTE AOS DADOS DO DESTINATARIO DA NOTA
    /// </summary>
    public class DESTINATARIO
    {
        /// <summary>
        /// Leaves all fields at their defaults.
        /// </summary>
        public DESTINATARIO ()
        {
             
        }

        /// <summary>
        /// CAMPO IDENTIFICADOR DO DESTINATARIO RELACIONADO A TABELA DE NFE NFFAT
        /// </summary>
        public int IDNOTA { get; set ; }

        /// <summary>
        /// RAZÃO SOCIAL
        /// </summary>
        public string RAZAOSOCIAL { get; set; }

        /// <summary>
        /// NOME FANTASIA
        /// </summary>
        public string FANTASIA { get; set; }

        /// <summary>
        /// CNPJ
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// CPF DO DESTINATARIO
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// INSCRIÇÃO ESTADUAL
        /// </summary>
        public string IE { get; set; }

        /// <summary>
        /// ENDEREÇO
        /// </summary>
        public string ENDERECO { get; set; }

        /// <summary>
        /// NUMERO DA CASA
        /// </summary>
        public string NRCASA { get; set; }

        /// <summary>
        /// COMPLEMENTO
        /// </summary>
        public string COMPLEMENTO { get; set; }

        /// <summary>
        /// BAIRRO
        /// </summary>
        public string BAIRRO { get; set; }

        /// <summary>
        /// CEP
        /// </summary>
        public string CEP { get; set; }

        /// <summary>
        /// IDENTIFICADOR DO MUNICIPIO
        /// </summary>
        public int IDMUNICIPIO { get; set; }

        /// <summary>
        /// MUNICIPIO
        /// </summary>
        public string MUNICIPIO { get; set; }

        /// <summary>
        /// TELEFONE
        /// </summary>
        public string TELEFONE { get; set; }

        /// <summary>
        /// FAX
        /// </summary>
        public string FAX { get; set; }

        /// <summary>
        /// ESTADO
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        /// EMAIL
        /// </summary>
        public string EMAIL { get; set; }

        /// <summary>
        /// CODBACEN
        /// </summary>
        public int CODBACEN { get; set; }

        /// <summary>
        /// PAIS
        /// </summary>
        public string PAIS { get; set; }

        /// <summary>
        /// INCRICAO_SUFRAMA
        /// </summary>
        public string INSCRICAO_SUFRAMA { get; set; }

        /// <summary>
        /// INDICADOR DE IE
        /// </summary>
        public int INDIE { get; set; }

        /// <summary>
        /// DOCUMENTO ESTRANGEIRO, SE INFORMADO O MODELO DA NOTA SERÁ DESTINATARIO ESTRANGEIRO
        /// </summary>
        public string DOCESTRANGEIRO { get; set; }

        /// <summary>
        /// Atribui os valores da variavel bsDESTINATARIO na tabela
        /// </summary>
        /// <param name="tb"></param>
        public void Assign(DESTINATARIO tb)
        {

            // Copies every field by value; a null tb throws, since it is not checked.
            this.IDNOTA = tb.IDNOTA;
            this.RAZAOSOCIAL = tb.RAZAOSOCIAL;
            this.FANTASIA = tb.FANTASIA;
            this.CNPJ = tb.CNPJ;
            this.CPF = tb.CPF;
            this.IE = tb.IE;
            this.ENDERECO = tb.ENDERECO;
            this.NRCASA = tb.NRCASA;
            this.COMPLEMENTO = tb.COMPLEMENTO;
            this.BAIRRO = tb.BAIRRO;
            this.CEP = tb.CEP;
            this.MUNICIPIO = tb.MUNICIPIO;
            // IDMUNICIPIO and MUNICIPIO are copied separately; nothing keeps the two consistent.
            this.IDMUNICIPIO = tb.IDMUNICIPIO;
            this.TELEFONE = tb.TELEFONE;
            this.FAX = tb.FAX;
            this.EMAIL = tb.EMAIL;
            this.UF = tb.UF;
            this.CODBACEN = tb.CODBACEN;
            this.PAIS = tb.PAIS;
            this.INSCRICAO_SUFRAMA = tb.INSCRICAO_SUFRAMA;
            this.INDIE = tb.INDIE;
            this.DOCESTRANGEIRO = tb.DOCESTRANGEIRO;

        }

    }
}
