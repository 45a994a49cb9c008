/*
 * Identifies one unit: Tipo, Marca, Modelo, two Versao strings and two serial strings, the owning
 * EmpresaIF, and NumEcf as an int. The constructor sets every string to empty and creates Empresa,
 * so none of them is null on a new instance.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class InformacaoIF
    {
        // Construtor
        public InformacaoIF()
        {
            Empresa = new EmpresaIF();
            Tipo = String.Empty;
            Marca = String.Empty;
            Modelo = String.Empty;
            VersaoSbGravado = String.Empty;
            VersaoSbInstalado = String.Empty;
            NumFabricacao = String.Empty;
            NumSerieMfd = String.Empty;

        }

        public String Tipo { get; set; }

        public String Marca { get; set; }

        public String Modelo { get; set; }

        public String VersaoSbInstalado { get; set; }

        public String VersaoSbGravado { get; set; }

        public String NumFabricacao { get; set; }

        public String NumSerieMfd { get; set; }

        public EmpresaIF Empresa { get; set; }

        public int NumEcf { get; set; }



    }
}
