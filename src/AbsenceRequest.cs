/// <summary>
/// Four-argument delegate returning TResult; the fourth argument is passed by reference.
/// </summary>
internal delegate TResult Function<T1,T2,T3,T4,TResult>(T1 arg1, T2 arg2, T3 arg3, ref T4 arg4);
