/*
 * Saves objects to files and loads them back, either through BinaryFormatter or XmlSerializer, and
 * also offers an XElement round trip and a way to read an XML file into a DataSet after checking
 * it against an XSD schema. The Serialize and Deserialize overloads form a chain in which each
 * shorter overload fills one missing argument, such as the runtime or generic type, a
 * Globals.Settings default or a null extraTypes. Every call ends in the single full overload,
 * which does all path, directory, overwrite and stream work. Each Try overload wraps its matching
 * Serialize or Deserialize and turns any exception into false or null. The class keeps no state,
 * so calls can be made in any order.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

#endregion

namespace Draberix.Framework.IO
{
    /// <summary>
    /// Static class with no fields. Every method works only from its arguments and the values read
    /// from Globals.Settings, so concurrent callers share nothing here beyond the files on disk.
    /// </summary>
    [DraberixTestClass]
    public static class XmlFileHelper
    {
        #region Metodos publicos de persistencia e serializacao
        #region Serializacao

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize<T>(string fileName, T instance)
            where T : class, new()
        {
            // Any exception from the chain is absorbed here. That includes the
            // ArgumentNullException for an empty fileName, the DirectoryNotFoundException when the
            // folder is missing and may not be created, and the ArgumentException when the file
            // exists and overwrite is off.
            try
            {
                // Goes through Serialize<T>, so the XML root type is typeof(T), the static type,
                // and not the runtime type of instance. Format, overwrite and directory creation
                // all come from the Globals.Settings defaults.
                return Serialize(fileName, instance);
            }
            catch
            {
                // A false result does not say which step failed. Callers who need the reason
                // should call Serialize directly and catch the exception.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// especificado, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize<T>(string fileName, T instance, SerializeFormat format)
            where T : class, new()
        {
            // Same wrapper as the two-argument version, but the format is chosen by the caller.
            // Overwrite and directory creation still come from Globals.Settings.
            try
            {
                // An unhandled SerializeFormat value does not throw here. It reaches the full
                // overload, which then writes an empty file and returns true.
                return Serialize(fileName, instance, format);
            }
            catch
            {
                // Failures from BinaryFormatter or XmlSerializer, such as a type they cannot
                // handle, end up here as false. When that happens, any existing target file is
                // left untouched, because deletion happens only after serialization succeeded.
                return false;
            }
        }


        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize<T>(string fileName, T instance, SerializeFormat format,
                                           bool overwrite)
            where T : class, new()
        {
            // Caller controls both format and overwrite. Only directory creation falls back to
            // Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST.
            try
            {
                // With overwrite false and an existing file, the full overload throws
                // ArgumentException before serializing anything, so this returns false and the
                // file stays as it was.
                return Serialize(fileName, instance, format, overwrite);
            }
            catch
            {
                // Swallows every exception type, including IO errors raised while deleting the old
                // file or writing the new one.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize<T>(string fileName, T instance, SerializeFormat format,
                                           bool overwrite, bool createDestDirectoryPath)
            where T : class, new()
        {
            // Every behavioural flag is given by the caller. Only extraTypes is left out, and the
            // chain passes null for it.
            try
            {
                // With createDestDirectoryPath false and a missing folder, the full overload
                // throws DirectoryNotFoundException, which becomes false here.
                return Serialize(fileName, instance, format, overwrite, createDestDirectoryPath);
            }
            catch
            {
                // Catch-all, so this overload never throws to the caller.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize<T>(string fileName, T instance, SerializeFormat format,
                                           bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
            where T : class, new()
        {
            // The most explicit generic Try overload. It forwards every argument unchanged to
            // Serialize<T>, which adds only typeof(T).
            try
            {
                // extraTypes is used only by the Xml format. BinaryFormatter ignores it, and
                // ignores the type argument too.
                return Serialize(fileName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
            }
            catch
            {
                // Returns false on any exception, including one raised by the XmlSerializer
                // constructor when the type or the extra types cannot be mapped to XML.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, object instance)
        {
            // Non-generic entry point that works for types without a public parameterless
            // constructor at compile time, since there is no new() constraint here.
            try
            {
                // The type is taken from instance.GetType(). A null instance therefore raises
                // NullReferenceException before any file is touched, and that exception is turned
                // into false below.
                return Serialize(fileName, instance);
            }
            catch
            {
                // false can also mean the file was written but File.Exists reported it missing
                // afterwards, since the full overload returns that check as its result.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// especificado, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, object instance, SerializeFormat format)
        {
            // Runtime-type variant with caller-chosen format. Overwrite and directory creation use
            // the Globals.Settings defaults.
            try
            {
                // Because the runtime type is used, an instance of a derived class is serialized
                // as that derived class, unlike the generic overloads which use the declared T.
                return Serialize(fileName, instance, format);
            }
            catch
            {
                // Catch-all wrapper, so the caller only sees true or false.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, object instance, SerializeFormat format, bool overwrite)
        {
            // Runtime-type variant with caller-chosen format and overwrite flag.
            try
            {
                // Forwards to the object overload, which resolves instance.GetType() and then
                // continues down the chain.
                return Serialize(fileName, instance, format, overwrite);
            }
            catch
            {
                // Any failure, from a null instance to a locked target file, is reported as false.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, object instance, SerializeFormat format, bool overwrite,
                                        bool createDestDirectoryPath)
        {
            // Runtime-type variant in which only extraTypes is left out. It reaches the full
            // overload with extraTypes null.
            try
            {
                // No exception leaves this method; the call below is the only work it does.
                return Serialize(fileName, instance, format, overwrite, createDestDirectoryPath);
            }
            catch
            {
                // Returns false for every exception type.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, object instance, SerializeFormat format, bool overwrite,
                                        bool createDestDirectoryPath, Type[] extraTypes)
        {
            // Most explicit runtime-type Try overload. Every option passes through untouched.
            try
            {
                // For the Xml format, extraTypes lets the serializer handle members whose runtime
                // types differ from their declared types.
                return Serialize(fileName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
            }
            catch
            {
                // Returns false on any exception.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, Type objType, object instance)
        {
            // Explicit-type entry point. The caller names the type the XmlSerializer is built for,
            // which may be a base type of instance or differ from its runtime type.
            try
            {
                // objType matters only for the Xml format. With the Binary format the stored type
                // comes from the object itself.
                return Serialize(fileName, objType, instance);
            }
            catch
            {
                // Any exception, including a mismatch between objType and instance found by
                // XmlSerializer, yields false.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// especificado, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, Type objType, object instance, SerializeFormat format)
        {
            // Explicit type and format. Overwrite and directory creation still come from
            // Globals.Settings.
            try
            {
                // Forwards to the explicit-type Serialize chain, which fills the overwrite flag
                // next.
                return Serialize(fileName, objType, instance, format);
            }
            catch
            {
                // Returns false on any exception.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, Type objType, object instance, SerializeFormat format,
                                        bool overwrite)
        {
            // Explicit type, format and overwrite flag. Only directory creation uses the default
            // setting.
            try
            {
                // With overwrite false and the file present, no bytes are produced; the
                // ArgumentException is raised first.
                return Serialize(fileName, objType, instance, format, overwrite);
            }
            catch
            {
                // Returns false on any exception.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, Type objType, object instance, SerializeFormat format,
                                        bool overwrite, bool createDestDirectoryPath)
        {
            // Explicit type with all flags except extraTypes, which becomes null further down.
            try
            {
                // Forwards unchanged to the explicit-type Serialize overload.
                return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath);
            }
            catch
            {
                // Returns false on any exception.
                return false;
            }
        }

        /// <summary>
        /// Tenta serializar a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        public static bool TrySerialize(string fileName, Type objType, object instance, SerializeFormat format,
                                        bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            // The Try form of the full overload. It adds nothing but the catch-all.
            try
            {
                // Direct call into the method that does all the real work.
                return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath, extraTypes);
            }
            catch
            {
                // Every exception becomes false, so callers lose the exception type and message.
                return false;
            }
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize<T>(string fileName, T instance)
            where T : class, new()
        {
            // Uses the compile-time type T, not instance.GetType(). For the Xml format, an
            // instance of a class derived from T then needs that class listed in extraTypes, which
            // this overload cannot pass.
            Type objType = typeof (T);
            // Continues into the explicit-type chain, which adds the default format, overwrite
            // flag and directory flag in turn.
            return Serialize(fileName, objType, instance);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize<T>(string fileName, T instance, SerializeFormat format)
            where T : class, new()
        {
            // Same static-type rule as above, with the format given by the caller.
            Type objType = typeof (T);
            // The explicit-type overload next adds
            // Globals.Settings.OVERWRITE_FILE_TO_WRITE_IF_EXIST.
            return Serialize(fileName, objType, instance, format);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize<T>(string fileName, T instance, SerializeFormat format, bool overwrite)
            where T : class, new()
        {
            // typeof(T) is resolved at compile time, so a null instance does not fail here. It
            // reaches the serializer with objType still known.
            Type objType = typeof (T);
            // The next step adds Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST as the directory
            // flag.
            return Serialize(fileName, objType, instance, format, overwrite);
        }


        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>        
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize<T>(string fileName, T instance, SerializeFormat format, bool overwrite,
                                        bool createDestDirectoryPath)
            where T : class, new()
        {
            // Generic form in which only extraTypes is left out.
            Type objType = typeof (T);
            // The explicit-type overload adds a null extraTypes and calls the full overload.
            return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>       
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize<T>(string fileName, T instance, SerializeFormat format, bool overwrite,
                                        bool createDestDirectoryPath, Type[] extraTypes)
            where T : class, new()
        {
            // Generic form of the full overload. It only supplies typeof(T) as objType.
            Type objType = typeof (T);
            // This is the one generic path on which derived types can be registered through
            // extraTypes.
            return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, object instance)
        {
            // Runtime type of the instance. A null instance throws NullReferenceException here,
            // because GetType is called on it.
            Type objType = instance.GetType();
            // From here on this follows exactly the same chain as the explicit-type overloads.
            return Serialize(fileName, objType, instance);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// especificado, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, object instance, SerializeFormat format)
        {
            // Runtime type with caller-chosen format. A null instance fails here with
            // NullReferenceException.
            Type objType = instance.GetType();
            // Forwards with the resolved type so the default-filling chain can continue.
            return Serialize(fileName, objType, instance, format);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, object instance, SerializeFormat format, bool overwrite)
        {
            // Resolves the runtime type before continuing with caller-chosen format and overwrite
            // flag.
            Type objType = instance.GetType();
            // Only the directory flag is filled from settings after this step.
            return Serialize(fileName, objType, instance, format, overwrite);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, object instance, SerializeFormat format, bool overwrite,
                                     bool createDestDirectoryPath)
        {
            // Resolves the runtime type. Only extraTypes is left out.
            Type objType = instance.GetType();
            // Next step sets extraTypes to null and calls the full overload.
            return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, object instance, SerializeFormat format, bool overwrite,
                                     bool createDestDirectoryPath, Type[] extraTypes)
        {
            // Resolves the runtime type for the full overload. For the Xml format that type
            // becomes the XML root type.
            Type objType = instance.GetType();
            // Direct hand-off to the overload that does the real work.
            return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// padrão da Framework, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, Type objType, object instance)
        {
            // Default format comes from Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT, the same
            // setting Deserialize uses. A file written this way can therefore be read back with
            // the matching default overload.
            return Serialize(fileName, objType, instance, Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização 
        /// especificado, sobrescrevendo os arquivos de destino apenas caso já existam, criando o diretório de 
        /// destino caso não exista, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, Type objType, object instance, SerializeFormat format)
        {
            // The overwrite default comes from Globals.Settings, so whether an existing file is
            // replaced depends on that setting, not on this call.
            return Serialize(fileName, objType, instance, format, Globals.Settings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino caso não exista
        /// e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, Type objType, object instance, SerializeFormat format,
                                     bool overwrite)
        {
            // The directory-creation default also comes from Globals.Settings.
            return Serialize(fileName, objType, instance, format, overwrite,
                             Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e considerando apenas os tipos do objeto, sem levar em considerações os tipos extras.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, Type objType, object instance, SerializeFormat format,
                                     bool overwrite, bool createDestDirectoryPath)
        {
            // A null extraTypes is passed straight to the XmlSerializer constructor in the full
            // overload. Deserialize, by contrast, checks for null or empty before using
            // extraTypes.
            return Serialize(fileName, objType, instance, format, overwrite, createDestDirectoryPath, null);
        }

        /// <summary>
        /// Serializa a instância do objeto, no arquivo informado, utilizando o formato de serialização
        /// especificado, sobrescrevendo o arquivo de destino ou não, criando o diretório de destino quando não exista,
        /// especificado, e levando em consideração os tipos extras, caso seja necessário.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="instance">Instância do objeto ser que será serializado.</param>
        /// <param name="format">Formato da serialização.</param>
        /// <param name="overwrite">Flag que indica se o destino deve ser sobrescrito, caso já exista.</param>
        /// <param name="createDestDirectoryPath">Cria o diretório de destino, caso não exista.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na serialização.</param>
        /// <returns>Retorna true ou false para indicar se a serialização ocorreu com sucesso.</returns>
        [DraberixTestMethod]
        public static bool Serialize(string fileName, Type objType, object instance, SerializeFormat format,
                                     bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            // Only null and empty are rejected here. A name made of spaces passes on to path
            // resolution, which decides what happens to it.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "fileName cannot be null or empty.");

            // Relative names are turned into an absolute path first, so the directory check, the
            // existence check, the delete and the write all use the same path. Deserialize
            // resolves names the same way, so both read and write the same file.
            string filePath = FileHelper.GetAbsoluteFilePath(fileName);
            // The folder is derived from the resolved path, not from fileName, so a bare file name
            // still has a real parent folder to check.
            string dirPath = DirectoryHelper.GetDirectoryPath(filePath);
            // DirectoryInfo reads Exists once and caches it, which is why the object is replaced
            // below after creating the directory.
            var dir = new DirectoryInfo(dirPath);

            // Criando o diretorio de destino do arquivo, caso ainda não exista ele.
            if (!dir.Exists)
            {
                // When creation is not allowed, dir is left unchanged and still reports that it
                // does not exist, so the next check throws DirectoryNotFoundException.
                if (createDestDirectoryPath)
                {
                    // dir is reassigned to the object returned by CreateDirectory. Reusing the old
                    // DirectoryInfo would keep its cached Exists value of false and make the next
                    // check throw even though the folder now exists.
                    dir = Directory.CreateDirectory(dirPath);
                }
            }

            // Caso o caminho não exista, então lança a exceção indicando o erro.
            if (!dir.Exists)
                throw new DirectoryNotFoundException("Não é possível criar/encontrar o diretório de destino.");

            // Caso o arquivo a ser gerado já exista, então deve-se verificar se ele pode ser sobrescrito...
            if (File.Exists(filePath))
            {
                // Se a flag que determina que o arquivo de destino deve ser sobrescrito, estiver como false,
                // então deve-se disparar uma exceção, uma vez que o arquivo de destino já existe.
                if (!overwrite)
                    throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
            }

            // Serializa primeiro em memória, para que o arquivo existente só seja substituído após o sucesso.
            var ms = new MemoryStream();
            // All bytes go to the MemoryStream before the file is touched. If the serializer
            // throws, the method stops here and any existing file is left intact. A format other
            // than Binary or Xml matches no case and leaves the stream empty, so an empty file is
            // written.
            switch (format)
            {
                // BinaryFormatter stores the instance's own type information in the stream, so
                // objType and extraTypes play no part in this branch.
                case SerializeFormat.Binary:
                    // Creates a new formatter for every call. Nothing is cached between calls.
                    var binFormatter = new BinaryFormatter();
                    // Throws SerializationException when the object graph contains a type that is
                    // not marked serializable, and that happens before any file is changed.
                    binFormatter.Serialize(ms, instance);
                    break;

                // XmlSerializer writes only public readable and writable members, shaped by
                // objType. extraTypes adds the further types it may meet while writing.
                case SerializeFormat.Xml:
                    // Both objType and extraTypes decide how the XML is shaped. With objType set
                    // to a base class, the derived instance must have its type in extraTypes.
                    var xmlSerializer = new XmlSerializer(objType, extraTypes);
                    // Writes straight into the memory buffer. The XML declaration and encoding are
                    // chosen by XmlSerializer itself.
                    xmlSerializer.Serialize(ms, instance);
                    // Ends the Xml branch. The buffer now holds the whole document.
                    break;
            }

            // The old file is removed only after serialization succeeded. The overwrite rule was
            // already enforced above, so reaching this point with an existing file means overwrite
            // is true.
            if (File.Exists(filePath))
                FileHelper.Delete(filePath);

            // Cria sempre um novo arquivo, que será vazio, ou seja, devera ser sobrescrever com 
            // as informações e valores do objeto por meio da serialização.
            var fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write);
            // The write to disk happens only after the old file is gone, so an error here can
            // leave the target missing or partly written.
            try
            {
                // MemoryStream.WriteTo copies the whole buffer no matter where the stream position
                // is, so the position left by the serializer does not need resetting.
                ms.WriteTo(fs);
            }
            catch
            {
                // Rethrows the original exception unchanged, after the finally block releases the
                // file.
                throw;
            }
            finally
            {
                // Flushing and closing happen in finally, so the handle is released even when the
                // write throws. Otherwise the target would stay locked for later calls.
                fs.Flush();
                fs.Close();
                fs.Dispose();
            }

            // The result only confirms that the file exists after the write. It does not check the
            // content. For example, a failed WriteTo rethrows before reaching this point, so this
            // line returning true implies the copy finished.
            return File.Exists(filePath);
        }

        #endregion

        #region Deserializacao


        /// <summary>
        /// Tenta desserializar o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// padrão da Framework, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <returns>Retorna a instancia do objeto carregado ou null para indicar falha na desserialização.</returns>
        [DraberixTestMethod]
        public static T TryDeserialize<T>(string fileName)
            where T : class
        {
            // Generic read with the default format. Returns null both on failure and when the file
            // holds an object of a different type, because Deserialize<T> casts with as.
            try
            {
                // The call chain fills in Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT as the
                // format.
                return Deserialize<T>(fileName);
            }
            catch
            {
                // A missing file, unreadable content or a serializer error all give null, so
                // callers cannot tell these cases apart.
                return null;
            }
        }

        /// <summary>
        /// Tenta desserializar o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// especificado, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="format">Formato da deserialização.</param>
        /// <returns>Retorna a instancia do objeto carregado ou null para indicar falha na desserialização.</returns>
        [DraberixTestMethod]
        public static T TryDeserialize<T>(string fileName, SerializeFormat format)
            where T : class
        {
            // Generic read with a caller-chosen format, wrapped so that no exception escapes.
            try
            {
                // The format must match the one used when writing. For example, reading a Binary
                // file with Xml makes XmlSerializer throw, and that becomes null here.
                return Deserialize<T>(fileName, format);
            }
            catch
            {
                // Returns null on any exception.
                return null;
            }
        }

        /// <summary>
        /// Tenta desserializar o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// padrão da Framework, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>        
        /// <returns>Retorna a instancia do objeto carregado ou null para indicar falha na desserialização.</returns>
        [DraberixTestMethod]
        public static object TryDeserialize(string fileName, Type objType)
        {
            // Non-generic read with the default format. The result is typed as object and has to
            // be cast by the caller.
            try
            {
                // With the Binary format, objType is not used and the object comes back with
                // whatever type is stored in the file.
                return Deserialize(fileName, objType);
            }
            catch
            {
                // Returns null on any exception.
                return null;
            }
        }

        /// <summary>
        /// Tenta desserializar o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// especificado, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="format">Formato da deserialização.</param>
        /// <returns>Retorna a instancia do objeto carregado ou null para indicar falha na desserialização.</returns>
        [DraberixTestMethod]
        public static object TryDeserialize(string fileName, Type objType, SerializeFormat format)
        {
            // Non-generic read with a caller-chosen format, wrapped in a catch-all.
            try
            {
                // Goes to the overload that adds a null extraTypes.
                return Deserialize(fileName, objType, format);
            }
            catch
            {
                // Returns null on any exception.
                return null;
            }
        }


        /// <summary> 
        /// Desserializa o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// padrão da Framework, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <returns>Retorna a instancia do objeto carregado.</returns>
        [DraberixTestMethod]
        public static T Deserialize<T>(string fileName)
            where T : class
        {
            // Uses the same default-format setting as Serialize, so default writes and default
            // reads agree as long as that setting stays the same between them.
            return Deserialize<T>(fileName, Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT);
        }

        /// <summary> 
        /// Desserializa o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// especificado, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="format">Formato da deserialização.</param>
        /// <returns>Retorna a instancia do objeto carregado.</returns>
        [DraberixTestMethod]
        public static T Deserialize<T>(string fileName, SerializeFormat format)
            where T : class
        {
            // typeof(T) drives the Xml branch. The Binary branch ignores it.
            Type objType = typeof (T);
            // The as cast returns null instead of throwing when the stored object is not a T. For
            // example, a Binary file holding another class comes back as null with no exception.
            return Deserialize(fileName, objType, format) as T;
        }

        /// <summary> 
        /// Desserializa o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// padrão da Framework, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>        
        /// <returns>Retorna a instancia do objeto carregado.</returns>
        [DraberixTestMethod]
        public static object Deserialize(string fileName, Type objType)
        {
            // Default format filled from Globals.Settings.
            return Deserialize(fileName, objType, Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT);
        }

        /// <summary> 
        /// Desserializa o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// especificado, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="format">Formato da deserialização.</param>
        /// <returns>Retorna a instancia do objeto carregado.</returns>
        [DraberixTestMethod]
        public static object Deserialize(string fileName, Type objType, SerializeFormat format)
        {
            // Passes null extraTypes. The full overload then builds the XmlSerializer from objType
            // alone.
            return Deserialize(fileName, objType, format, null);
        }

        /// <summary> 
        /// Desserializa o arquivo informado e carregar a sua instância, utilizando o formato de deserialização
        /// especificado, sendo necessário que o objeto do arquivo informado seja do mesmo tipo especificado na solicitação.
        /// </summary>
        /// <param name="fileName">Nome do arquivo, incluindo ou não a extensão e diretório.</param>
        /// <param name="objType">Tipo do objeto.</param>
        /// <param name="format">Formato da deserialização.</param>
        /// <param name="extraTypes">Lista de tipos extras a serem considerados na desserialização.</param>
        /// <returns>Retorna a instancia do objeto carregado.</returns>
        [DraberixTestMethod]
        public static object Deserialize(string fileName, Type objType, SerializeFormat format, Type[] extraTypes)
        {
            // obj stays null when the format matches no case, so an unhandled format returns null
            // without reading the file.
            object obj = null;

            // The same path resolution as in Serialize, so the same fileName reaches the same file
            // in both directions.
            string filePath = FileHelper.GetAbsoluteFilePath(fileName);

            // PRecisa-se utilizar o método File.Open(), pois estamos falando de arquivos binarios, compactados e etc.
            FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);

            // The stream is already open, and a missing file has already thrown
            // FileNotFoundException at File.Open. The try only protects the parsing step.
            try
            {
                // The format is not checked against the file's content. The wrong choice surfaces
                // only as a serializer exception.
                switch (format)
                {
                    // Reads back whatever type is recorded in the stream. objType and extraTypes
                    // are not consulted in this branch.
                    case SerializeFormat.Binary:
                        // Creates a new formatter per call, like the write path.
                        var binFormatter = new BinaryFormatter();
                        // The stream is read from its start, which is where File.Open leaves it.
                        obj = binFormatter.Deserialize(fs);
                        break;

                    // XML branch. The root element must match what XmlSerializer expects for
                    // objType.
                    case SerializeFormat.Xml:
                        // The serializer is first built for objType alone and replaced only when
                        // extraTypes has at least one entry. Null and an empty array therefore
                        // behave the same here.
                        var xmlSerializer = new XmlSerializer(objType);
                        if (extraTypes != null && extraTypes.Count() > 0)
                            xmlSerializer = new XmlSerializer(objType, extraTypes);

                        // Throws InvalidOperationException when the XML does not match objType,
                        // and that is what the Try overloads turn into null.
                        obj = xmlSerializer.Deserialize(fs);
                        break;
                }
            }
            finally
            {
                // Closing in finally releases the shared read handle even when deserialization
                // throws, so a later Serialize call can delete the file.
                fs.Close();
            }

            // Returns the object as read, with no cast. The generic overloads apply their own as
            // cast afterwards.
            return obj;
        }
        #endregion
        #endregion

        #region Xml - XmlHelpers

        /// <summary>
        /// Serializa a instância do objeto, como um XML em um XElement.
        /// https://msdn.microsoft.com/en-us/library/system.xml.linq.xelement(v=vs.100).aspx?cs-save-lang=1&cs-lang=csharp#code-snippet-1
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="obj">Instância do objeto ser que será serializado.</param>
        /// <returns>Retorna uma representação em XML do objeto serializado.</returns>
        [DraberixTestMethod]
        public static XElement ToXElement<T>(T obj)
        {
            // Both the buffer and the writer are disposed by using blocks. The return inside them
            // still computes the XElement before disposal runs.
            using (var memoryStream = new MemoryStream())
            {
                // StreamWriter writes UTF-8 by default, which matches the UTF-8 decoding below.
                using (TextWriter streamWriter = new StreamWriter(memoryStream))
                {
                    // Built for the static type T, so a derived instance is subject to the same
                    // type limits as the generic Serialize overloads.
                    var xmlSerializer = new XmlSerializer(typeof (T));
                    // Serializes into the text writer, whose bytes go into memoryStream.
                    xmlSerializer.Serialize(streamWriter, obj);

                    // memoryStream.ToArray returns the whole buffer. Those bytes are decoded as
                    // UTF-8 and parsed, so the result is the document's root element, and the XML
                    // declaration is not part of an XElement.
                    return XElement.Parse(Encoding.UTF8.GetString(memoryStream.ToArray()));
                }
            }
        }

        /// <summary>
        /// Desserializa o objeto de um XML em um XElement, como instância do objeto informado na solicitação.
        /// https://msdn.microsoft.com/en-us/library/system.xml.linq.xelement(v=vs.100).aspx?cs-save-lang=1&cs-lang=csharp#code-snippet-1
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="xElement">XML que será desserializado para a instância do objeto.</param>
        /// <returns>Retorna a instância do objeto carregado do XML.</returns>
        [DraberixTestMethod]
        public static T FromXElement<T>(XElement xElement)
        {
            // ToString turns the element into text, and that text is encoded as UTF-8 for the
            // serializer to read. A null xElement throws NullReferenceException here.
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xElement.ToString())))
            {
                // Built for T. The root element of xElement must be the one XmlSerializer expects
                // for T, or Deserialize throws InvalidOperationException.
                var xmlSerializer = new XmlSerializer(typeof (T));
                // The serializer returns an object created for typeof(T), so the cast matches
                // whenever deserialization succeeds.
                return (T) xmlSerializer.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Método utilizado para validar os arquivos xml e xsd
        /// </summary>
        /// <param name="caminhoXml">Caminho do xml</param>
        /// <param name="caminhoXsd">Caminho do xsd</param>
        /// <returns></returns>
        private static bool ValidaXmlXsd(string caminhoXml, string caminhoXsd, out List<string> excecoes)
        {
            // erros collects schema and parse messages. It is kept separate from excecoes so the
            // lambda below has a local to capture.
            var erros = new List<string>();
            // The out parameter is assigned first, because every path, including the early
            // precondition failures, must leave it set.
            excecoes = new List<string>();
            // Captured by the lambda and passed by ref, so the handler can clear it. The final
            // value is set again from excecoes at the end, though.
            var xmlValido = true;

            // Each of the four nested checks (xml path, xml file, xsd path, xsd file) adds exactly
            // one message when it fails and skips validation entirely.
            if (!string.IsNullOrEmpty(caminhoXml))
            {
                // File.Exists is checked before the reader is created, so a missing XML file gives
                // a message instead of an exception.
                if (File.Exists(caminhoXml))
                {
                    // An empty XSD path stops processing here without opening the XML file.
                    if (!string.IsNullOrEmpty(caminhoXsd))
                    {
                        // Only with both files present does validation actually run.
                        if (File.Exists(caminhoXsd))
                        {
                            // ValidationType.Schema makes the reader check each node against the
                            // schemas assigned below while it reads.
                            var settings = new XmlReaderSettings
                                           {
                                               ValidationType = ValidationType.Schema
                                           };
                            // A fresh schema set per call, so schemas from earlier calls never mix
                            // into this validation.
                            var schemaSet = new XmlSchemaSet();
                            // Assigned before Add, but the set is shared by reference, so the
                            // order of these two lines does not change the result.
                            settings.Schemas = schemaSet;
                            // A null target namespace lets the set take it from the schema file. A
                            // schema that fails to load throws here, and that exception leaves
                            // this method without being caught.
                            schemaSet.Add(null, caminhoXsd);
                            // With a handler attached, schema violations are reported to it rather
                            // than thrown, so every violation is collected instead of stopping at
                            // the first one.
                            settings.ValidationEventHandler +=
                                (o, args) => ValidacaoEventHandler(o, args, ref erros, ref xmlValido);

                            // The reader reads from the XML file path with the schema-validating
                            // settings.
                            XmlReader reader = XmlReader.Create(caminhoXml, settings);
                            try
                            {
                                // Reads the whole document only to drive validation. The nodes
                                // themselves are not used.
                                while (reader.Read())
                                {
                                }
                            }
                            catch (XmlException xmlEx)
                            {
                                // Malformed XML, such as an unclosed tag, still throws
                                // XmlException even though a handler is attached. Its message is
                                // recorded like a schema error.
                                erros.Add(xmlEx.Message);
                                xmlValido = false;
                            }
                            finally
                            {
                                // Closing in finally releases the XML file. Copying erros into
                                // excecoes here hands the caller every collected message, whether
                                // the read finished or stopped with an XmlException.
                                reader.Close();
                                // After this, excecoes and erros are the same list.
                                excecoes = erros;
                            }
                        }
                        else
                            excecoes.Add("Arquivo xsd não foi encontrado.");
                    }
                    else
                        excecoes.Add("Caminho do arquivo xsd, não pode ser vazio ou null.");
                }
                else
                    excecoes.Add("Arquivo xml não foi encontrado, verifique o caminho ou o nome do arquivo informado.");
            }
            else
                excecoes.Add("Caminho do arquivo xml, não pode ser vazio ou null.");

            // The result depends only on the message count, which covers both precondition
            // messages and validation errors. For example, two schema violations leave two
            // messages and return false, and a clean file leaves zero and returns true.
            xmlValido = excecoes.Count == 0 ? true : false;
            return xmlValido;
        }

        /// <summary>
        /// Método para tratamento de exceção da validação do xml com xsd
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="listaExcecao"></param>
        /// <param name="xmlValido"></param>
        private static void ValidacaoEventHandler(object sender, ValidationEventArgs args,
                                                  ref List<string> listaExcecao, ref bool xmlValido)
        {
            // Runs once per validation message. The reader keeps going afterwards, so several
            // messages can pile up.
            xmlValido = false;
            // Adds to the same list object that ends up in excecoes, because the lambda passes the
            // captured erros by reference.
            listaExcecao.Add(args.Message);
        }

        /// <summary>
        /// Método utilizado para carregar uma estrutura de dados(dataset) através de um arquivo xml usando como
        /// template o arquivo xsd ambos passados como parâmetro
        /// </summary>
        /// <param name="localXml">Localização do arquivo Xml</param>
        /// <param name="localXsd">Localização do arquivo Xsd</param>
        /// <param name="excecoes">lista das excessões</param>
        /// <returns></returns>
        public static DataSet CarregaXmlDataSet(string localXml, string localXsd, out List<string> excecoes)
        {
            // A DataSet is always returned. When validation fails or an error occurs it stays
            // empty, and the reasons are in excecoes.
            var retorno = new DataSet();
            // Assigned so the out contract holds. ValidaXmlXsd then replaces it through its own
            // out parameter.
            excecoes = new List<string>();

            try
            {
                // The out argument aliases this method's excecoes. If ValidaXmlXsd throws, for
                // example on a schema that fails to load, excecoes already holds the list it
                // created, and the catch below appends to that list.
                bool valido = ValidaXmlXsd(localXml, localXsd, out excecoes);

                // Both sides are evaluated, and loading happens only when there are no messages
                // and the result is true. Because ValidaXmlXsd derives its result from the count,
                // the two conditions agree.
                if (excecoes.Count == 0 & valido)
                {
                    // The XML is opened a second time, only after validation has passed.
                    var arquivo = new FileStream(localXml, FileMode.Open);
                    // ReadXml builds tables from the XML itself. The XSD is used only for the
                    // validation above and is not loaded into the DataSet.
                    retorno.ReadXml(arquivo);
                    // Releases the file handle once the data has been read.
                    arquivo.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes one more message. The caller gets the partly filled or
                // empty DataSet together with the message list.
                excecoes.Add(ex.Message);
            }

            // Callers should check excecoes.Count, since the returned DataSet is never null.
            return retorno;
        }

        #endregion
    }
}
