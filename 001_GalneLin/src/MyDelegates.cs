/// <summary>
/// The game's callback types: void delegates taking none to five arguments.
/// </summary>
namespace MyDelegates
{
    public delegate void DelegateVoid();
    public delegate void DelegateVoidSingleParam<T>(T a_param);
    public delegate void DelegateVoidDualParam<T1, T2>(T1 a_param1, T2 a_param2);
    public delegate void DelegateVoidTrippleParam<T1, T2, T3>(T1 a_param1, T2 a_param2, T3 a_param3);
    public delegate void DelegateVoidQuadParam<T1, T2, T3, T4>(T1 a_param1, T2 a_param2, T3 a_param3, T4 a_param4);
    public delegate void DelegateVoidPentaParam<T1, T2, T3, T4, T5>(T1 a_param1, T2 a_param2, T3 a_param3, T4 a_param4, T5 a_param5);
}
