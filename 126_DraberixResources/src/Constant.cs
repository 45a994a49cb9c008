/*
 * Holds constants shared across the application: digit-placeholder masks for CNPJ, CPF and CEP, a
 * date pattern, numeric formats for quantities and amounts, a configuration file name, and screen
 * actions. Each action pairs a caption with its function key. Because the actions are static and
 * not readonly, any reassignment or change to their fields is seen by every reader.
 */
using System;
using System.Windows.Forms;

namespace Draberix.Resources
{
    /// <summary>
    /// Classe responsável por gerenciar elementos constantes no sistema
    /// </summary>   
    public class Constant
    {
        //Mascaras de digitacao
        public const String MskCnpj = "##.###.###/####-##";
        public const String MskCpf = "###.###.###-##";
        public const String MskCep = "#####-###";
        public const String MskData = "dd/MM/yyyy";
        /// <summary>
        /// Always shows four decimals; for example, 3.5 formats as 3.5000.
        /// </summary>
        public const String MskQtde = "#,####0.0000";
        /// <summary>
        /// Keeps two to four decimals: 1234.5 gives 1,234.50 and 2.12345 gives 2.1235, with
        /// separators following the current culture.
        /// </summary>
        public const String MskValor = "#,##0.00##";
        public const String CfgRegister = "Register.xml";
        //Tela
        public static FieldConstant Insert = new FieldConstant("Inserir F2", Keys.F2);
        public static FieldConstant Confirm = new FieldConstant("Confirmar F3", Keys.F3);
        public static FieldConstant Cancel = new FieldConstant("Cancelar F4", Keys.F4);
        public static FieldConstant Delete = new FieldConstant("Apagar F5", Keys.F5);
        public static FieldConstant Update = new FieldConstant("Alterar F6", Keys.F6);
        public static FieldConstant Query = new FieldConstant("Pesquisar F7", Keys.F7);
        public static FieldConstant ToConsult = new FieldConstant("Consultar F9", Keys.F9);
        /// <summary>
        /// Uses F9, the same key as ToConsult, so the key alone cannot tell the two actions apart.
        /// </summary>
        public static FieldConstant AddItem = new FieldConstant("Adicionar F9", Keys.F9);
        public static FieldConstant RemoveItem = new FieldConstant("Remover F10", Keys.F10);
        public static FieldConstant Print = new FieldConstant("Imprimir F11", Keys.F11);
        /// <summary>
        /// Uses F11, the same key as Print.
        /// </summary>
        public static FieldConstant EditItem = new FieldConstant("Editar F11", Keys.F11);
        public static FieldConstant Close = new FieldConstant("Fechar Esc", Keys.Escape);
    }
}
