/*
 * Appends one message line to Serialize.log in the current working directory, opening and closing
 * the file on each call. The Exception overload adds the exception's message to the caller's text,
 * and any failure while writing is swallowed.
 */
using System;
using System.IO;

namespace ClsSerializar
{
    class Log
    {
        public static void Gravar(Exception E, String Msg)
        {
            Gravar(Msg + " Msg original " + E.Message);
        }

        public static void Gravar(String Msg)
        {
            try
            {
                String PathAtual = Directory.GetCurrentDirectory();
                String FileName = PathAtual + "\\Serialize.log";
                StreamWriter sw = new StreamWriter(FileName, true);
                sw.WriteLine(Msg);
                sw.Close();
            }
            catch { Msg = ""; }
        }
    }
}
