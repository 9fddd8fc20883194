/*
 * Converts between byte arrays and object arrays using an ordered list of data types, where one
 * reader or writer walks the whole buffer, so each value starts where the previous one ended. Text
 * input is first parsed field by field, and write failures are rethrown with the full type list
 * and the failing index.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Obravel.ByteParser.DataTypes;

namespace Obravel.ByteParser
{
    public static class Methods
    {
        public static object[] ToObjects(IList<BaseDataType> description, byte[] bytes)
        {
            object[] result = new object[description.Count];
            // Null input is treated as zero bytes.
            bytes = bytes ?? new byte[0];
            // With no fields and no bytes there is nothing to read, so the empty result is
            // returned without opening a reader.
            if (description.Count == 0 && bytes.Length == 0)
            {
                return result;
            }
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                for (int i = 0; i < description.Count; i++)
                {
                    result[i] = ToObject(description[i], reader);
                }
            }
            return result;
        }

        private static object ToObject(BaseDataType dataType, BinaryReader reader)
        {
            try
            {
                return dataType.ToObject(reader);
            }
            catch (EndOfStreamException)
            {
                // A field cut short by the end of the buffer gets its type's default instead of
                // failing the whole call; any other exception propagates.
                return dataType.GetDefaultObject;
            }
        }

        public static byte[] ToByteArray(IList<BaseDataType> description, string[] data, out object[] objData)
        {
            // objData is sized by data, so data must not hold more entries than description.
            objData = new object[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                objData[i] = description[i].Parse(data[i]);
            }
            return ToByteArray(description, objData);
        }

        public static byte[] ToByteArray(IList<BaseDataType> description, object[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    for (int i = 0; i < description.Count; i++)
                    {
                        try
                        {
                            description[i].ToByteArray(writer, data[i]);
                        }
                        catch (Exception ex)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (BaseDataType dataType in description)
                            {
                                sb.AppendFormat("{0}, ", dataType.ToString());
                            }
                            // The new exception keeps the original as InnerException and records
                            // every type in order, the failing index, and that field's type and
                            // value.
                            throw new Exception(string.Format("DataTypes[{0}], description[{1}]={2}, data[{1}]={3}", sb.ToString(), i, description[i], data[i]), ex);
                        }
                    }
                }
                // ToArray runs after the using block has disposed the writer, which flushes it and
                // closes the stream; a MemoryStream still returns its contents once closed.
                return stream.ToArray();
            }
        }
    }
}
