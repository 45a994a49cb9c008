/*
 * Writes error entries to a daily text log for a Windows Forms application. Each Save overload
 * funnels into Save(message, exception), which copies the text, stack trace and source into
 * instance fields and then calls GravarEventLog. Those fields are therefore shared state between
 * the last Save call and the write. The log goes into a LOGS folder under Path, one file per day,
 * appended to unless ResetLog is set. Write failures are shown in a message box and reported as a
 * false return rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Draberix.Log_Events
{
    [Serializable()]
    public class LogEvents
    {
        private string messageError = "";
        private string stackTrace = "";
        private string sourceError = "";
        private string version = "";
        /// <summary>
        /// Set from the process working directory when the object is created; the Path setter can
        /// point the log root elsewhere later.
        /// </summary>
        private string currentDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// When true, each write overwrites the day's file instead of appending, because the
        /// StreamWriter append flag is the negation of this value.
        /// </summary>
        private bool resetLogError = false;

        public LogEvents()
        {
            currentDirectory = Directory.GetCurrentDirectory();
        }

        public LogEvents(string Version)
            : this()
        {
            currentDirectory = Directory.GetCurrentDirectory();
            version = Version;
        }

        public string Path
        {
            get { return currentDirectory; }
            set { currentDirectory = value; }
        }

        public bool ResetLog
        {
            get { return resetLogError; }
            set { resetLogError = value; }
        }

        private bool GravarEventLog()
        {
            try
            {
                String line = "*";
                String dt = DateTime.Now.ToString();
                bool managedDiretory = false;
                // Used as is when Path has been set to null or empty; otherwise replaced by the
                // LOGS folder under Path.
                string localLOG_Directory = Directory.GetCurrentDirectory() + "\\LOGS\\";
                if (!String.IsNullOrEmpty(currentDirectory))
                {
                    localLOG_Directory = (currentDirectory + "\\LOGS\\");
                }
                try
                {
                    if (!Directory.Exists(localLOG_Directory))
                    {
                        Directory.CreateDirectory(localLOG_Directory);
                        managedDiretory = true;                        
                    }
                    else
                    {
                        managedDiretory = true;
                    }
                }
                catch
                {
                    managedDiretory = false;
                }

                StreamWriter w;

                // The file name holds only day, month and year, so every write on the same day
                // goes to the same file.
                if (!managedDiretory)
                    w = new StreamWriter(currentDirectory + "\\LogEvents_" + DateTime.Now.ToString("dd_MM_yyyy") + ".txt", !resetLogError, System.Text.Encoding.Default);
                else
                    w = new StreamWriter(localLOG_Directory + "\\LogEvents_" + DateTime.Now.ToString("dd_MM_yyyy") + ".txt", !resetLogError, System.Text.Encoding.Default);
                
                try
                {
                    if (managedDiretory)
                    {
                        try
                        {
                            w.WriteLine("Data.......: " + dt);
                            w.WriteLine("Computador.: " + SystemInformation.ComputerName);
                            w.WriteLine("Aplicação..: " + Application.ExecutablePath);

                            if (version != "")
                            {
                                w.WriteLine("Versão.....: " + version);
                            }

                            w.WriteLine("Mensagem...: \"" + messageError + "\"");

                            if (sourceError != null && sourceError != "")
                            {
                                w.WriteLine("Source.....: \"" + sourceError + "\"");
                            }

                            if (stackTrace != null && stackTrace != "")
                            {
                                w.WriteLine("Rastreio...: " + stackTrace.Trim());
                            }
                            w.WriteLine(" ");

                            // The separator is the message length capped at 40. "Falha" with an
                            // empty exception message gives "Falha / ", 8 characters, so eight
                            // asterisks; a 60-character message gives 40.
                            int fim = messageError.Length;
                            fim = fim > 40 ? 40 : fim;
                            line = line.PadRight(fim, '*');
                            w.WriteLine(line);
                            w.WriteLine(" ");
                        }
                        catch
                        {
                            // If writing any entry line fails, one fallback line containing the
                            // message is attempted before the writer is closed.
                            w.WriteLine("erro na gravação das linhas do log : " + messageError);
                        }
                    }
                }
                finally
                {
                    w.Close();
                }
                return true;
            }
            catch (Exception Ex)
            {
                // Failures opening the file also land here, so the user sees a box and the caller
                // gets false.
                MessageBox.Show("LogEvents: " + Ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Grava somente uma mensagem no log de erros.
        /// </summary>
        public bool Save(String aMessage)
        {
            // A new, never-thrown exception carries no stack trace, so the entry holds only the
            // message followed by " / ".
            return Save(aMessage, new Exception(""));
        }

        /// <summary>
        /// Grava somente uma exceção no log de erros.
        /// </summary>
        public bool Save(Exception aException)
        {
            return Save("", aException);
        }

        /// <summary>
        /// Grava uma exceção e uma mensagem no log de erros.
        /// </summary>
        public bool Save(String aMessage, Exception aException)
        {
            // The " / " separator is always added, so an exception-only call produces a message
            // that starts with " / ".
            messageError = aMessage + " / " + aException.Message;
            stackTrace = aException.StackTrace;
            sourceError = aException.Source;
            return GravarEventLog();
        }
    }
}
