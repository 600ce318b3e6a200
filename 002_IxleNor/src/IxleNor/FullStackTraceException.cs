/*
 * Exception that records the stack when it is built and prints it after the message.
 */
using System;

namespace IxleNor
{
  public class FullStackTraceException : Exception
  {
    private string m_stackTrace;

    public FullStackTraceException(string message) : base(message)
    {
      m_stackTrace = Environment.StackTrace;
    }

    public override string ToString()
    {
      return Message + ":\n" + m_stackTrace;
    }
  }
}
