/*
 * Stores a byte as itself in one byte, defaulting to 0; text parses with Byte.Parse, so "256"
 * throws an OverflowException.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class ByteDataType : ValueDataType<Byte>
    {
        protected override DataType TypeValue => DataType.Byte;

        public override byte Size => 1;

        protected override Byte Read(BinaryReader reader)
        {
            return reader.ReadByte();
        }

        public override void WriteData(BinaryWriter writer, Byte data)
        {
            writer.Write(data);
        }

        public override Byte CustomParse(string value)
        {
            return Byte.Parse(value);
        }
    }
}
