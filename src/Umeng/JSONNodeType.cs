/*
 * Numbers JSON node kinds from 1, so default(JSONNodeType), which is 0, matches none of them.
 */
namespace Umeng
{
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
    }
}
