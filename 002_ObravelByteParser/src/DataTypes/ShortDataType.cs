/*
 * Handles signed 16-bit fields: Read takes two little-endian bytes, WriteData writes them back the
 * same way, and CustomParse uses Int16.Parse, which throws on text outside -32768 to 32767.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class ShortDataType : ValueDataType<System.Int16>
    {
        protected override DataType TypeValue => DataType.Short;

        public override byte Size => 2;

        protected override System.Int16 Read(BinaryReader reader)
        {
            return reader.ReadInt16();
        }

        public override void WriteData(BinaryWriter writer, System.Int16 data)
        {
            writer.Write(data);
        }

        public override System.Int16 CustomParse(string value)
        {
            return System.Int16.Parse(value);
        }
    }
}
