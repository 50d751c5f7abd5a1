namespace Common
{
    public struct STuple<T1, T2>
    {
        public T1 Item1;
        public T2 Item2;

        public STuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }
    }

    public static class STuple
    {
        public static STuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            return new STuple<T1, T2>(item1, item2);
        }
    }
}
