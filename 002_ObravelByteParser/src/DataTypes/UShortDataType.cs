/*
 * Stores a ushort as two little-endian bytes, the form ListDataType also uses for its counts; text
 * parses with UInt16.Parse, so "65536" throws an OverflowException.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class UShortDataType : ValueDataType<UInt16>
    {
        protected override DataType TypeValue => DataType.UShort;

        public override byte Size => 2;

        protected override UInt16 Read(BinaryReader reader)
        {
            return reader.ReadUInt16();
        }

        public override void WriteData(BinaryWriter writer, UInt16 data)
        {
            writer.Write(data);
        }

        public override UInt16 CustomParse(string value)
        {
            return UInt16.Parse(value);
        }
    }
}
