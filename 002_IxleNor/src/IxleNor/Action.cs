namespace IxleNor
{
  /// <summary>
  /// An action of ten arguments; System.Action of the .NET 3.5 profile stops at four.
  /// </summary>
  public delegate void Action<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5,
                                                                      T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10);
}
