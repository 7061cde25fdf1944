using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ScheduleExporter
{
    /// <summary>
    /// Licence check: the code in ScheduleExporter.lic beside the add-in must be the code made for
    /// this machine.
    /// </summary>
    static class Crypto
    {
        public static bool Licensing()
        {
            string licenceFile = Path.Combine(Path.GetDirectoryName(typeof(Crypto).Assembly.Location), "ScheduleExporter.lic");
            if (!File.Exists(licenceFile))
                return false;
            return string.Equals(File.ReadAllText(licenceFile).Trim(), MachineCode(), StringComparison.OrdinalIgnoreCase);
        }

        private static string MachineCode()
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", string.Empty);
        }
    }
}
