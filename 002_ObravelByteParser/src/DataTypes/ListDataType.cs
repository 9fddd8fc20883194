/*
 * Serializes a list as a two-byte element count followed by each element written by the element
 * data type TR, which is created lazily on first use. Reading rebuilds the list from that layout,
 * text parsing splits on commas, and change checks compare elements pairwise in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obravel.ByteParser.DataTypes
{
    public class ListDataType<T, TR> : CustomBaseDataType<List<T>> where TR : CustomBaseDataType<T>, new()
    {
        private TR _valueDataType;
        private UShortDataType _sizeDataType;
        
        private TR ValueDataType => _valueDataType ??= new TR();

        protected override DataType TypeValue => DataType.List;

        protected override List<T> DefaultObject => new List<T>();

        public override byte Size => 2;

        protected UShortDataType SizeDataType => _sizeDataType ?? (_sizeDataType = BaseLibrary.UShort);

        public ListDataType() { }

        protected override List<T> Read(BinaryReader reader)
        {
            // The count comes through ReadData, so an exhausted stream gives 0 and thus an empty
            // list.
            var count = SizeDataType.ReadData(reader);
            var data = new List<T>(count);

            for (int i = 0; i < count; i++)
            {
                data.Add(ValueDataType.ReadData(reader));
            }

            return data;
        }

        public override void WriteData(BinaryWriter writer, List<T> data)
        {
            // The count is cast to ushort, so at most 65535 elements fit the layout.
            SizeDataType.WriteData(writer, (ushort)data.Count);

            foreach (var item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(List<T> oldObj, List<T> newObj)
        {
            if (oldObj == null && newObj == null) return false;
            if (oldObj != null && newObj == null) return true;
            if (oldObj == null && newObj != null) return true;
            if (oldObj.Count != newObj.Count) return true;

            for (var i = 0; i < oldObj.Count; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) return true;
            }

            return false;
        }

        public override string ToViewString(List<T> data)
        {
            // Null and empty lists both show as "0"; others join with ", ", e.g. "1, 2, 3".
            if (data == null || data.Count <= 0) return "0";

            var builder = new StringBuilder(ValueDataType.ToViewString(data[0]));

            for (var i = 1; i < data.Count; i++)
                builder.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));

            return builder.ToString();
        }

        public override List<T> CustomParse(string value)
        {
            // Empty pieces are dropped, so "1,,2" gives [1, 2]; the space that ToViewString adds
            // stays on each piece, as in " 2", which Int32.Parse accepts but a string element
            // keeps.
            var splits = value.Split(new char[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
            var items = new List<T>(splits.Length);

            for (var i = 0; i < splits.Length; i++)
            {
                items.Add(ValueDataType.CustomParse(splits[i]));
            }

            return items;
        }
    }
}
