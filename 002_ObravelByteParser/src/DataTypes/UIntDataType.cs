/*
 * Stores a uint as four little-endian bytes, defaulting to 0; text parses with UInt32.Parse, so
 * "-1" throws an OverflowException while a lone "-" is turned into the default before parsing.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class UIntDataType : ValueDataType<UInt32>
    {
        protected override DataType TypeValue => DataType.UInt;

        public override byte Size => 4;

        protected override UInt32 Read(BinaryReader reader)
        {
            return reader.ReadUInt32();
        }

        public override void WriteData(BinaryWriter writer, UInt32 data)
        {
            writer.Write(data);
        }

        public override UInt32 CustomParse(string value)
        {
            return UInt32.Parse(value);
        }
    }
}
