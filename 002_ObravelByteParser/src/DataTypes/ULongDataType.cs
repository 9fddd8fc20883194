/*
 * Stores a ulong as eight little-endian bytes, defaulting to 0; text parses with UInt64.Parse, so
 * "-1" throws an OverflowException while a lone "-" is turned into the default before parsing.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class ULongDataType : ValueDataType<UInt64>
    {
        protected override DataType TypeValue => DataType.ULong;

        public override byte Size => 8;

        protected override UInt64 Read(BinaryReader reader)
        {
            return reader.ReadUInt64();
        }

        public override void WriteData(BinaryWriter writer, UInt64 data)
        {
            writer.Write(data);
        }

        public override UInt64 CustomParse(string value)
        {
            return UInt64.Parse(value);
        }
    }
}
