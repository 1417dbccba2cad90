using System;
using System.Globalization;
using System.Threading;
using UniLib.Modules;

namespace UniLib.Example
{
    /// <summary>
    /// Stands in for the module host: starts a SignalSource, feeds it standard input and prints its deliveries.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            var source = new SignalSource();
            if (!source.Init(args.Length > 0 ? args[0] : "SignalSource.xml", ""))
            {
                return 1;
            }
            Console.WriteLine($"{source.GetName()} {source.GetVersion()} {source.GetState()}");
            source.SignalReceived += s => Console.WriteLine($"{s.SignalName} {s.BeginTime}: {string.Join(" ", s.Datas)}");
            source.Run();
            string? line;
            while ((line = Console.ReadLine()) != null)
            {
                if (double.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                {
                    source.AddValue(value);
                }
                else if (line == "baseline on" || line == "baseline off")
                {
                    source.SetBaseLine(line == "baseline on");
                }
            }
            // Lets the module deliver what is still queued.
            Thread.Sleep(TimeSpan.FromSeconds(2 * source.SignalProcessorCfg.RefreshInterval));
            return 0;
        }
    }
}
