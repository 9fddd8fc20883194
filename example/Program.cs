/*
 * Encodes four text fields into one byte array through a list of field handlers and prints the
 * bytes. It then decodes those bytes with the same list, prints each value, and shows the current
 * CustomDate seconds with their date.
 */
using System;
using System.Collections.Generic;
using Obravel.ByteParser;
using Obravel.ByteParser.DataTypes;
using Obravel.Common;

namespace Obravel.Example
{
    public static class Program
    {
        public static void Main()
        {
            var description = new List<BaseDataType>
            {
                BaseLibrary.Int, BaseLibrary.String, BaseLibrary.IntArray,
                new DictionaryDataType<StringDataType, IntDataType, string, int>(),
            };
            // Each text entry pairs by index with the handler at the same position, so the two
            // arrays must stay in the same order.
            var fields = new[] { "7", "player", "10, 20, 30", "gold:5\r\nwood:12" };

            // The parsed values are discarded because the loop below reads them back from the
            // bytes.
            byte[] bytes = Methods.ToByteArray(description, fields, out object[] _);
            Console.WriteLine("Bytes: {0}", BitConverter.ToString(bytes));

            object[] values = Methods.ToObjects(description, bytes);
            for (int i = 0; i < description.Count; i++)
            {
                // ToViewString is typed, so it is called through dynamic for each handler.
                Console.WriteLine("Field {0}: {1}", i, ((dynamic)description[i]).ToViewString((dynamic)values[i]));
            }

            int now = CustomDate.Now;
            Console.WriteLine("CustomDate.Now: {0} ({1:u})", now, CustomDate.DateTimeFromSeconds(now));
        }
    }
}
