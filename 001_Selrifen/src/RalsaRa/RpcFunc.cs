namespace RalsaRa
{
    public delegate T1 RpcFunc<T, T1>(LinkInClient link, T arg);
}
