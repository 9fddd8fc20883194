/*
 * Stores a string in BinaryWriter's length-prefixed form, defaulting to empty; text other than a
 * lone "-" passes through unchanged.
 */
using System.IO;

namespace Obravel.ByteParser.DataTypes
{
    public class StringDataType : CustomBaseDataType<string>
    {
        protected override DataType TypeValue => DataType.String;

        protected override string DefaultObject => string.Empty;

        public override byte Size => 2;

        protected override string Read(BinaryReader reader)
        {
            return reader.ReadString();
        }

        public override void WriteData(BinaryWriter writer, string data)
        {
            writer.Write(data);
        }

        public override bool IsObjectsChanged(string oldObj, string newObj)
        {
            // Ordinal comparison accepts null, so null against "" counts as a change while two
            // nulls do not.
            return string.CompareOrdinal(oldObj, newObj) != 0;
        }

        public override string CustomParse(string value)
        {
            return value;
        }
    }
}
