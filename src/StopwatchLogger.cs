/*
 * Times a block of code: timing starts at construction and Dispose writes the message with the
 * elapsed milliseconds to Trace, so it fits a using block.
 */
namespace Viewer
{
   using System;
   using System.Diagnostics;

   internal class StopwatchLogger : IDisposable
   {
      private readonly Stopwatch _timer = Stopwatch.StartNew();

      public StopwatchLogger(string message)
      {
         this.Message = message;
      }

      private string Message { get; set; }

      public void Dispose()
      {
         Trace.WriteLine(string.Format("{0} ({1:N0} ms)", this.Message, this._timer.ElapsedMilliseconds));
      }
   }
}
