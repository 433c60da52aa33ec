/*
 * Writes one sample error through a default CLogHandler, which queues it for the text file, then
 * waits for Enter and stops the writer thread, so the program ends.
 */
using System;

namespace LogHandler
{
    class Program
    {
        static void Main(string[] args)
        {
            CLogHandler lobjLogHandler = new CLogHandler();
            lobjLogHandler.WriteLog("Source1", "Err Module1", "Severity Level1", "Err No1", "Err Des1c", new Exception("My Exception1"));
            Console.ReadLine();
            CLogHandler.StopLogging();
        }
    }
}
