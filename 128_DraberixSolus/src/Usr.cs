/*
 * Keeps the logged-in user's code, password, login and store as static fields shared across the
 * process; Loja starts as an empty _Loja.
 */
using System;

namespace Draberix.Solus
{
    public class _Loja
    {
        public Int32 Codigo = 0;
        public String Descricao = "";
        public String CNPJ = "";
    }    
    public static class Usr
    {
        public static Int32 Codigo = 0;
        public static String Senha = String.Empty;
        public static String LoginUsuario = String.Empty;
        public static _Loja Loja = new _Loja();
    }
}
