/*
 * Tests WinFormConfig against a Config.xml in the current folder. Each test runs in a new empty
 * temp folder that Dispose leaves and deletes. One test copies in Config.xml from the test output
 * folder and expects a new instance to read back the values set. The other expects null values, a
 * throwing setter and no created file.
 */
using System;
using System.IO;
using Config;
using Xunit;

public class WinFormConfigTests : IDisposable
{
    private readonly string home = Environment.CurrentDirectory;
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public WinFormConfigTests()
    {
        Directory.CreateDirectory(folder);
        // xUnit builds a new instance for each test, so each test gets its own folder, and the
        // relative Config.xml paths below resolve there.
        Environment.CurrentDirectory = folder;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = home;
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SettingsAreSavedAndReadBack()
    {
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml"), "Config.xml");
        WinFormConfig config = new WinFormConfig();
        Assert.True(config.CheckConfigFile());

        config.Server = "S";
        config.LoginUser = "U";
        config.PassWord = "P";
        config.DataBase = "D";

        WinFormConfig again = new WinFormConfig();
        Assert.Equal(new[] { "S", "U", "P", "D" }, new[] { again.Server, again.LoginUser, again.PassWord, again.DataBase });
        Assert.Equal("Password=P;Persist Security Info=True;User ID=U;Initial Catalog=D;Data Source=S", again.ConnectionString);
    }

    [Fact]
    public void NothingIsReadOrWrittenWithoutTheFile()
    {
        WinFormConfig config = new WinFormConfig();
        Assert.False(config.CheckConfigFile());
        // new string[4] holds four nulls, so each property must read as null.
        Assert.Equal(new string[4], new[] { config.Server, config.LoginUser, config.PassWord, config.DataBase });

        Assert.Throws<InvalidOperationException>(() => config.Server = "S");
        Assert.False(File.Exists("Config.xml"));
    }
}
