/*
 * Fixes the tag enum to DataType for the library's own types.
 */
namespace Obravel.ByteParser.DataTypes
{
    public abstract class CustomBaseDataType<T> : BaseDataType<T, DataType>
    {
    }
}
