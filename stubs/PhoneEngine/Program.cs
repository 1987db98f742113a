/*
 * PhoneEngine console entry point: a stand-in for the phone engine and call server, not the real
 * one. Usage: mono PhoneEngine.exe [port]   (default 5060). Typed lines go to Engine.Command; at
 * end of input (for example when started with </dev/null) it keeps serving until killed.
 */
using System;
using System.Threading;

namespace PhoneEngine
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = 5060;
            if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 0 || port > 65535)) {
                Console.Error.WriteLine("usage: PhoneEngine.exe [port]");
                Environment.Exit(2);
            }
            using (Engine engine = new Engine(port)) {
                engine.Start();
                Console.WriteLine("PhoneEngine listening on 127.0.0.1:" + engine.Port);
                Console.WriteLine("Type 'help' for commands.");
                string line;
                while ((line = Console.ReadLine()) != null) {
                    if (line.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase)) {
                        return;
                    }
                    string reply = engine.Command(line);
                    if (reply.Length > 0) {
                        Console.WriteLine(reply);
                    }
                }
                // No (more) input: keep serving the link until the process is killed.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
