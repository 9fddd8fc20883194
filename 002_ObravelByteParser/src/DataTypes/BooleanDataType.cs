/*
 * Stores a bool as one byte, 1 for true and 0 for false, with false as the default.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class BooleanDataType : ValueDataType<Boolean>
    {
        protected override DataType TypeValue => DataType.Bool;

        protected override Boolean DefaultObject => false;

        public override byte Size => 1;

        protected override Boolean Read(BinaryReader reader)
        {
            // Any nonzero byte reads as true, so 2 also gives true.
            return reader.ReadByte() != 0;
        }

        public override void WriteData(BinaryWriter writer, Boolean data)
        {
            writer.Write(data ? (byte)1 : (byte)0);
        }

        public override Boolean CustomParse(string value)
        {
            // Text must be a byte number: "1" gives true, "0" or "2" give false, and "true" throws
            // a FormatException.
            return Byte.Parse(value) == 1;
        }
    }
}
