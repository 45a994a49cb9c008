/*
 * Turns the properties of one record object into a pipe-delimited text line, and writes finished
 * content to a text file under the application folder. A caller wraps a record in an instance,
 * calls Add with each property name in output order, then calls ToString to close the line. Each
 * Add reads the property by reflection and takes its size, decimal places, type and fixed-size
 * flag from its RAttribute. It then formats the value to fit those settings. SalvarArquivo does
 * not use the buffer: it receives the full content and builds the file name from the global period
 * and the CNPJ of the first R0000 record.
 */
using Draberix.Solus.Entity;
using System;
using Draberix.Models;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.EFD.PisCofins.BLL;
using System.IO;

namespace Draberix.Solus.EFD.PisCofins
{
    internal sealed class ArquivoDigital
    {
        #region Fields

        /// <summary>
        /// Accumulates formatted fields in Add order; each already starts with a pipe, so ToString
        /// only appends the closing one.
        /// </summary>
        private StringBuilder textoBuffer;
        private const string _diretorioArquivo = "\\Arquivos\\EFD";

        #endregion

        #region Ctor
        public ArquivoDigital(object objetoInstancia = null)
        {
            textoBuffer = new StringBuilder();
            this.objetoInstancia = objetoInstancia;
        }
        #endregion

        #region Methods

        public string CaminhoCompletoArquivo => DiretorioArquivo + "\\" + NomeArquivo;

        public string DiretorioArquivo => Application.StartupPath + _diretorioArquivo;

        public string NomeArquivo
        {
            get
            {
                var nomeArquivo = "ESCRITURACAO_EFD_PIS_COFINS";
                var _ = "_";
                var dataInicialString = Globals.DtInicial.ToString("yyMMdd");
                var dataFinalString = Globals.DtFinal.ToString("yyMMdd");
                // Uses the first loaded R0000 record, so that block must hold at least one entry;
                // dots, dashes and slashes are stripped, so "12.345.678/0001-90" becomes
                // "12345678000190".
                var cnpj = BLOCO_0._R0000.FirstOrDefault().CNPJ.Replace(".", "").Replace("-", "").Replace("/", "");
                var extensaoArquivo = ".txt";

                return nomeArquivo + _ + dataInicialString + _ + dataFinalString + _ + cnpj + extensaoArquivo;
            }
        }

        private string Convert(string nomePropriedade)
        {
            try
            {
                int Tamanho = 0;
                int qtdeCasaDecimal = 0;
                FieldType tipo = FieldType.Alphanumeric;
                bool isTamanhoFixo = false;

                // If no public property has that name, the null result throws on the next line and
                // the catch below writes the exception message as the field.
                var propriedadeClasse = objetoInstancia.GetType().GetProperty(nomePropriedade);

                object Value = propriedadeClasse.GetValue(objetoInstancia, null);

                // The filter returns only RAttribute instances. If several are present, the last
                // one's settings win; with none, the defaults above apply: size 0, no decimals,
                // alphanumeric, not fixed.
                foreach (var attribute in propriedadeClasse.GetCustomAttributes(typeof(RAttribute), false))
                {
                    if (attribute is RAttribute)
                    {
                        RAttribute y = attribute as RAttribute;
                        Tamanho = y.Tamanho == null ? 0 : y.Tamanho.Valor;
                        qtdeCasaDecimal = y.QtdeCasaDecimal == null ? 0 : y.QtdeCasaDecimal.Valor;
                        tipo = y.Tipo == null ? FieldType.Alphanumeric : y.Tipo.Valor;
                        isTamanhoFixo = y.IsTamanhoFixo != null && y.IsTamanhoFixo.Valor;
                    }
                }

                return "|" + Convert(tipo, Value, Tamanho, isTamanhoFixo, qtdeCasaDecimal);
            }
            catch (Exception ex)
            {
                return "|" + ex.Message;
            }
        }

        /// <summary>
        /// Formats one value by type, pads or cuts it to the configured size, and removes
        /// characters that would break the pipe layout. A null value, or one whose converted text
        /// is empty, yields an empty field; errors propagate to the caller, which writes them into
        /// the field.
        /// </summary>
        private string Convert(FieldType tipoCampo, object valorCampo, int tamanhoCampo, bool isTamanhoFixoCampo, int qtdeCasaDecimalCampo)
        {
            string campoStr = string.Empty;
            try
            {
                if (valorCampo == null)
                {
                    return "";
                }

                var auxCampo = Draberix.Class.ConvertValue.ToString(valorCampo);
                if (string.IsNullOrEmpty(auxCampo))
                {
                    return campoStr;
                }

                switch (tipoCampo)
                {
                    case FieldType.Alphanumeric:
                        #region Alphanumeric
                        campoStr = Draberix.Class.ConvertValue.ToString(valorCampo);

                        // Fixed-size fields are left-padded, int values with zeros and anything
                        // else with spaces; for example, int 42 at size 5 becomes "00042".
                        if (tamanhoCampo != -1 && isTamanhoFixoCampo)
                        {
                            if (valorCampo is int)
                            {
                                campoStr = campoStr.PadLeft(tamanhoCampo, '0');
                            }
                            else
                            {
                                campoStr = campoStr.PadLeft(tamanhoCampo, ' ');
                            }
                        }

                        // Variable-size text longer than 255 characters is cut to 255 and trimmed;
                        // a size of -1 skips both the padding above and this cut.
                        if (campoStr.Length > 255 && tamanhoCampo != -1 && !isTamanhoFixoCampo)
                        {
                            campoStr = campoStr.Substring(0, 255).Trim();
                        }
                        #endregion
                        break;
                    case FieldType.Numeric:
                        #region Numeric
                        if (valorCampo is decimal)
                        {
                            campoStr = Draberix.Class.ConvertValue.ToDecimal(valorCampo) == 0 ? "0" : Draberix.Class.ConvertValue.ToDecimal(valorCampo).ToString(qtdeCasaDecimalCampo);
                        }
                        else if (valorCampo is DateTime)
                        {
                            var valorCampoParaData = (DateTime)valorCampo;
                            valorCampoParaData = valorCampoParaData.Date;
                            // Time of day is dropped; once separators are stripped below, the date
                            // becomes eight digits in ddMMyyyy order.
                            campoStr = valorCampoParaData.ToString("dd/MM/yyyy");
                        }
                        else
                        {
                            campoStr = Draberix.Class.ConvertValue.ToString(valorCampo);
                        }

                        // Strips separators, percent signs, pipes and spaces from numeric text;
                        // the minus sign is stripped too, so a negative value is written without
                        // its sign.
                        campoStr = campoStr.ToString().Replace(".", "").Replace("-", "").Replace("%", "").Replace("/", "").Replace(":", "").Replace("|", "").Replace(" ", "");
                        if (tamanhoCampo > 0 && isTamanhoFixoCampo)
                        {
                            campoStr = campoStr.PadLeft(tamanhoCampo, '0');
                        }
                        #endregion
                        break;
                    default:
                        campoStr = Draberix.Class.ConvertValue.ToString(valorCampo);
                        if (tamanhoCampo != -1 && isTamanhoFixoCampo)
                        {
                            if (valorCampo is int)
                            {
                                campoStr = campoStr.PadLeft(tamanhoCampo, '0');
                            }
                            else
                            {
                                campoStr = campoStr.PadLeft(tamanhoCampo, ' ');
                            }
                        }

                        if (campoStr.Length > 255 && tamanhoCampo != -1 && !isTamanhoFixoCampo)
                        {
                            campoStr = campoStr.Substring(0, 255).Trim();
                        }
                        break;
                }

                // A pipe inside a value would start a new field, so it becomes an underscore; line
                // breaks become spaces to keep the record on one line.
                campoStr = campoStr.Replace("|", "_").Replace("\n", " ").Replace("\r", " ");

                // Values longer than a positive size keep their rightmost characters: "ABCDEFG" at
                // size 4 becomes "DEFG".
                if (campoStr.Length > tamanhoCampo && tamanhoCampo > 0)
                {
                    campoStr = campoStr.Substring(campoStr.Length - tamanhoCampo);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return campoStr;
        }

        /// <summary>
        /// Record whose properties Add reads; it is set only by the constructor, and when it is
        /// null every Add call does nothing.
        /// </summary>
        private object objetoInstancia = null;

        public void Add(string nomePropriedade)
        {
            if (objetoInstancia != null)
            {
                textoBuffer.Append(Convert(nomePropriedade));
            }
        }

        public override string ToString()
        {
            // With fields a, b and c the line reads "|a|b|c|"; with no fields it is just "|".
            return textoBuffer.ToString() + "|";
        }

        /// <summary>
        /// Writes the content to CaminhoCompletoArquivo with the system default encoding, creating
        /// the folder if needed and replacing any existing file. Returns true on success. Empty or
        /// null content and any write failure are logged through Globals.log and return false
        /// instead of throwing.
        /// </summary>
        public bool SalvarArquivo(string conteudo)
        {
            try
            {
                if (!string.IsNullOrEmpty(conteudo))
                {
                    if (!Directory.Exists(DiretorioArquivo))
                    {
                        Directory.CreateDirectory(DiretorioArquivo);
                    }

                    File.WriteAllText(CaminhoCompletoArquivo, conteudo, Encoding.Default);

                    return true;
                }
                else
                {
                    throw new ArgumentException("Não há nenhum conteúdo a ser gravado em arquivo.");
                }
            }
            catch (Exception ex)
            {
                Globals.log.Save(ex);

                return false;
            }
        }


        #endregion
    }
}
