/*
 * Type tags for the serialized kinds; each member's position gives its numeric value, which
 * BaseDataType turns into the Type byte, so reordering or inserting members changes those bytes.
 */
namespace Obravel.ByteParser
{
    public enum DataType
    {
        Bool,
        Byte,
        SByte,
        Short,
        UShort,
        Int,
        UInt,
        Float,
        Long,
        ULong,
        Double,
        String,
        List,
        Dictionary,
        BooleanArray,
        SByteArray,
        ByteArray,
        ShortArray,
        UShortArray,
        IntArray,
        UIntArray,
        FloatArray,
        LongArray,
        ULongArray,
        DoubleArray,
        StringArray,
    }
}
