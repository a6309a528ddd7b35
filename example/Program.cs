// Starts the add-in as the host does and prints its ribbon; given a command class and a model file,
// runs that command on the model as a click on its button would, and saves the model.
//   mono PelteDexHost.exe                                   (the ribbon)
//   mono PelteDexHost.exe <command class> <model.json>      (the ribbon, then the command)
//   mono PelteDexHost.exe <command class> <model.json> <file>  (the same; its file dialogs get <file>)
using System;
using System.IO;

namespace PelteDexHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelteDex.addin");
            Host host = Host.Start(manifest);
            host.PrintRibbon(Console.Out);
            if (args.Length >= 2)
                return host.RunCommand(args[0], args[1], Console.Out, args.Length >= 3 ? args[2] : null) == Autodesk.Revit.UI.Result.Failed ? 1 : 0;
            return 0;
        }
    }
}
