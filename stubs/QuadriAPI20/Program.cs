// Stand-in for the "Quadri API 2.0" program: started by the model server preview with a project address, a file
// holding the selection, the model database file to write and a file for the error, it logs on to the server as the
// user of this machine, writes the project's objects into the database file and ends with 0; on an error it writes
// the exception (binary) into the error file and ends with 1.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using QuadriBIMClientAPI.Model;

namespace QuadriAPI20
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("QuadriAPI <project address> <selection file> <model database file> <error file>");
                return 2;
            }
            try
            {
                ServerManager server = ServerManagerFactory.Instance();
                server.CredentialsRequired += (ref string user, ref string password) => { user = Environment.UserName; password = string.Empty; };
                ServerProject project = server.getServerProjectFromURI(args[0]);
                if (File.ReadAllText(args[1]).Length > 0)
                {
                    throw new ServerAccessException(NvdbExceptionType.Expected, "The server selects a project's objects by no selection property of the engine");
                }
                server.getData(args[2], project, new SelectionCriteriaAdv(IntPtr.Zero));
                server.logout();
                return 0;
            }
            catch (Exception ex)
            {
                using (FileStream error = File.Create(args[3]))
                {
                    new BinaryFormatter().Serialize(error, ex);
                }
                return 1;
            }
        }
    }
}
