/*
 * Assertion helpers that throw a FullStackTraceException on the first failed condition and then go
 * quiet. A static flag is set just before throwing and nothing here resets it, so every later
 * failed assert from any caller returns without throwing.
 */
using UnityEngine;

namespace IxleNor
{
  public static class Debug
  {
    /// <summary>
    /// Static, so one failure silences the asserts for the whole program.
    /// </summary>
    private static bool _isErrorReporting = false;

    public static bool IsErrorReporting
    {
      get
      {
       return _isErrorReporting;
      }
    }

    public static void Assert(bool condition)
    {
      if (!condition && !IsErrorReporting)
      {
        _isErrorReporting = true;
        throw new FullStackTraceException("Assert failed");
      }
    }

    public static void Assert(bool condition, string message)
    {
      if (!condition && !IsErrorReporting)
      {
        _isErrorReporting = true;
        throw new FullStackTraceException(string.Format("Assert failed: {0}", message));
      }
    }

    public static void Assert(bool condition, string message, string detailMessage, params object[] args)
    {
      if (!condition && !IsErrorReporting)
      {
        _isErrorReporting = true;
        // detailMessage is a format string filled from args before it is joined to message.
        throw new FullStackTraceException(string.Format("Assert failed: {0}\nDetails: {1}", message, 
                                                         string.Format(detailMessage, args)));
      }
    }

    public static void Assert(bool condition, string message, string detailMessage)
    {
      if (!condition && !IsErrorReporting)
      {
        _isErrorReporting = true;
        // detailMessage is passed as an argument, not as a format, so braces in it are kept as
        // written.
        throw new FullStackTraceException(string.Format("Assert failed: {0}\nDetails: {1}", message, detailMessage));
      }
    }
  }
}
