/*
 * A generic pair of two read-only values; the static Create helper lets the compiler infer both
 * type arguments from the items passed.
 */
namespace ValteMex.Common.Collections
{
    public static class SWTuple
    {
        public static SWTuple<T1, T2> Create<T1, T2>( T1 item1, T2 item2 )
        {
            return new SWTuple<T1, T2>( item1, item2 );
        }
    }

    public class SWTuple<T1, T2>
    {
        public readonly T1 Item1;
        public readonly T2 Item2;

        public SWTuple( T1 item1, T2 item2 )
        {
            Item1 = item1;
            Item2 = item2;
        }
    }
}
