/*
 * Stores an sbyte in one byte, so -1 is written as 0xFF, defaulting to 0; text parses with
 * SByte.Parse, where "128" throws an OverflowException.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class SByteDataType : ValueDataType<SByte>
    {
        protected override DataType TypeValue => DataType.SByte;

        public override byte Size => 1;

        protected override SByte Read(BinaryReader reader)
        {
            return reader.ReadSByte();
        }

        public override void WriteData(BinaryWriter writer, SByte data)
        {
            writer.Write(data);
        }

        public override SByte CustomParse(string value)
        {
            return SByte.Parse(value);
        }
    }
}
