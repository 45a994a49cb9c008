#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.Core.TestTools;
#endregion

namespace Draberix.Framework.Core
{
    /// <summary>
    /// Biblioteca de funções de conversão para vários tipos de variáveis
    /// </summary>
    [DraberixTestClass]
    public static class ConvertType
    {
        /// <summary>
        /// Metódo privado, usado para converter as listas do objecto informado, 
        /// para Arrays do tipo de Lista alvo
        /// </summary>
        /// <param name="value">Objecto a reduzir</param>
        /// <param name="targetListType">Tipo a converter-se</param>
        /// <returns>Arrays do tipo de Lista alvo</returns>
        private static dynamic ToArray(dynamic value, Type targetListType)
        {

            dynamic newArray = null;

            // A null source gives a null array, not an empty one.
            if (value != null)
            {
                dynamic sourceType = value.GetType();


                Type listType = targetListType;

                // For an array target the element type is used, so each item is converted to the
                // element and not to the whole array type.
                if (targetListType.IsArray)
                    listType = targetListType.GetElementType();


                // Generic classes whose type name contains "List" are read with Count and an
                // indexer. Everything else is assumed to have Length and an indexer, such as an
                // array.
                if (sourceType.IsClass && sourceType.IsGenericType && sourceType.ToString().Contains("List"))
                {
                    int lenght = value.Count;
                    newArray = Array.CreateInstance(listType, lenght);


                    for (int i = 0; i < lenght; i++)
                        newArray[i] = ConvertTo(value[i], listType);
                }
                else
                {
                    int lenght = value.Length;
                    newArray = Array.CreateInstance(listType, lenght);


                    for (int i = 0; i < lenght; i++)
                        newArray[i] = ConvertTo(value[i], listType);
                }
            }

            return newArray;

        }


        /// <summary>
        /// Converte o argumento para um Array do tipo de Lista alvo
        /// </summary>
        /// <param name="value">Objecto a reduzir</param>
        /// <returns>Arrays do tipo de Lista alvo</returns>
        public static T[] ToArray<T>(dynamic value)
        {
            // A null result casts to a null T[].
            return (T[])ToArray(value, typeof(T));
        }
        private static DataTable ToDataTable(dynamic source, Type type)
        {
            DataTable dataTable = new DataTable();
            dataTable.TableName = "Table";

            dynamic sourceType = source.GetType();

            // A primitive element type gives a single "Value" column, and each item becomes one
            // row.
            if (type.IsPrimitiveType())
            {
                DataColumn column = new DataColumn("Value", type);
                dataTable.Columns.Add(column);

                if (sourceType.IsClass && sourceType.IsGenericType && sourceType.ToString().Contains("List"))
                {
                    foreach (var item in source)
                        Draberix.Framework.Core.Helpers.DataRowHelper.SetDataRow(dataTable, item);
                }
                else
                {
                    Draberix.Framework.Core.Helpers.DataRowHelper.SetDataRow(dataTable, source);
                }
            }
            else if (type == typeof(DbDataReader))
            {
                // A reader is loaded into a DataSet under the name "Table", and that table
                // replaces the empty one created above. The reader is consumed in the process.
                DataSet ds = new DataSet();


                var dataReader = source as IDataReader;

                ds.Load(dataReader, LoadOption.PreserveChanges, dataTable.TableName);

                dataTable = ds.Tables[0];

            }
            else
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(type);

                foreach (PropertyDescriptor prop in properties)
                {
                    // Nullable properties become columns of their underlying type, because
                    // DataTable columns cannot be of type Nullable<T>.
                    Type t = Nullable.GetUnderlyingType(prop.PropertyType);

                    if (t != null)
                        dataTable.Columns.Add(prop.Name, t);
                    else
                        dataTable.Columns.Add(prop.Name, prop.PropertyType);
                }


                // A single object without list shape becomes a one-row table.
                if (sourceType.IsClass && sourceType.IsGenericType && sourceType.ToString().Contains("List"))
                {
                    foreach (var item in source)
                        Draberix.Framework.Core.Helpers.DataRowHelper.SetDataRow(dataTable, item);
                }
                else
                {
                    Draberix.Framework.Core.Helpers.DataRowHelper.SetDataRow(dataTable, source);
                }

            }

            return dataTable;

        }

        /// <summary>
        /// Converte o objecto para DataTable (Primitivos, Listas de Primitivos, Objectos Simples, Listas de Objectos)
        /// </summary>
        /// <param name="source">Objecto a ser convertido para DataTable</param>
        /// <returns>Objecto DataTable</returns>
        public static DataTable ToDataTable<T>(IList<T> source)
        {
            return ToDataTable(source, typeof(T));
        }
        /// <summary>
        /// Converte a DataTable informada para Lista do tipo informado
        /// </summary>
        /// <typeparam name="T">Tipo de Lista desejada</typeparam>
        /// <param name="table">DataTable de entrada</param>
        /// <returns>Lista Tipada</returns>
        public static List<T> ToList<T>(DataTable table)
        {
            return (List<T>)ConvertType.ToList(table, typeof(T));
        }
        /// <summary>
        /// Converte a DataTable para uma lista tipada do tipo <paramref name="listType"/>
        /// </summary>
        /// <param name="source">Objecto a converter</param>
        /// <param name="listType">Tipo da Lista alvo</param>
        /// <returns>Uma lista do tipo <paramref name="listType"/>; Null se a convertsão falhar</returns>
        private static dynamic ToList(dynamic source, Type listType)
        {

            // Dispatch happens by the runtime type. A DataTable is matched by column name, a
            // reader by its schema, and collections item by item.
            if (source is DataTable)
            {

                DataTable dataTable = (DataTable)source;
                return ConvertDataTableToList(dataTable, listType);
            }
            else if (source is IDataReader)
            {
                IDataReader dataReader = (IDataReader)source;
                return ToList(dataReader, listType);
            }
            else
            {
                dynamic sourceType = source.GetType();

                // Sources that are not an array or a collection give null, not an empty list.
                if (sourceType.IsArray || source is System.Collections.ICollection)
                    return ConvertArrayToList(source, listType);
                else
                    return null;
            }
        }
        private static object ConvertArrayToList(dynamic args, Type listType)
        {
            dynamic result = Activator.CreateInstance(typeof(List<>).MakeGenericType(new Type[] { listType }));

            // Collections report Count and arrays report Length. Both must support an index.
            dynamic length = 0;
            if (args is System.Collections.ICollection)
                length = args.Count;
            else
                length = args.Length;



            for (int i = 0; i < length; i++)
            {
                bool isValid = true;
                if (null != args[i])
                {
                    Type type = ((object)args[i]).GetType();
                    // Items whose direct base type is the element type are added unconverted, so
                    // that derived objects keep their own type.
                    if (type.BaseType == listType)
                    {
                        isValid = false;
                        result.Add(args[i]);
                    }
                }

                if (isValid)
                {
                    result.Add(ConvertType.ConvertTo(args[i], listType));
                }
            }

            return result;
        }
        private static object ConvertDataTableToList(dynamic dataTable, Type listType)
        {
            dynamic list = Activator.CreateInstance(typeof(List<>).MakeGenericType(new Type[] { listType }));
            List<string> columns = new List<string>();

            // Column names are collected once so that each property is matched to a column
            // ignoring case.
            for (int i = 0; i < dataTable.Columns.Count; i++)
                columns.Add(dataTable.Columns[i].ColumnName);

            // Lista de Propriedades do Tipo 
            PropertyInfo[] props = listType.GetProperties();
            List<PropertyInfo> list2 = props.ToList().FindAll(delegate (PropertyInfo pro)
            {
                return columns.Exists(delegate (string c) { return c.Equals(pro.Name, StringComparison.OrdinalIgnoreCase); });
            });
            PropertyInfo[] supportedProperties = list2.ToArray();
            int numberOfSupportedProperties = supportedProperties.Length;

            // When no property matches any column, an empty list is returned even if the table has
            // rows.
            if (numberOfSupportedProperties > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow row = dataTable.Rows[i];
                    // The element type needs a public parameterless constructor, because every row
                    // creates a new instance.
                    dynamic item = Activator.CreateInstance(listType);
                    for (int j = 0; j < numberOfSupportedProperties; j++)
                    {
                        object value = null;
                        PropertyInfo prop = supportedProperties[j];
                        try
                        {
                            value = row[prop.Name];
                        }
                        catch
                        {
                            // A column that cannot be read is skipped, and the property keeps its
                            // initial value.
                            continue;
                        }
                        // A DBNull cell leaves the property at its initial value and does not set
                        // the configured default.
                        if (value == System.DBNull.Value)
                            continue;
                        // Each cell is converted with ConvertTo, so rounding and defaults apply,
                        // and nullable properties get a value.
                        value = value.ConvertTo(prop.PropertyType);
                        prop.SetValue(item, value, null);
                    }
                    list.Add(item);
                }
            }

            return list;
        }


        /// <summary>
        /// Converte um DataReader para uma List do tipo T
        /// </summary>
        /// <param name="dataReader">Leitor DataReader</param>
        /// <returns>Lista do tipo T</returns>
        public static List<T> ToList<T>(IDataReader dataReader)
        {
            return (List<T>)ConvertType.ToList(dataReader, typeof(T));
        }
        /// <summary>
        /// Converte o DataReader <paramref name="dataReader"/> em uma Lista 
        /// do tipo <paramref name="listType"/>
        /// </summary>
        /// <param name="dataReader">Leitor DataReader</param>
        /// <param name="listType">Tipo de Lista desejado.</param>
        /// <returns>Objecto do tipo lista.</returns>
        public static object ToList(IDataReader dataReader, Type listType)
        {
            dynamic list = Activator.CreateInstance(typeof(List<>).MakeGenericType(new Type[] { listType }));

            // Column names come from the reader's schema table, and its ColumnName field is read
            // once before any row is read.
            DataTable dt = dataReader.GetSchemaTable();

            List<string> columns = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
                columns.Add(dt.Rows[i]["ColumnName"].ToString());

            // Lista de Propriedades do Tipo 
            PropertyInfo[] props = listType.GetProperties();
            List<PropertyInfo> list2 = props.ToList().FindAll(delegate (PropertyInfo pro)
            {
                // Names here are compared with the current culture ignoring case, while the
                // DataTable path uses ordinal comparison. Some culture-specific names can
                // therefore match differently.
                return columns.Exists(delegate (string c) { return c.Equals(pro.Name, StringComparison.CurrentCultureIgnoreCase); });
            });
            PropertyInfo[] supportedProperties = list2.ToArray();
            int numberOfSupportedProperties = supportedProperties.Length;

            if (numberOfSupportedProperties > 0)
            {
                // The reader is read to the end, and once consumed it cannot be reused. It is not
                // closed here.
                while (dataReader.Read())
                {
                    dynamic item = Activator.CreateInstance(listType);
                    for (int i = 0; i < numberOfSupportedProperties; i++)
                    {
                        object value = null;
                        PropertyInfo prop = supportedProperties[i];
                        try
                        {
                            value = dataReader[prop.Name];
                        }
                        catch
                        {
                            continue;
                        }
                        if (value == System.DBNull.Value)
                            continue;
                        value = value.ConvertTo(prop.PropertyType);
                        prop.SetValue(item, value, null);
                    }
                    list.Add(item);
                }
            }

            return list;
        }
        #region Métodos Privados

        /// <summary>
        /// Tenta converter o valor informado para o tipo de convenção do método.
        /// </summary>
        /// <typeparam name="T">Tipo de conversão pretendido</typeparam>
        /// <param name="value">Valor a converter</param>
        /// <param name="output">Valor de retorno da conversão. 
        /// Caso a convenção falhe, será atribuido o valor defeito da convenção</param>
        /// <returns>True se a conversão tiver tido êxito; caso contrário False</returns>
        private static bool TryChangeType<T>(object value, ref T output)
        {
            try
            {
                // Any exception from ChangeType counts as a failed conversion. Output keeps the
                // value it held before the call.
                output = ConvertType.ChangeType<T>(value);
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Muda o tipo do valor informado para o tipo informado
        /// </summary>
        /// <typeparam name="T">Tipo de conversão pretendido</typeparam>
        /// <param name="value">Valor a ser convertido para o tipo informado</param>
        /// <returns>Retorna o valor convertido para o tipo informado</returns>
        private static T ChangeType<T>(object value)
        {
            return (T)ChangeType(value, typeof(T));
        }
        /// <summary>
        /// Tenta mudar o tipo do valor informado para o tipo informado
        /// </summary>
        /// <param name="value">Valor a ser convertido para o tipo informado</param>
        /// <param name="conversionType">Tipo de conversão pretendido</param>
        /// <param name="output">Valor convertido para o tipo informado
        /// Caso a conversão falhe será definido como Null</param>
        /// <returns>True se a conversão tiver tido êxito; caso contrário False</returns>
        private static bool TryChangeType(object value, Type conversionType, out object output)
        {
            // Output is cleared first so that a failure always leaves null and never a partial
            // value.
            output = null;


            try
            {
                output = ChangeType(value, conversionType);
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Muda o tipo do valor informado para o tipo informado
        /// </summary>
        /// <param name="value">Valor a ser convertido para o tipo informado</param>
        /// <param name="conversionType">Tipo de conversão pretendido</param>
        /// <returns>Retorna o valor convertido para o tipo informado</returns>
        private static object ChangeType(object value, Type conversionType)
        {
            dynamic output = null;
            conversionType = Nullable.GetUnderlyingType(conversionType) ?? conversionType;

            if (conversionType.IsEnum)
            {
                // Enum.Parse is case-insensitive. A null or unknown name throws, and the Try
                // callers report that as failure.
                string strValue = value.AsString();
                output = Enum.Parse(conversionType, strValue, true);
            }
            else if (conversionType == typeof(string))
            {
                output = Convert.ToString(value);
            }
            else
            {
                if (value != null)
                {
                    dynamic sourceType = value.GetType();

                    // This DBNull branch does not stop the call, because the line that follows
                    // still converts the original value.
                    if (sourceType == typeof(DBNull))
                    {
                        output = null;
                    }
                }
                // Convert.ChangeType does not rescue null for value types or DBNull, so the caller
                // sees an exception and uses its default.
                output = Convert.ChangeType(value, conversionType);
            }

            return output;
        }
        #endregion

        #region Métodos para Conversão Dinâmica

        #region Conversão Generic

        /// <summary>
        /// Tenta converter um objecto em formato genérico, para o tipo do tipo destino
        /// </summary>
        /// <param name="obj">Objecto a converter</param>
        /// <param name="output">Se a conversão não for possível este parâmetro contém Null, caso contrário
        /// terá o tipo final esperado</param>
        /// <returns>True se a conversão for bem sucedida; caso contrário false</returns>
        public static bool TryConvertTo<T>(dynamic obj, ref T output)
        {
            try
            {
                output = ConvertType.ConvertTo<T>(obj);
            }
            catch
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Tenta converter um objecto
        /// </summary>
        /// <param name="obj">Objecto a converter</param>
        /// <param name="output">Se a conversão não for possível este parâmetro contém Null, caso contrário
        /// terá o tipo final esperado</param>
        /// <returns>True se a conversão for bem sucedida; caso contrário false</returns>
        public static bool TryConvertTo(dynamic obj, Type conversionType, ref dynamic output)
        {
            try
            {
                output = ConvertType.ConvertTo(obj, conversionType);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Realiza a conversão para o tipo informado, com um sistema de tentativa de conversão mais elaborado.
        /// </summary>
        /// <param name="obj">Valor original</param>
        /// <param name="targetType">Tipo final desejado</param>
        /// <returns>Retorna o valor do tipo informado, ou NULL caso a conversão falhe</returns>
        public static dynamic ConvertTo(dynamic obj, Type targetType)
        {
            return ConvertType.ConvertTo(obj, targetType, true);
        }

        /// <summary>
        /// Converte um objecto para o tipo indicado.
        /// Caso obj seja null, o resultado será null.
        /// Caso <code>value.StringValue === default(object)</code> e <paramref name="enforceConvertion"/> == True, 
        /// o valor final será o respectivo valor <paramref name="targetType"/>
        /// Caso <code>value.StringValue === default(object)</code> e  <paramref name="enforceConvertion"/> == False, 
        /// o valor final será nulo.
        /// Caso o tipo alvo não seja suportado, o resultado será nulo.
        /// </summary>
        /// <param name="obj">Objecto a converter</param>
        /// <param name="targetType">Tipo alvo da convenção</param>
        /// <param name="enforceConvertion">Se verdadeiro, converte também valores vazios. 
        /// Do contrário retorna null.</param>
        /// <returns>null; Object  no formato <paramref name="targetType"/></returns>
        public static dynamic ConvertTo(dynamic obj, Type targetType, bool enforceConvertion)
        {
            // A value that already has the target type is returned as it is, without defaults or
            // rounding. For example, a double passed with typeof(double) keeps all its decimals.
            if (obj != null)
            {
                dynamic objType = obj.GetType();
                if (objType == targetType)
                {
                    return obj;
                }

                // With enforceConvertion, DBNull is turned into null and goes on to the type
                // converter, which then returns its configured default.
                if (objType == typeof(DBNull))
                {
                    if (!enforceConvertion)
                    {
                        return null;
                    }
                    else
                    {
                        obj = null;
                    }
                }
            }

            dynamic output = null;





            // Nullable targets go through the same converters as non-nullable ones, so a missing
            // value gives the configured default and never null.
            if (targetType == typeof(String))
            {
                output = ConvertType.ToString(obj);
            }
            else if (targetType == typeof(Decimal) || targetType == typeof(Decimal?))
            {
                output = ToDecimal(obj);
            }
            else if (targetType == typeof(Single) || targetType == typeof(Single?))
            {
                output = ToSingle(obj);
            }
            else if (targetType == typeof(Int16) || targetType == typeof(Int16?))
            {
                output = ToInt16(obj);
            }
            else if (targetType == typeof(Int32) || targetType == typeof(Int32?))
            {
                output = ToInt32(obj);
            }
            else if (targetType == typeof(Int64) || targetType == typeof(Int64?))
            {
                output = ToInt64(obj);
            }
            else if (targetType == typeof(Boolean) || targetType == typeof(Boolean?))
            {
                output = ToBool(obj);
            }
            else if (targetType == typeof(Double) || targetType == typeof(Double?))
            {
                output = ToDouble(obj);
            }
            else if (targetType == typeof(Char) || targetType == typeof(Char?))
            {
                output = ToChar(obj);
            }
            else if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
            {
                output = ToDateTime(obj);
            }
            else if (targetType == typeof(DataTable))
            {
                // The DataTable branch reads obj.GetType(), so a null or DBNull source throws
                // here.
                Type objType = obj.GetType();
                if (objType.IsClass && objType.IsGenericType && objType.ToString().Contains("List"))
                {
                    output = ConvertType.ToDataTable(obj, objType.GetGenericArguments()[0]);
                }
                else if (objType.BaseType != null && objType.BaseType == typeof(System.Data.Common.DbDataReader))
                {
                    output = ConvertType.ToDataTable(obj, objType.BaseType);
                }
                else
                {
                    output = ConvertType.ToDataTable(obj, objType);
                }
            }
            else if (targetType.IsArray)
            {
                output = ConvertType.ToArray(obj, targetType);
            }
            else if (targetType.IsClass && targetType.IsGenericType && targetType.ToString().Contains("List"))
            {
                output = ConvertType.ToList(obj, targetType.GetGenericArguments()[0]);
            }
            else if (targetType == typeof(Object))
            {
                // Object targets get the value unchanged. A DBNull converted earlier arrives here
                // as null.
                output = obj;
            }
            else
            {
                // Enums and other types go through ChangeType. Enums are parsed by name or number,
                // ignoring case.
                output = ConvertType.ChangeType(obj, targetType);
            }

            return output;
        }

        /// <summary>
        /// Converte o objecto para o tipo informado de forma genérica
        /// </summary>
        /// <typeparam name="T">Tipo pretendido</typeparam>
        /// <param name="obj">Objecto a converter</param>
        /// <returns>Retorna o objecto no tipo pretendido</returns>
        public static T ConvertTo<T>(dynamic obj)
        {
            Type targetType = typeof(T);

            // If the converter returns null for a value-type T, this cast throws. TryConvertTo
            // catches that exception.
            return (T)ConvertType.ConvertTo(obj, targetType);
        }
        #endregion

        #region Conversão Booleana
        /// <summary>
        /// Converte um caractere em um Boolean
        /// </summary>
        /// <param name="value">Caractere de entrada</param>
        /// <param name="defaultValue">Resultado devolvido caso não seja possível converter o material de entrada</param>
        /// <returns></returns>
        private static bool ToBoolOrDefault(char value, bool defaultValue)
        {
            foreach (string trueValue in Globals.Settings.CONV_STRING_TO_BOOL_TRUE)
            {
                // Configured true strings that are empty are skipped, which keeps the [0] index
                // from throwing.
                if (trueValue.Length > 0)
                    if (value.ToString().Equals(trueValue[0].ToString(), StringComparison.CurrentCultureIgnoreCase)) return true;
            }
            return defaultValue;
        }

        /// <summary>
        /// Converte uma string em um Boolean
        /// </summary>
        /// <param name="value">Texto de entrada</param>
        /// <param name="defaultValue">Resultado devolvido caso não seja possível converter o material de entrada</param>
        /// <returns></returns>
        private static bool ToBoolOrDefault(string value, bool defaultValue)
        {
            if (value != null)
            {
                foreach (string trueValue in Globals.Settings.CONV_STRING_TO_BOOL_TRUE)
                {
                    // A null value skips the loop, so the method returns the default.
                    if (value.Equals(trueValue, StringComparison.CurrentCultureIgnoreCase)) return true;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Converte um double em um Boolean.
        /// Se <paramref name="value"/> for maior que <code>Long.Max_Value</code>, 
        /// o valor da conversão será <code>true</code>.
        /// Se <paramref name="value"/> for menor que <code>Long.Min_Value</code>, 
        /// o valor da conversão será <code>false</code>.
        /// Caso contrário, o valor resultante será produto da conversão do <paramref name="value"/> recebido para tipo longo.
        /// </summary>
        /// <param name="value">Valor double a converter em booleano.</param>
        /// <returns>booleano de entrada.</returns>
        private static bool ToBool(double value)
        {
            double val = ToDouble(value, 0);
            // Values above the long range are clamped to Int64.MaxValue, so they follow the same
            // rule as the largest positive long. This step has to come before ChangeType<long>,
            // which would otherwise throw on an overflowing value.
            if (val > Int64.MaxValue)
                return ToBool(Int64.MaxValue);
            else if (val < Int64.MinValue)
                return ToBool(Int64.MinValue);
            else
                return ToBool(ChangeType<long>(val));
        }

        /// <summary>
        /// Converte um float em um Boolean.
        /// Se <paramref name="value"/> for maior que <code>Long.Max_Value</code>, 
        /// o valor da conversão será <code>true</code>.
        /// Se <paramref name="value"/> for menor que <code>Long.Min_Value</code>, 
        /// o valor da conversão será <code>false</code>.
        /// Caso contrário, o valor resultante será produto da conversão do <paramref name="value"/> recebido para tipo longo.
        /// </summary>
        /// <param name="value">Valor float a converter em booleano.</param>
        /// <returns>Boolean value.</returns>
        private static bool ToBool(float value)
        {
            // Unlike the double overload, there is no rounding here. The fraction is resolved by
            // Convert.ChangeType, so 0.5f becomes 0 and 1.5f becomes 2.
            if (value > Int64.MaxValue)
                return ToBool(Int64.MaxValue);
            else if (value < Int64.MinValue)
                return ToBool(Int64.MinValue);
            else
                return ToBool(ChangeType<long>(value));
        }

        /// <summary>
        /// Converte um long em um Boolean.
        /// Caso <paramref name="value"/> seja igual a zero, a conversão será <code>false</code>.
        /// Caso <paramref name="value"/> seja maior que zero, a conversão será <code>true</code>.
        /// </summary>
        /// <param name="value">Valor ulong a converter em booleano.</param>
        /// <returns>Boolean value.</returns>
        private static bool ToBool(ulong value)
        {
            // A ulong can only overflow upward, so it is clamped to Int64.MaxValue and never
            // reaches the negative branch.
            if (value > Int64.MaxValue)
                return ToBool(Int64.MaxValue);
            return ToBool(ChangeType<long>(value));
        }

        /// <summary>
        /// Converte um decimal em um Boolean.
        /// Se <paramref name="value"/> for maior que <code>Long.Max_Value</code>, 
        /// o valor da conversão será <code>true</code>.
        /// Se <paramref name="value"/> for menor que <code>Long.MinValue</code>, 
        /// o valor da conversão será <code>false</code>.
        /// Caso contrário, o valor resultante será produto da conversão do <paramref name="value"/> recebido para tipo longo.
        /// </summary>
        /// <param name="value">Valor decimal a converter em booleano.</param>
        /// <returns>Booliano correspondente ao <paramref name="value"/></returns>
        private static bool ToBool(decimal value)
        {
            // The decimal is first rounded to 0 places using the global rule, the same way the
            // double overload does it.
            decimal val = ToDecimal(value, 0);
            if (val > Int64.MaxValue)
                return ToBool(Int64.MaxValue);
            else if (val < Int64.MinValue)
                return ToBool(Int64.MinValue);
            else
                return ToBool(ChangeType<long>(val));
        }

        /// <summary>
        /// Converte um long em um Boolean de acordo com a configuração da propriedade 
        /// <paramref name="CONV_BOOL_RULE"/>.
        /// </summary>
        /// <param name="value">Valor Long a converter.</param>
        /// <returns>O valor do boolean resultante da conversão.
        /// </returns>
        private static bool ToBool(long value)
        {
            // CONV_BOOL_RULE decides how a number maps to true. With NumberGreaterThanZeroIsTrue,
            // -5 is false. With NumberOtherThanOneIsFalse, only 1 is true. Any other rule treats
            // every non-zero value as true.
            switch (Globals.Settings.CONV_BOOL_RULE)
            {
                case BooleanRule.NumberGreaterThanZeroIsTrue:
                    return value > 0;
                case BooleanRule.NumberOtherThanOneIsFalse:
                    return value == 1;
                default:
                    break;
            }
            return value != 0;
        }



        /// <summary>
        /// Converte o objecto informado para Boolean
        /// </summary>
        /// <param name="value">Objecto na entrada</param>
        /// <returns>Retorna o equivalente convertido em Boolean</returns>
        [DraberixTestMethod]
        public static bool ToBool(object value)
        {
            return ToBoolOrDefault(value, Globals.Settings.CONV_TYPE_TO_BOOL);
        }

        /// <summary>
        /// Converte o valor informado para Boolean. Caso a conversão falhe 
        /// é retornado como resultado o valor informado em <paramref name="defaultValue"/>
        /// </summary>
        /// <param name="value">Valor a converter</param>
        /// <param name="defaultValue">Valor de defeito</param>
        /// <returns>Valor resultante da conversão ou valor por defeito</returns>
        public static bool ToBoolOrDefault(object value, bool defaultValue)
        {
            // null and DBNull do not throw. They give the default that was passed in.
            if (value == null) return defaultValue;

            Type sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            // A char is compared with the first character of each true string in the settings. It
            // never returns false directly: when nothing matches, it falls back to the default.
            if (sourceType == typeof(char)) return ToBoolOrDefault((char)value, defaultValue);
            // Text is true only when it equals one of the configured true strings, ignoring case.
            // Any other text, including "false", gives the default and not false.
            if (sourceType == typeof(string)) return ToBoolOrDefault((string)value, defaultValue);
            if (sourceType == typeof(bool)) return (bool)value;
            if (sourceType == typeof(float)) return ToBool((float)value);
            if (sourceType == typeof(byte) || sourceType == typeof(sbyte) ||
                sourceType == typeof(short) || sourceType == typeof(ushort) ||
                sourceType == typeof(int) || sourceType == typeof(uint) ||
                sourceType == typeof(long)) return ToBool(ChangeType<long>(value));
            if (sourceType == typeof(ulong)) return ToBool((ulong)value);
            if (sourceType == typeof(double)) return ToBool((double)value);
            if (sourceType == typeof(decimal)) return ToBool((decimal)value);

            // Any remaining type goes through its string form and
            // Boolean.TryParse. Empty text becomes null so that TryParse fails and the default is
            // used.
            bool outputValue = false;
            string strValue = null;

            if (value != null)
                strValue = ConvertType.ToString(value);

            if (String.IsNullOrEmpty(strValue))
                strValue = null;

            if (!Boolean.TryParse(strValue, out outputValue))
                outputValue = defaultValue;

            return outputValue;
        }
        #endregion

        #region Conversão  Char
        /// <summary>
        /// Converte um booleano em um Caractere utilizando o valor atribuido aos tipos apartir da convenção.
        /// </summary>
        /// <param name="value">Valor booleano a converter.</param>
        /// <param name="defaultValue">Valor que devolvido caso a convenção falhe</param>
        /// <returns>Caractere resultante da conversão</returns>
        private static char ToCharOrDefault(Boolean value, char defaultValue)
        {
            // defaultValue is never used. A bool always maps to one of the two configured
            // characters.
            if (value == true)
                return Globals.Settings.CONV_BOOL_TRUE_TO_CHAR;

            return Globals.Settings.CONV_BOOL_FALSE_TO_CHAR;
        }
        /// <summary>
        /// Converte uma string em um char baseado na 
        /// correspondência do valor da string dentro do não dos vetores definidos
        /// pelos parametros <paramref name="CONV_STRINGS_TO_CHAR"/> e 
        /// <paramref name="CONV_STRINGS_CHAR_TO_CHAR"/>.
        /// </summary>
        /// <param name="value">Valor de texto a converter</param>
        /// <param name="defaultValue">Valor que devolvido caso a convenção falhe</param>
        /// <returns>Caractere resultante da conversão</returns>
        private static char ToCharOrDefault(String value, char defaultValue)
        {
            // Text is looked up in CONV_STRINGS_TO_CHAR, and the first character of the entry at
            // the same index in CONV_STRINGS_CHAR_TO_CHAR is returned. Both arrays must line up by
            // index, and the second must be at least as long as the first, or the lookup throws.
            if (!String.IsNullOrEmpty(value))
            {
                if ((Globals.Settings.CONV_STRINGS_TO_CHAR != null) && (Globals.Settings.CONV_STRINGS_CHAR_TO_CHAR != null))
                {
                    for (int i = 0; i < Globals.Settings.CONV_STRINGS_TO_CHAR.Length; i++)
                    {
                        if (Globals.Settings.CONV_STRINGS_TO_CHAR[i].IsNotNullOrEmpty() &&
                            Globals.Settings.CONV_STRINGS_TO_CHAR[i].Length > 0)
                            if (value.Equals(Globals.Settings.CONV_STRINGS_TO_CHAR[i],
                                StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (Globals.Settings.CONV_STRINGS_CHAR_TO_CHAR[i].IsNotNullOrEmpty() &&
                                    Globals.Settings.CONV_STRINGS_CHAR_TO_CHAR[i].Length > 0)
                                    return Globals.Settings.CONV_STRINGS_CHAR_TO_CHAR[i][0];
                                else
                                    break;
                            }
                    }
                }
            }
            // Convert.ChangeType only produces a char from a one-character string. Longer text,
            // empty text or null all give the default.
            char outputValue = defaultValue;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }

        /// <summary>
        /// Converte um double em um caractere. 
        /// Caso o resultado final não pertença ao intervalo [0, UInt16.Max_Value],
        /// é devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">valor double a converter.</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere resultante da conversão.</returns>
        private static char ToCharOrDefault(double value, char defaultValue)
        {
            // The value is rounded to whole units with the global rule before the range check. As
            // a result, 65535.4 rounds to 65535 and is accepted.
            value = ToDouble(value, 0);
            // This keeps the value within the char range 0 to 65535. The Convert.ToChar call below
            // would throw outside that range.
            if (value > UInt16.MaxValue || value < 0) return defaultValue;

            return Convert.ToChar(Convert.ToInt32(value));
        }

        /// <summary>
        /// Converte um float em um caractere. 
        /// Caso o valor do float esteja fora do alcance de um caractere
        /// é devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">valor float a converter.</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere resultante da conversão.</returns>
        private static char ToCharOrDefault(float value, char defaultValue)
        {
            // The float is not rounded here. Convert.ToInt32 rounds it to even, so 65.5f becomes
            // 'A'+1 and 64.5f becomes '@'.
            if (value > UInt16.MaxValue || value < 0) return defaultValue;

            return Convert.ToChar(Convert.ToInt32(value));
        }

        /// <summary>
        /// Converte um long em um caractere. 
        /// Caso o valor do long esteja fora do alcance de um caractere
        /// é devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">valor long a converter.</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere resultante da conversão.</returns>
        private static char ToCharOrDefault(long value, char defaultValue)
        {
            if (value > UInt16.MaxValue || value < 0) return defaultValue;

            return Convert.ToChar(value);
        }

        /// <summary>
        /// Converte um ulong em um caractere. 
        /// Se <paramref name="value"/> for maior que UInt16.MaxValue 
        /// é devolvido <paramref name="defaultValue"/>.
        /// Nota: Não é necessário testra o limite inferior pois UInt64 não tem valores negativos.
        /// </summary>
        /// <param name="value">valor ulong a converter.</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere resultante da conversão.</returns>
        private static char ToCharOrDefault(ulong value, char defaultValue)
        {
            if (value > UInt16.MaxValue) return defaultValue;
            return Convert.ToChar(value);
        }

        /// <summary>
        /// Converte um decimal em um caractere. 
        /// Caso o resultado final não pertença ao intervalo [0, UInt16.Max_Value],
        /// é devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">valor decimal a converter.</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere resultante da conversão.</returns>
        private static char ToCharOrDefault(decimal value, char defaultValue)
        {
            value = ToDecimal(value, 0);
            if (value > UInt16.MaxValue || value < 0) return defaultValue;
            return Convert.ToChar(Convert.ToInt32(value));
        }

        /// <summary>
        /// Converte o objecto informado para Caractere
        /// </summary>
        /// <param name="value">Objecto na entrada</param>
        /// <returns>Retorna o equivalente convertido em Caractere</returns>
        [DraberixTestMethod]
        public static char ToChar(object value)
        {
            return ToCharOrDefault(value, Globals.Settings.CONV_TYPE_TO_CHAR);
        }

        /// <summary>
        /// Converte um objecto genérico em um Char com base nos
        /// tipos genericos que aceitam conversão.
        /// Para o valor null, retorna o valor por defeito.
        /// Para o tipo bool, converte de acordo com a configuração <paramref name="CONV_BOOL_TRUE_TO_CHAR"/>
        /// ou <paramref name="CONV_BOOL_FALSE_TO_CHAR"/>.
        /// Para o tipo String, converte de acordo com a configuração dos vetores de strings 
        /// passados nos parâmetros <paramref name="CONV_STRINGS_TO_CHAR"/> 
        /// e <paramref name="CONV_STRINGS_CHAR_TO_CHAR"/>.
        /// Para o tipo float, converte o valor em int, caso esteja contido no intervalo do Char.
        /// Para os tipos byte, sbyte, short, ushort, int, uint 
        /// realiza o cast explícito para long(64bits). 
        /// Posteriormente testa se o valor está dentro do intervalo permitido para Caractere.
        /// Fora do intervalo é devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Valor a converter em caracter</param>
        /// <param name="defaultValue">Valor que será retornado caso haja falha na convenção.</param>
        /// <returns>Caractere do valor informado.</returns>
        public static char ToCharOrDefault(object value, char defaultValue)
        {
            if (value == null) return defaultValue;

            Type sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            if (sourceType == typeof(Boolean)) return ToCharOrDefault((bool)value, defaultValue);
            if (sourceType == typeof(String)) return ToCharOrDefault((string)value, defaultValue);
            if (sourceType == typeof(float)) return ToCharOrDefault((float)value, defaultValue);
            // Integer types are widened to long so one range check covers all of them. ulong keeps
            // its own overload because it can exceed long.
            if (sourceType == typeof(byte)) return ToCharOrDefault((byte)value, defaultValue);
            if (sourceType == typeof(sbyte)) return ToCharOrDefault((sbyte)value, defaultValue);
            if (sourceType == typeof(short)) return ToCharOrDefault((short)value, defaultValue);
            if (sourceType == typeof(ushort)) return ToCharOrDefault((ushort)value, defaultValue);
            if (sourceType == typeof(int)) return ToCharOrDefault((int)value, defaultValue);
            if (sourceType == typeof(uint)) return ToCharOrDefault((uint)value, defaultValue);
            if (sourceType == typeof(long)) return ToCharOrDefault((long)value, defaultValue);
            if (sourceType == typeof(ulong)) return ToCharOrDefault((ulong)value, defaultValue);
            if (sourceType == typeof(double)) return ToCharOrDefault((double)value, defaultValue);
            if (sourceType == typeof(decimal)) return ToCharOrDefault((decimal)value, defaultValue);

            // Anything not handled above, such as DateTime, goes through Convert.ChangeType. If
            // that fails, the default is returned.
            char outputValue = defaultValue;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão Single
        /// <summary>
        /// Converte um DateTime para Single
        /// O DateTime é convertido para um timespan, e o resultado é o número de dias 
        /// que o timespan representa.
        /// </summary>
        /// <param name="value">Valor DateTime a converter.</param>
        /// <returns>Single resultante da conversão.</returns>
        private static Single ToSingle(DateTime value)
        {
            // This counts whole days since DateTime.MinValue, not since any other epoch. For
            // example, 0001-01-02 12:00 gives 1.
            return System.TimeSpan.FromTicks(value.Ticks).Days;
        }

        /// <summary>
        /// Converte o objecto fornecido ao tipo Single.
        /// </summary>
        /// <param name="value">Valor genérico suportado na conversão à tipo Single.</param>
        /// <returns>Single resultante da conversão.</returns>
        [DraberixTestMethod]
        public static float ToSingle(object value)
        {
            return ToSingleOrDefault(value, Globals.Settings.CONV_TYPE_TO_FLOAT);
        }
        /// <summary>
        /// Converte o objecto fornecido ao tipo Single com base numa série de testess
        /// e convenções.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Single.</param>
        /// <param name="defaultValue">Valor que será devolvido caso a conversão falhe.</param>
        /// <returns>Single resultante da conversão.</returns>
        public static float ToSingleOrDefault(object value, float defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic objType = value.GetType();
            if (objType == typeof(DBNull)) return defaultValue;
            if (objType == typeof(DateTime)) return ToSingle((System.DateTime)value);
            if (objType == typeof(Char))
            {
                // A char is turned into its one-character text first, so '7' parses as 7.
                // Convert.ChangeType would throw on a char converting to float.
                value = String.Format("{0}", value);
            }

            // Single values are never rounded. The rounding rule and the decimal places apply only
            // to double and decimal.
            float outputValue = 0;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão Short 

        /// <summary>
        /// Converte um DateTime para short
        /// O DateTime é convertido para um timespan, e o resultado é o número de dias 
        /// que o timespan representa.
        /// </summary>
        /// <param name="value">DateTime para ser convertido para um timespan.</param>
        /// <param name="defaultValue">Valor que será devolvido caso haja um falha na convenção.</param>
        /// <returns>Número de dias que o timespan representa.</returns>
        private static short ToInt16OrDefault(DateTime value, short defaultValue)
        {
            // Dates more than 32767 days after DateTime.MinValue do not fit in a short, so the
            // conversion fails and the default is returned.
            int val = System.TimeSpan.FromTicks(value.Ticks).Days;
            short outputValue = defaultValue;

            if (!ConvertType.TryChangeType(val, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }

        /// <summary>
        /// Converte um Double para Int16 de acordo com o modo fornecido.
        /// Se a conversão falhar será devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Double a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será devolvido caso haja uma falha na convenção.</param>
        /// <returns>Double convertido para Int16 aplicado segundo os parâmetros fornecidos.</returns>
        private static short ToInt16OrDefault(double value, RoundingRule mode, short defaultValue)
        {
            // A double is first rounded to 0 places using the given mode. This makes the rule, not
            // Convert's rounding to even, decide the fraction. For example, 2.5 with AwayFromZero
            // gives 3.
            value = ToDoubleOrDefault(value, 0, mode, defaultValue);
            short outputValue = defaultValue;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        /// <summary>
        /// Converte um string em um Int16 de acordo com o modo fornecido.
        /// Se a conversão falhar será devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">String a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento do valor final</param>
        /// <param name="defaultValue">Valor que será devolvido caso haja uma falha na convenção.</param>
        /// <returns>String convertida para Int16 aplicado segundo os parâmetros fornecidos.</returns>
        private static short ToInt16OrDefault(string value, RoundingRule mode, short defaultValue)
        {
            // Empty text is treated like null so the double conversion returns the default.
            if (String.IsNullOrEmpty(value)) value = null;
            // Text is parsed with the global decimal places and rule, then rounded to whole units
            // with the given mode. Rounding twice can change results. For example, with Truncate
            // and 2 places, "1.999" becomes 1.99 and then 1.
            var doublevalue = ToDoubleOrDefault(value, defaultValue);

            return ToInt16OrDefault(doublevalue, mode, defaultValue);
        }


        /// <summary>
        /// Converte um decimal em um Int16 segundo os parametros 
        /// fornecidos.
        /// Se a conversão falhar será devolvido <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Decimal a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será devolvido caso haja uma falha na convenção.</param>
        /// <returns>Decimal convertido para Int16 aplicado segundo os parâmetros fornecidos.</returns>
        private static short ToInt16OrDefault(decimal value, RoundingRule mode, short defaultValue)
        {
            // The decimal is rounded to 0 places with the given mode. Its default argument is the
            // short default widened to decimal.
            value = ToDecimalOrDefault(value, 0, mode, defaultValue);

            short outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }
            return outputValue;
        }


        /// <summary>
        /// Converte um objecto com formato generico em Int16 segundo o arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int16</param>
        /// <returns>Valor do objecto convertido para Int16, segundo o arrendodamento matemático.</returns>
        [DraberixTestMethod]
        public static short ToInt16(object value)
        {
            return ToInt16(value, Globals.Settings.ROUND_RULE);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int16, segundo o 
        /// modo informado.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int16</param>
        /// <param name="mode">Modo com que deve ser realizado o arrendodamento da dízima do valor final</param>
        /// <returns>Valor do objecto convertido para Int16 Inteiro segundo o modo de arredondamento fornecido.</returns>
        [DraberixTestMethod]
        public static short ToInt16(object value, RoundingRule mode)
        {
            return ToInt16OrDefault(value, mode, Globals.Settings.CONV_TYPE_TO_INT16);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int16 segundo o
        /// arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int16</param>
        /// <param name="defaultValue">Valor que será devolvido em caso de falha na convenção</param>
        /// <returns>Valor do objecto convertido para Int16 Inteiro segundo o modo de arredondamento fornecido.</returns>
        public static short ToInt16OrDefault(object value, short defaultValue)
        {
            return ToInt16OrDefault(value, Globals.Settings.ROUND_RULE, defaultValue);
        }

        /// <summary>
        /// Converte um valor Int16, segundo o modo indicado, caso a conversão falhe é retornado o valor que estiver definido em 
        /// <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Valor a converter</param>
        /// <param name="mode">Modo com que deve ser realizado o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será devolvido em caso de falha na convenção</param>
        /// <returns>Valor Int16 adequado</returns>
        public static short ToInt16OrDefault(object value, RoundingRule mode, short defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            // For a date, the day count since DateTime.MinValue is used, and the rounding mode
            // does not apply.
            if (sourceType == typeof(DateTime)) return ToInt16OrDefault((DateTime)value, defaultValue);
            if (sourceType == typeof(string)) return ToInt16OrDefault((string)value, mode, defaultValue);
            // A float is widened to double so that it goes through the same rounding path as
            // double.
            if (sourceType == typeof(float)) return ToInt16OrDefault((double)(float)value, mode, defaultValue);
            if (sourceType == typeof(decimal)) return ToInt16OrDefault((decimal)value, mode, defaultValue);
            if (sourceType == typeof(double)) return ToInt16OrDefault((double)value, mode, defaultValue);


            // Integer and other types are converted by Convert.ChangeType. Values out of range,
            // such as 40000, throw there, so the default is returned.
            short outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão Long 

        /// <summary>
        /// Converte um DateTime para Int64
        /// O DateTime é convertido para um timespan, e o resultado é o número de dias 
        /// que o timespan representa.
        /// </summary>
        /// <param name="value">DateTime para ser convertido para um timespan.</param>
        /// <returns>Número de dias que o timespan representa.</returns>
        private static long ToInt64(DateTime value)
        {
            return System.TimeSpan.FromTicks(value.Ticks).Days;
        }
        /// <summary>
        /// Converte um Double para Int64 de acordo com o modo informado.
        /// Se a conversão falhar será devolvido o valor definido por defeito da convenção.
        /// </summary>
        /// <param name="value">Double a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Double convertido para Int64 aplicado segundo os parâmetros fornecidos.</returns>
        private static long ToInt64OrDefault(double value, RoundingRule mode, long defaultValue)
        {
            // In the Int64 path the double is rounded to 0 places with the given mode. The
            // fraction is therefore resolved before the cast.
            value = ToDouble(value, 0, mode);
            long outputValue = defaultValue;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        /// <summary>
        /// Converte uma string em um Int64 de acordo com o modo fornecido.
        /// </summary>
        /// <param name="value">String a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>String convertida para Int64 aplicado segundo o 
        /// modo de arredondamento indicado.</returns>
        private static long ToInt64OrDefault(string value, RoundingRule mode, long defaultValue)
        {
            if (String.IsNullOrEmpty(value)) value = null;
            // The string's default is passed as the double fallback, so unparsable text keeps the
            // long default apart from the precision lost in double.
            double doublevalue = ToDoubleOrDefault(value, defaultValue);

            return ToInt64OrDefault(doublevalue, mode, defaultValue);
        }


        /// <summary>
        /// Converte um decimal em um Int64 segundo os parametros 
        /// fornecidos.
        /// </summary>
        /// <param name="value">Decimal a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Decimal convertido para Int64 aplicado segundo o modo de arredondamento indicado.</returns>
        private static long ToInt64OrDefault(decimal value, RoundingRule mode, long defaultValue)
        {
            value = ToDecimalOrDefault(value, 0, mode, defaultValue);

            long outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }


        /// <summary>
        /// Converte um objecto com formato generico em Int64 segundo o arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int64</param>
        /// <returns>Valor do objecto convertido para Int64, segundo o arrendodamento matemático.</returns>
        [DraberixTestMethod]
        public static long ToInt64(object value)
        {
            return ToInt64(value, Globals.Settings.ROUND_RULE);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int64, segundo o 
        /// modo informado.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int64</param>
        /// <param name="mode">Modo com que deve ser realizado o arrendodamento da dízima do valor final</param>
        /// <returns>Valor do objecto convertido para Int64, segundo o modo de arredondamento indicado.</returns>
        [DraberixTestMethod]
        public static long ToInt64(object value, RoundingRule mode)
        {
            return ToInt64OrDefault(value, mode, Globals.Settings.CONV_TYPE_TO_INT64);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int64 segundo o
        /// arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int64</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Valor do objecto convertido para Int64.</returns>
        public static long ToInt64OrDefault(object value, long defaultValue)
        {
            return ToInt64OrDefault(value, Globals.Settings.ROUND_RULE, defaultValue);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int64 segundo certas
        /// regras predefinidas e através de uma grande quantidade de exaustivos
        /// testes.
        /// 
        /// </summary>
        /// <param name="value">Referencia a um valor genérico</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Valor do objecto convertido para Int64.</returns>
        public static long ToInt64OrDefault(object value, RoundingRule mode, long defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            // The date branch here returns the whole-day count directly and never uses the
            // default.
            if (sourceType == typeof(DateTime)) return ToInt64((DateTime)value);
            if (sourceType == typeof(string)) return ToInt64OrDefault((string)value, mode, defaultValue);
            if (sourceType == typeof(float)) return ToInt64OrDefault((double)(float)value, mode, defaultValue);
            if (sourceType == typeof(decimal)) return ToInt64OrDefault((decimal)value, mode, defaultValue);
            if (sourceType == typeof(double)) return ToInt64OrDefault((double)value, mode, defaultValue);


            long outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão Int 

        /// <summary>
        /// Converte um DateTime para Int32
        /// O DateTime é convertido para um timespan, e o resultado é o número de dias 
        /// que o timespan representa.
        /// </summary>
        /// <param name="value">DateTime para ser convertido para um timespan.</param>
        /// <returns>Número de dias que o timespan representa.</returns>
        private static int ToInt32(DateTime value)
        {
            // The day count since DateTime.MinValue, which is at most about 3.65 million, always
            // fits in an int.
            return System.TimeSpan.FromTicks(value.Ticks).Days;
        }

        /// <summary>
        /// Converte um Double para Int32 de acordo com o modo informado.
        /// Se a conversão falhar será devolvido o valor definido por defeito na convenção.
        /// </summary>
        /// <param name="value">Double a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Double convertido para Int32.</returns>
        private static int ToInt32OrDefault(double value, RoundingRule mode, int defaultValue)
        {
            // This rounds to a whole number with the given mode before Convert.ChangeType, which
            // would otherwise round to even.
            value = ToDoubleOrDefault(value, 0, mode, defaultValue);
            int outputValue = defaultValue;

            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        /// <summary>
        /// Converte uma string num Int32 de acordo com o modo fornecido.
        /// Se a conversão falhar será devolvido o valor definido por defeito na convenção.
        /// </summary>
        /// <param name="value">String a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>String convertida para Int32.</returns>
        private static int ToInt32OrDefault(string value, RoundingRule mode, int defaultValue)
        {
            if (String.IsNullOrEmpty(value)) value = null;
            // Unparsable or empty text gives back defaultValue as a double, which then goes
            // through rounding again unchanged.
            double doublevalue = ToDoubleOrDefault(value, defaultValue);

            return ToInt32OrDefault(doublevalue, mode, defaultValue);
        }

        /// <summary>
        /// Converte um decimal em um Int32 segundo os parametros fornecidos.
        /// Se a conversão falhar será devolvido o valor definido por defeito na convenção.
        /// </summary>
        /// <param name="value">Decimal a converter</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor que será retornado caso a convenção falhe</param>
        /// <returns>Decimal convertido para Int32 aplicado segundo o modo de arredondamento indicado.</returns>
        private static int ToInt32OrDefault(decimal value, RoundingRule mode, int defaultValue)
        {
            value = ToDecimalOrDefault(value, 0, mode, defaultValue);

            int outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }


        /// <summary>
        /// Converte um objecto com formato generico em Int32 segundo o arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int32</param>
        /// <returns>Valor do objecto convertido para Int32, segundo o arrendodamento matemático.</returns>
        [DraberixTestMethod]
        public static int ToInt32(object value)
        {
            return ToInt32(value, Globals.Settings.ROUND_RULE);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int32, segundo o 
        /// modo informado.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int32</param>
        /// <param name="mode">Modo com que deve ser realizado o arrendodamento da dízima do valor final</param>
        /// <returns>Valor do objecto convertido para Int32, segundo o modo de arredondamento indicado.</returns>
        [DraberixTestMethod]
        public static int ToInt32(object value, RoundingRule mode)
        {
            return ToInt32OrDefault(value, mode, Globals.Settings.CONV_TYPE_TO_INT32);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int32 segundo o
        /// arrendodamento matemático.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int32</param>
        /// <param name="defaultValue">Valor que será retornado em caso de falha na convenção</param>
        /// <returns>Valor do objecto convertido para Int32.</returns>
        public static int ToInt32OrDefault(object value, int defaultValue)
        {
            return ToInt32OrDefault(value, Globals.Settings.ROUND_RULE, defaultValue);
        }

        /// <summary>
        /// Converte um objecto com formato generico em Int32 segundo o modo indicado, 
        /// caso a conversão falhe é retornado o valor que estiver definido em 
        /// <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para Int32</param>
        /// <param name="defaultValue">Valor que será retornado em caso de falha na convenção</param>
        /// <param name="mode">Modo com que deve ser realizado o arrendodamento da dízima do valor final</param>
        /// <returns>Valor Int32 adequado</returns>
        public static int ToInt32OrDefault(object value, RoundingRule mode, int defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            // Dates become a whole-day count. The mode and defaultValue have no effect on that
            // branch.
            if (sourceType == typeof(DateTime)) return ToInt32((DateTime)value);
            if (sourceType == typeof(string)) return ToInt32OrDefault((string)value, mode, defaultValue);
            if (sourceType == typeof(float)) return ToInt32OrDefault((double)(float)value, mode, defaultValue);
            if (sourceType == typeof(decimal)) return ToInt32OrDefault((decimal)value, mode, defaultValue);
            if (sourceType == typeof(double)) return ToInt32OrDefault((double)value, mode, defaultValue);

            int outputValue = defaultValue;
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão Double

        /// <summary>
        /// Converte um DateTime para Double
        /// O DateTime é convertido para um timespan, e o resultado é o número de dias 
        /// que o timespan representa.
        /// </summary>
        /// <param name="value">DateTime para ser convertido para um timespan.</param>
        /// <returns>Número de dias que o timespan representa.</returns>
        private static double ToDouble(DateTime value)
        {
            // Only whole days are counted. The time of day is dropped, so the result never has a
            // fraction.
            var total = System.TimeSpan.FromTicks(value.Ticks).Days;
            return Convert.ToDouble(total);
        }

        /// <summary>
        /// Método utilizado para converter um double para double baseado na precisão definida nos parâmetros
        /// da Convenção e no modo de arrendodamento assinalado pelo parâmetro <paramref name="mode"/>,
        /// que aceita os valores assinalados pelo enumerador <code>RoundingRule</code>.
        /// </summary>
        /// <param name="value">Valor Double a converter de acordo com o modo de arrendoda assinalado
        /// pelo parâmetro <paramref name="mode"/>.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <param name="mode">Modo de arrendodamento a considerar em caso de existirem decimais a converter.</param>
        /// <returns>Double corretamente adaptado de acordo com a precisão e modo de arrendodamento assinalados.</returns>
        private static double ToDouble(double value, int decimals, RoundingRule mode)
        {
            // Any RoundingRule other than these three leaves the value untouched.
            switch (mode)
            {
                case RoundingRule.Truncate:
                    value = DoubleHelper.Truncate(value, decimals);
                    break;
                // With ToEven, a midpoint goes to the even neighbour, so 2.345 with 2 places gives
                // 2.34 when the value is exactly representable. Because of binary representation,
                // double midpoints may not be exact.
                case RoundingRule.ToEven:
                    value = Math.Round(value, decimals, MidpointRounding.ToEven);
                    break;
                case RoundingRule.AwayFromZero:
                    value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Double
        /// de acordo com a precisão máxima estipulada pelas regras da convenção.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Double.</param>
        /// <returns>Double resultante da conversão.</returns>
        [DraberixTestMethod]
        public static double ToDouble(object value)
        {
            return ToDouble(value, Convert.ToInt32(Globals.Settings.DOUBLE_DEC_PLACES));
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Double
        /// de acordo com a precisão fornecida <paramref name="decimals"/>.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Double.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <returns>Double resultante da conversão, adaptado de acordo com a precisão fornecida.</returns>
        [DraberixTestMethod]
        public static double ToDouble(object value, int decimals)
        {
            return ToDouble(value, decimals, Globals.Settings.ROUND_RULE);
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Double
        /// de acordo com a precisão fornecida <paramref name="decimals"/> segundo o 
        /// modo com que deve ser realizado o arrendodamento da dízima fornecido.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Double.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <param name="mode">Modo com que será realizado 
        /// o arrendodamento da dízima do valor final <paramref name="value"/> </param>
        /// <returns>Double resultante da conversão.</returns>
        [DraberixTestMethod]
        public static double ToDouble(object value, int decimals, RoundingRule mode)
        {
            return ToDoubleOrDefault(value, decimals, mode, Globals.Settings.CONV_TYPE_TO_DOUBLE);
        }

        /// <summary>
        /// Converte o objecto fornecido ao tipo Double com base numa série de testess
        /// e convenções.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Double.</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>Double resultante da conversão.</returns>
        public static double ToDoubleOrDefault(object value, double defaultValue)
        {
            return ToDoubleOrDefault(value, Globals.Settings.DOUBLE_DEC_PLACES, defaultValue);
        }



        /// <summary>
        /// Converte o valor informado para double com o número de casas em <paramref name="decimals"/>, se a
        /// conversão falhar, retorna-se o objecto em <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Valor a converter em double</param>
        /// <param name="decimals">Número de casas decimais</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>Objecto do respectivo tipo</returns>
        public static double ToDoubleOrDefault(object value, int decimals, double defaultValue)
        {
            return ToDoubleOrDefault(value, decimals, Globals.Settings.ROUND_RULE, defaultValue);
        }
        /// <summary>
        /// Converte o objecto fornecido ao tipo Double com base numa série de testess
        /// e convenções.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Double.</param>
        /// <param name="decimals">Número de decimais nas precisões da dízima.</param>
        /// <param name="mode">Modo com que deve ser realizado 
        /// o arrendodamento da dízima do valor final</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>Double resultante da conversão.</returns>
        public static double ToDoubleOrDefault(object value, int decimals, RoundingRule mode, double defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic objType = value.GetType();
            if (objType == typeof(DBNull)) return defaultValue;
            if (objType == typeof(DateTime)) return ToDouble((DateTime)value);
            // A char becomes its text so that '5' gives 5.0 and not the character code. A char
            // with no digit, such as 'a', fails and gives the default.
            if (objType == typeof(Char)) value = ChangeType<string>(value);


            // The rounding mode applies only after a successful conversion. The default is
            // returned as it is and is never rounded.
            double outputValue = 0;

            if (TryChangeType(value, ref outputValue))
            {
                outputValue = ToDouble(outputValue, decimals, mode);
            }
            else
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão de Decimal
        /// <summary>
        /// Converte um DateTime para Decimal.
        /// O DateTime é convertido para um timespan, e o resultado é o número de 
        /// dias que o timespan representa.
        /// </summary>
        /// <param name="value">DateTime para ser convertido para um timespan.</param>
        /// <returns>Número de dias que o timespan representa.</returns>
        private static decimal ToDecimal(DateTime value)
        {
            // This is a whole-day count from DateTime.MinValue. The decimal places and rounding do
            // not apply to dates.
            var total = System.TimeSpan.FromTicks(value.Ticks).Days;
            return Convert.ToDecimal(total);
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Decimal
        /// de acordo com a precisão indicada 
        /// e segundo o modo com que deve ser realizado o arrendodamento da dízima 
        /// fornecido.
        /// </summary>
        /// <param name="value">Valor decimal a arredondar.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <param name="mode">Modo com que será realizado 
        /// o arrendodamento da dízima do valor final <paramref name="value"/> </param>
        /// <returns>Decimal resultante da conversão.</returns>
        private static decimal ToDecimal(decimal value, int decimals, RoundingRule mode)
        {
            // Any other RoundingRule leaves the decimal unchanged.
            switch (mode)
            {
                case RoundingRule.Truncate:
                    value = DecimalHelper.Truncate(value, decimals);
                    break;
                case RoundingRule.ToEven:
                    value = Math.Round(value, decimals, MidpointRounding.ToEven);
                    break;
                case RoundingRule.AwayFromZero:
                    value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Converte o objecto fornecido ao tipo decimal com base numa série de testess
        /// e convenções.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para decimal.</param>
        /// <returns>decimal resultante da conversão.</returns>
        [DraberixTestMethod]
        public static decimal ToDecimal(object value)
        {
            // REAL_DEC_PLACES controls decimals, while DOUBLE_DEC_PLACES controls doubles. The two
            // settings are separate.
            return ToDecimal(value, Convert.ToInt32(Globals.Settings.REAL_DEC_PLACES));
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Decimal
        /// de acordo com a precisão fornecida <paramref name="decimals"/>.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Decimal.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <returns>Decimal resultante da conversão, adaptado de acordo com a precisão fornecida.</returns>
        [DraberixTestMethod]
        public static decimal ToDecimal(object value, int decimals)
        {
            return ToDecimal(value, decimals, Globals.Settings.ROUND_RULE);
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Decimal
        /// de acordo com a precisão fornecida <paramref name="decimals"/> segundo o 
        /// modo com que deve ser realizado o arrendodamento da dízima fornecido.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Decimal.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <param name="mode">Modo com que será realizado 
        /// o arrendodamento da dízima do valor final <paramref name="value"/> </param>
        /// <returns>Decimal resultante da conversão.</returns>
        [DraberixTestMethod]
        public static decimal ToDecimal(object value, int decimals, RoundingRule mode)
        {
            return ToDecimalOrDefault(value, decimals, mode, Globals.Settings.CONV_TYPE_TO_DECIMAL);
        }

        /// <summary>
        /// Converte um valor que detentor de convenções no formato Decimal
        /// de acordo com a precisão máxima estipulada pelas regras da convenção, 
        /// se a conversão falhar, é retornado o valor definido em 
        /// <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Decimal.</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>Decimal resultante da conversão.</returns>
        public static decimal ToDecimalOrDefault(object value, decimal defaultValue)
        {
            return ToDecimalOrDefault(value, Globals.Settings.REAL_DEC_PLACES, defaultValue);
        }
        /// <summary>
        /// Converte o objecto fornecido ao tipo Decimal com base numa série de testess
        /// e convenções.
        /// </summary>
        /// <param name="value">Referencia a um valor genérico 
        /// suportado para ser convertido para Decimal.</param>
        /// <param name="decimals">Número de decimais a ter em consideração.</param>
        /// <param name="defaultValue">Valor default do tipo</param>
        /// <returns>Decimal resultante da conversão.</returns>
        public static decimal ToDecimalOrDefault(object value, int decimals, decimal defaultValue)
        {
            return ToDecimalOrDefault(value, decimals, Globals.Settings.ROUND_RULE, defaultValue);
        }

        /// <summary>
        /// Converte o valor informado para o tipo <code>decimal</code> informado, se a
        /// conversão falhar, retorna-se o objecto em <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">Valor a converter em <code>decimal</code></param>
        /// <param name="decimals">Número de casas decimais</param>
        /// <param name="mode">Modo de arredondamento da casa zero</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>Objecto do respectivo tipo ou </returns>
        public static decimal ToDecimalOrDefault(object value, int decimals, RoundingRule mode, decimal defaultValue)
        {
            if (value == null) return defaultValue;

            dynamic objType = value.GetType();
            if (objType == typeof(DBNull)) return defaultValue;
            if (objType == typeof(DateTime)) return ToDecimal((DateTime)value);
            // A char is converted to its text so that a digit character parses as its digit value.
            if (objType == typeof(Char)) value = ChangeType<string>(value);


            decimal outputValue = 0;

            if (TryChangeType(value, ref outputValue))
            {
                outputValue = ToDecimal(outputValue, decimals, mode);
            }
            else
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion

        #region Conversão DateTime
        /// <summary>
        /// Converte Boolean para DateTime.
        /// Se <code>true</code>, o valor resultante é <code>CONV_BOOL_TRUE_TO_DATETIME</code>;
        /// Se <code>false</code>, o valor resultante é <code>CONV_BOOL_FALSE_TO_DATETIME</code>.
        /// </summary>
        /// <param name="value">Valor Boolean a converter em DateTime.</param>
        /// <param name="defaultValue">Valor default a retornar caso tudo mais falhe.</param>
        /// <returns>O equivalente em DateTime do Boolean fornecido.</returns>
        private static DateTime ToDateTimeOrDefault(bool value, DateTime defaultValue)
        {
            try
            {
                // true maps to CONV_BOOL_TRUE_TO_DATETIME and false to
                // CONV_BOOL_FALSE_TO_DATETIME. The names minDate and maxDate do not describe what
                // they hold.
                DateTime minDate = Globals.Settings.CONV_BOOL_TRUE_TO_DATETIME;
                DateTime maxDate = Globals.Settings.CONV_BOOL_FALSE_TO_DATETIME;

                switch (value)
                {
                    case true: return minDate;
                    default: return maxDate;
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converte o String fornecido para tipo DateTime.
        /// Caso a conversão falhe, retorna-se o objecto em <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">String que será convertida.</param>
        /// <param name="defaultValue">Valor default a retornar caso tudo mais falhe.</param>
        /// <returns>DateTime do valor informado. Falha: DateTime previamente recebido por parâmetro.</returns>
        private static DateTime ToDateTimeOrDefault(string value, DateTime defaultValue)
        {
            try
            {
                DateTime outputValue = defaultValue;

                // A direct parse of the text is tried first. Only text that fails that parse goes
                // through the digit masking below.
                if (TryChangeType(value, ref outputValue)) { }
                else
                {
                    outputValue = defaultValue;

                    // Only the digits are kept, and the length picks a day/month/year-style mask.
                    // For example, "25122020" becomes "25/12/2020" and "251220" becomes
                    // "25/12/20". Any other length is parsed unmasked and usually falls back to
                    // the default.
                    string numberString = value.ToNumericString();

                    // Digits past 14 are dropped, so seconds are the last field read.
                    if (numberString.Length > 14)
                    {
                        numberString = numberString.Substring(0, 14);
                    }
                    if (numberString.Length == 14)
                    {
                        numberString = numberString.ToMasked("NN/NN/NNNN NN:NN:NN");
                    }
                    else if (numberString.Length == 12)
                    {
                        numberString = numberString.ToMasked("NN/NN/NN NN:NN:NN");
                    }
                    else if (numberString.Length == 8)
                    {
                        numberString = numberString.ToMasked("NN/NN/NNNN");
                    }
                    else if (numberString.Length == 6)
                    {
                        numberString = numberString.ToMasked("NN/NN/NN");
                    }


                    // The masked text is parsed with the current culture, so the order of the
                    // fields depends on that culture.
                    if (!ConvertType.TryChangeType(numberString, ref outputValue))
                    {
                        outputValue = defaultValue;
                    }
                }

                return outputValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converte o decimal fornecido para tipo DateTime.
        /// Se algo falhar, retorna o valor <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="value">decimal que será convertido para DateTime.</param>
        /// <param name="defaultValue">Valor a retornar caso falhe.</param>
        /// <returns>DateTime do valor informado. Falha: DateTime previamente recebido por parâmetro.</returns>
        private static DateTime ToDateTimeOrDefault(decimal value, DateTime defaultValue)
        {
            try
            {
                DateTime startDate = DateTime.MinValue;
                // A number counts days from DateTime.MinValue, so 1.5 gives 0001-01-02 12:00.
                // Negative or overly large values throw and give the default.
                DateTime date = startDate.AddDays(Convert.ToDouble(value));
                return date;
            }
            catch
            {
                return defaultValue;
            }
        }
        private static DateTime ToDateTimeOrDefault(double value, DateTime defaultValue)
        {
            try
            {
                DateTime startDate = DateTime.MinValue;
                DateTime date = startDate.AddDays(value);
                return date;
            }
            catch
            {
                return defaultValue;
            }
        }
        private static DateTime ToDateTimeOrDefault(Int32 value, DateTime defaultValue)
        {
            try
            {
                DateTime startDate = DateTime.MinValue;
                DateTime date = startDate.AddDays(value);
                return date;
            }
            catch
            {
                return defaultValue;
            }
        }
        private static DateTime ToDateTimeOrDefault(Int64 value, DateTime defaultValue)
        {
            try
            {
                DateTime startDate = DateTime.MinValue;
                DateTime date = startDate.AddDays(value);
                return date;
            }
            catch
            {
                return defaultValue;
            }
        }
        private static DateTime ToDateTimeOrDefault(UInt64 value, DateTime defaultValue)
        {
            try
            {
                DateTime startDate = DateTime.MinValue;
                DateTime date = startDate.AddDays(value);
                return date;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converte um System.Object em um DateTime utilizando tudo quanto possível para dar certo.
        /// </summary>
        /// <param name="value">Objeto original.</param>
        /// <returns>DateTime do valor informado. Caso falhe: DateTime definido por defeito na convenção.</returns>
        [DraberixTestMethod]
        public static DateTime ToDateTime(object value)
        {
            return ToDateTimeOrDefault(value, Globals.Settings.CONV_TYPE_TO_DATETIME);
        }

        /// <summary>
        /// Converte um System.Object em um DateTime utilizando tudo quanto possível para dar certo.
        /// </summary>
        /// <param name="value">Objeto original.</param>
        /// <param name="defaultValue">Valor a retornar caso falhe.</param>
        /// <returns>DateTime do valor informado. Caso falhe: DateTime previamente recebido por parâmetro.</returns>
        public static DateTime ToDateTimeOrDefault(object value, DateTime defaultValue)
        {
            // The outer try means no input type can make this method throw. Any failure gives the
            // default.
            try
            {
                if (value == null) return defaultValue;

                Type sourceType = value.GetType();
                if (sourceType == typeof(DBNull)) return defaultValue;
                if (sourceType == typeof(Boolean)) return ToDateTimeOrDefault((bool)value, defaultValue);
                // A char counts as its code in days. For example, 'A' gives day 65 after
                // DateTime.MinValue.
                if (sourceType == typeof(Char)) return ToDateTimeOrDefault((Char)value, defaultValue);
                if (sourceType == typeof(String)) return ToDateTimeOrDefault((string)value, defaultValue);
                if (sourceType == typeof(float)) return ToDateTimeOrDefault((double)(float)value, defaultValue);
                if (sourceType == typeof(byte)) return ToDateTimeOrDefault((byte)value, defaultValue);
                if (sourceType == typeof(sbyte)) return ToDateTimeOrDefault((sbyte)value, defaultValue);
                if (sourceType == typeof(short)) return ToDateTimeOrDefault((short)value, defaultValue);
                if (sourceType == typeof(ushort)) return ToDateTimeOrDefault((ushort)value, defaultValue);
                if (sourceType == typeof(int)) return ToDateTimeOrDefault((int)value, defaultValue);
                // uint goes through long because values above int.MaxValue would wrap in an int
                // cast.
                if (sourceType == typeof(uint)) return ToDateTimeOrDefault((uint)value, defaultValue);
                if (sourceType == typeof(long)) return ToDateTimeOrDefault((long)value, defaultValue);
                if (sourceType == typeof(ulong)) return ToDateTimeOrDefault((ulong)value, defaultValue);
                if (sourceType == typeof(double)) return ToDateTimeOrDefault((double)value, defaultValue);
                if (sourceType == typeof(decimal)) return ToDateTimeOrDefault((decimal)value, defaultValue);

                DateTime outputValue = defaultValue;

                if (!ConvertType.TryChangeType(value, ref outputValue))
                {
                    outputValue = defaultValue;
                }

                return outputValue;
            }
            catch
            {
                return defaultValue;
            }
        }
        #endregion

        #region Conversão String

        /// <summary>
        /// Converte Boolean para String.
        /// Nota: Se <paramref name="CONV_BOOL_TRUE_TO_STRING"/> e <paramref name="CONV_BOOL_FALSE_TO_STRING"/>
        /// tiverem valores não nulos retorna-lhes. Do contrário retorna o respectivo valor do Boolean
        /// formatado para String.
        /// </summary>
        /// <param name="value">Valor que suporte a convenção para String.</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>String apropriada ao valor fornecido.</returns>
        private static String ToStringOrDefault(bool value, string defaultValue)
        {
            // The configured strings are used only when both are set. If either is null, the bool
            // falls back to its framework form, "True" or "False".
            if ((Globals.Settings.CONV_BOOL_TRUE_TO_STRING != null) &&
                (Globals.Settings.CONV_BOOL_FALSE_TO_STRING != null))
            {
                switch (value)
                {
                    case true: return Globals.Settings.CONV_BOOL_TRUE_TO_STRING;
                    default: return Globals.Settings.CONV_BOOL_FALSE_TO_STRING;
                }
            }
            else
            {
                string outputValue = defaultValue;

                if (!ConvertType.TryChangeType(value, ref outputValue))
                {
                    outputValue = defaultValue;
                }

                return outputValue;
            }
        }

        /// <summary>
        /// Converte o objecto fornecido em genérico para String.
        /// </summary>
        /// <param name="value">Valor a converter em String</param>
        /// <returns>String do valor informado</returns>
        [DraberixTestMethod]
        public static String ToString(object value)
        {
            return ToStringOrDefault(value, Globals.Settings.CONV_TYPE_TO_STRING);
        }

        /// <summary>
        /// Converte o objecto fornecido em genérico para String com base numa série de testes e convenções exaustivos.
        /// Nulos retornam <paramref name="defaultValue"/>.
        /// Valores de DBNull são reconhecidos e retornam <paramref name="defaultValue"/>.
        /// Valores bool são reconhecidos e convertidos através de String sintáctica simples ou baseando-se na convenção definida em Globals.Settings.
        /// Todos os outros tipos de objetos suportados são convertidos facilmente utilizando o as facilidades dos métodos da Framework.
        /// </summary>
        /// <param name="value">Valor a converter em String</param>
        /// <param name="defaultValue">Valor caso a conversão falhe</param>
        /// <returns>String do valor informado</returns>
        private static String ToStringOrDefault(object value, string defaultValue)
        {
            if (value == null) return defaultValue;

            Type sourceType = value.GetType();
            if (sourceType == typeof(DBNull)) return defaultValue;
            // bool is checked before the general path so that the configured text is used. Every
            // other type goes through Convert.ToString, which uses the current culture for numbers
            // and dates.
            if (sourceType == typeof(bool)) return ToStringOrDefault((bool)value, defaultValue);

            string outputValue = defaultValue;
            // null and DBNull are already handled above, so this conversion normally succeeds. The
            // fallback covers ToString failures.
            if (!ConvertType.TryChangeType(value, ref outputValue))
            {
                outputValue = defaultValue;
            }

            return outputValue;
        }
        #endregion
        #endregion
    }
}
