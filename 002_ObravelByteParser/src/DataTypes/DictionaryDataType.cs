/*
 * Serializes a dictionary as a two-byte entry count followed by alternating keys and values, each
 * written by the key and value data types given as type arguments. Reading walks the same layout,
 * text parsing reads lines of key:value, and change checks compare entry by entry. Both handlers
 * are created lazily on first use and kept for the instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obravel.ByteParser.DataTypes
{
    public class DictionaryDataType<K, V, TK, TV> : CustomBaseDataType<Dictionary<TK, TV>>
        where K : CustomBaseDataType<TK>, new()
        where V : CustomBaseDataType<TV>, new()
    {
        private K _keyDataType;
        private V _valueDataType;

        private K KeyDataType => _keyDataType ??= new K();
        private V ValueDataType => _valueDataType ??= new V();

        protected override DataType TypeValue => DataType.Dictionary;

        protected override Dictionary<TK, TV> DefaultObject => new Dictionary<TK, TV>();

        public override byte Size => 2;

        protected override Dictionary<TK, TV> Read(BinaryReader reader)
        {
            // A stream that ends early makes ReadData return default keys, which collide as
            // duplicates and are dropped, so the result can hold fewer than count entries.
            ushort count = reader.ReadUInt16();
            Dictionary<TK, TV> data = new Dictionary<TK, TV>(count);

            for (int i = 0; i < count; i++)
            {
                var key = KeyDataType.ReadData(reader);
                var value = ValueDataType.ReadData(reader);
                // Only the first occurrence of a key is added; a repeat's value is still read past.
                if (!data.ContainsKey(key)) data.Add(key, value);
            }

            return data;
        }

        public override void WriteData(BinaryWriter writer, Dictionary<TK, TV> data)
        {
            // The count takes two bytes, so at most 65535 entries fit the layout.
            writer.Write((ushort) data.Count);

            foreach (var item in data)
            {
                KeyDataType.WriteData(writer, item.Key);
                ValueDataType.WriteData(writer, item.Value);
            }
        }

        public override bool IsObjectsChanged(Dictionary<TK, TV> oldObj, Dictionary<TK, TV> newObj)
        {
            if (oldObj == null && newObj == null) return false;
            if (oldObj != null && newObj == null) return true;
            if (oldObj == null && newObj != null) return true;
            if (oldObj.Count != newObj.Count) return true;

            // Equal counts plus every old key present in the new dictionary means the key sets
            // match; values are then compared by the value type's own rule.
            foreach (var key in oldObj.Keys)
            {
                if (!newObj.ContainsKey(key)) return true;
                if (ValueDataType.IsObjectsChanged(oldObj[key], newObj[key])) return true;
            }

            return false;
        }

        public override string ToViewString(Dictionary<TK, TV> data)
        {
            // Null and empty dictionaries show as the two defaults, e.g. "0:" for int keys with
            // string values.
            if (data == null || data.Count <= 0) return $"{KeyDataType.GetDefaultObject}:{ValueDataType.GetDefaultObject}";
            
            var builder = new StringBuilder();

            foreach (var iter in data)
            {
                builder.AppendFormat("{0}:{1}\r\n", KeyDataType.ToViewString(iter.Key), ValueDataType.ToViewString(iter.Value));
            }

            return builder.ToString();
        }

        public override Dictionary<TK, TV> CustomParse(string value)
        {
            // Line breaks separate entries and blank lines are dropped, so view text such as
            // "1:5\r\n2:7\r\n" parses back to {1:5, 2:7}.
            var splits = value.Split(new[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
            var data = new Dictionary<TK, TV>(splits.Length);

            foreach (var split in splits)
            {
                // Parts past the second are ignored and a line without two non-empty parts is
                // skipped, so the empty view "0:" splits into one part and gives an empty
                // dictionary.
                var items = split.Split(new[] {':',}, System.StringSplitOptions.RemoveEmptyEntries);
                
                if (items.Length >= 2)
                {
                    var key = KeyDataType.CustomParse(items[0]);
                    if (!data.ContainsKey(key)) data.Add(key, ValueDataType.CustomParse(items[1]));
                }
            }

            return data;
        }
    }
}
