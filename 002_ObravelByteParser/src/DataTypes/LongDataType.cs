/*
 * Stores a long as eight little-endian bytes, defaulting to 0; text parses with Int64.Parse in the
 * current culture and throws on values outside the long range.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class LongDataType : ValueDataType<Int64>
    {
        protected override DataType TypeValue => DataType.Long;

        public override byte Size => 8;

        protected override Int64 Read(BinaryReader reader)
        {
            return reader.ReadInt64();
        }

        public override void WriteData(BinaryWriter writer, Int64 data)
        {
            writer.Write(data);
        }

        public override Int64 CustomParse(string value)
        {
            return Int64.Parse(value);
        }
    }
}
