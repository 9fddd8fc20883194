/*
 * Gives value-type handlers default(T) as their default, such as 0 or false.
 */
namespace Obravel.ByteParser.DataTypes
{
    public abstract class ValueDataType<T> : CustomBaseDataType<T>
    {
        protected override T DefaultObject => default(T);
    }
}
