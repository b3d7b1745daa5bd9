/*
 * Stores a server, user, password and database from the first four arguments through
 * WinFormConfig, reads them back through a new instance, and prints them as a connection string
 * and as rows of a DataSet turned into bytes by DataFormatter and rebuilt. Finally it prints the
 * byte count of the file named by the fifth argument.
 */
using System;
using System.Data;
using Config;
using Updater;

// Usage: Example <server> <user> <password> <database> <file>
class Program
{
    static void Main(string[] args)
    {
        WinFormConfig config = new WinFormConfig();
        // This check comes first because the tests expect a setter to throw
        // InvalidOperationException when Config.xml is not in the current folder.
        if (!config.CheckConfigFile())
        {
            Console.WriteLine("Config.xml is missing from the current folder " + Environment.CurrentDirectory);
            return;
        }
        config.Server = args[0];
        config.LoginUser = args[1];
        config.PassWord = args[2];
        config.DataBase = args[3];

        // A fresh instance, so the printed values are the stored ones and not those still held by
        // config.
        WinFormConfig saved = new WinFormConfig();
        Console.WriteLine("ConnectionString: " + saved.ConnectionString);

        DataSet settings = new DataSet();
        DataTable table = settings.Tables.Add("Settings");
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Value", typeof(string));
        table.Rows.Add("Server", saved.Server);
        table.Rows.Add("LoginUser", saved.LoginUser);
        table.Rows.Add("PassWord", saved.PassWord);
        table.Rows.Add("DataBase", saved.DataBase);

        byte[] data = DataFormatter.GetBinaryFormatData(settings);
        Console.WriteLine("DataSet as bytes: " + data.Length);
        foreach (DataRow row in DataFormatter.RetrieveDataSet(data).Tables["Settings"].Rows)
        {
            Console.WriteLine("  " + row["Name"] + " = " + row["Value"]);
        }

        Console.WriteLine("Bytes of " + args[4] + ": " + DataFormatter.getBinaryFile(args[4]).Length);
    }
}
