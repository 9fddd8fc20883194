/*
 * Serializes uint arrays as a size written by WriteSize followed by each element written through
 * ValueDataType, and reads them back into an array of the count handed to ReadByCount. Text
 * parsing converts each piece from SplitString with UInt32.Parse, and change checks compare
 * lengths first, then elements in order.
 */
namespace Obravel.ByteParser.DataTypes
{
    public class UIntArrayDataType : BaseArrayDataType<UIntDataType, uint, uint[]>
    {
        protected override DataType TypeValue => DataType.UIntArray;
        protected override uint[] DefaultObject => new uint[0];

        protected override uint[] ReadByCount(System.IO.BinaryReader reader, ushort count)
        {
            var value = new uint[count];
            
            for (var i = 0; i < count; i++)
            {
                // Each element goes through ReadData, so a stream ending early fills the remaining
                // slots with 0 rather than throwing.
                value[i] = ValueDataType.ReadData(reader);
            }
            
            return value;
        }

        public override void WriteData(System.IO.BinaryWriter writer, uint[] data)
        {
            WriteSize(writer, data.Length);
            
            foreach (var item in data)
            {
                ValueDataType.WriteData(writer, item);
            }
        }

        public override bool IsObjectsChanged(uint[] oldObj, uint[] newObj)
        {
            if (oldObj == null && newObj == null) return false;
            if (oldObj != null && newObj == null) return true;
            if (oldObj == null && newObj != null) return true;
            // Different lengths count as a change before any element is looked at.
            if (oldObj.Length != newObj.Length) return true;
            
            for (var i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) return true;
            }

            return false;
        }

        public override string ToViewString(uint[] data)
        {
            // Null and empty arrays both show as "0"; others join with ", ", e.g. "1, 2, 3".
            if (data == null || data.Length == 0) return "0";
            
            var builder = new System.Text.StringBuilder(ValueDataType.ToViewString(data[0]));

            for (var i = 1; i < data.Length; i++) builder.AppendFormat(", {0}", ValueDataType.ToViewString(data[i]));
            
            return builder.ToString();
        }

        public override uint[] CustomParse(string value)
        {
            var splits = SplitString(value);
            var items = new uint[splits.Length];

            for (var i = 0; i < splits.Length; i++) items[i] = ValueDataType.CustomParse(splits[i]);

            return items;
        }
    }
}
