using System.Data;
using System.IO;
using System.Linq;

namespace ScheduleExporter
{
    /// <summary>
    /// Reads a schedule's text export: line 1 is the title and is skipped, line 2 gives the column
    /// names, and every further line, blank ones included, is a row. Fields are tab-separated;
    /// the double quotes around each are taken off.
    /// </summary>
    public class ScheduleDataParser
    {
        public ScheduleDataParser(string path)
        {
            string[] lines = File.ReadAllLines(path);
            foreach (string name in lines[1].Split('\t'))
                Table.Columns.Add(Unquote(name));
            for (int i = 2; i < lines.Length; i++)
                Table.Rows.Add(lines[i].Split('\t').Select(Unquote).ToArray<object>());
        }

        public DataTable Table { get; } = new DataTable();

        private static string Unquote(string text)
        {
            if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
                return text.Substring(1, text.Length - 2);
            return text;
        }
    }
}
