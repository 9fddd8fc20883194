/*
 * Stores an int as four little-endian bytes, defaulting to 0; Int32.Parse uses the current
 * culture, unlike the float and double types, and throws on text outside the int range.
 */
using System;
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class IntDataType : ValueDataType<Int32>
    {
        protected override DataType TypeValue => DataType.Int;

        public override byte Size => 4;

        protected override Int32 Read(BinaryReader reader)
        {
            return reader.ReadInt32();
        }

        public override void WriteData(BinaryWriter writer, Int32 data)
        {
            writer.Write(data);
        }

        public override Int32 CustomParse(string value)
        {
            return Int32.Parse(value);
        }
    }
}
