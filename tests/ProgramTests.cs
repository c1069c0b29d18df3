using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using DALTATRO;
using Microsoft.Win32;
using Xunit;

// The tests swap Console.Out, so they must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ProgramTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private static string Output(Action<string[]> main, params string[] args)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            main(args);
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    private string ReadOnlyFile(string relativePath)
    {
        string path = Path.Combine(dir, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, relativePath);
        File.SetAttributes(path, FileAttributes.ReadOnly);
        return path;
    }

    private static bool IsReadOnly(string path)
    {
        return (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
    }

    [Fact]
    public void EachProgramPrintsItsUsageOnAWrongArgumentCount()
    {
        Assert.Equal("Please input the file name and action." + Environment.NewLine, Output(BackupSamplesGallery.Main, dir));
        Assert.Equal("Please input the file name and action" + Environment.NewLine, Output(EditXML.Main));
        Assert.Equal("Please input the path1 and path2." + Environment.NewLine, Output(ManageAttribute.Main, dir, dir, dir));
        Assert.Equal("Please input the key name and key value." + Environment.NewLine, Output(RegEdit.Main, "Name"));
        Assert.Empty(Directory.GetFileSystemEntries(dir));
    }

    [Fact]
    public void BackupSamplesGalleryAddKeepsACopyInOldAndEraseRestoresIt()
    {
        string gallery = ReadOnlyFile("Samples Gallery.htm");
        Assert.Equal("", Output(BackupSamplesGallery.Main, dir, "Add"));
        Assert.Equal("Samples Gallery.htm", File.ReadAllText(Path.Combine(dir, "Old", "Samples Gallery.htm")));

        File.SetAttributes(gallery, FileAttributes.Normal);
        File.WriteAllText(gallery, "changed by the install");
        File.SetAttributes(gallery, FileAttributes.ReadOnly);
        Assert.Equal("", Output(BackupSamplesGallery.Main, dir, "Erase"));
        Assert.Equal("Samples Gallery.htm", File.ReadAllText(gallery));
        Assert.False(Directory.Exists(Path.Combine(dir, "Old")));
    }

    [Fact]
    public void EditXmlAddsTheHelpItemOnceAndEraseRemovesIt()
    {
        string xml = Path.Combine(dir, "search.xml");
        File.WriteAllText(xml, "<ICXmlSourceTree><SearchLocations><Item ID=\"1\" /></SearchLocations></ICXmlSourceTree>");
        Assert.Equal("", Output(EditXML.Main, xml, "Add"));
        Assert.Equal("", Output(EditXML.Main, xml, "Add"));
        XmlDocument doc = new XmlDocument();
        doc.Load(xml);
        XmlNodeList items = doc.SelectNodes("ICXmlSourceTree/SearchLocations/Item[@ID='131468']");
        Assert.Equal(1, items.Count);
        Assert.Equal(new[] { "Name", "Url", "Group", "Description" }, items[0].ChildNodes.Cast<XmlNode>().Select(node => node.Name));
        Assert.Equal(@"Help\MoldDesign.chm", items[0]["Url"].InnerText);

        Assert.Equal("", Output(EditXML.Main, xml, "Erase"));
        doc.Load(xml);
        Assert.Null(doc.SelectSingleNode("ICXmlSourceTree/SearchLocations/Item[@ID='131468']"));
        Assert.NotNull(doc.SelectSingleNode("ICXmlSourceTree/SearchLocations/Item[@ID='1']"));
    }

    [Fact]
    public void EditXmlEraseWithoutTheItemReportsItAndLeavesTheFileUnsaved()
    {
        string xml = Path.Combine(dir, "search.xml");
        string text = "<ICXmlSourceTree><SearchLocations/></ICXmlSourceTree>";
        File.WriteAllText(xml, text);
        Assert.NotEqual("", Output(EditXML.Main, xml, "Erase"));
        Assert.Equal(text, File.ReadAllText(xml));
    }

    [Fact]
    public void EditXmlPrintDocListsEachElementWithItsFirstText()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<Root><Name>Help</Name><Empty /></Root>");
        string nl = Environment.NewLine;
        Assert.Equal("Root:" + nl + "Name:Help" + nl + "Empty:" + nl, Output(args => new EditXML().printDOC(doc)));
    }

    [Fact]
    public void ManageAttributeClearsTheInstalledFilesUnderBothRoots()
    {
        foreach (string folder in new[] { @"p2\Templates\English", @"p2\Samples\Models\Mold Design", @"p2\Samples\STANDARD Parts\en-US\GBA",
            @"p2\Samples\STANDARD Parts\en-US\GBB", @"p2\Samples\STANDARD Parts\en-US\GPA", @"p2\Samples\STANDARD Parts\en-US\JIS 1176" })
            Directory.CreateDirectory(Path.Combine(dir, folder));
        string[] installed = new[] { @"p1\Help\MoldDesign.chm", @"p1\Help\ISYS.idx", @"p1\Setup\en-US\SetupRes\Docs\Readme_Inventor_Tooling.htm",
            @"p2\Design Data\DALTATRO\Sub\a.dat", @"p2\Tutorial Files\Mobile Top.ipt", @"p2\Tutorial Files\Mold\b.ipt",
            @"p2\Templates\Metric\Mold Design (mm).iam", @"p2\Samples\Samples Gallery.htm", @"p2\Samples\STANDARD Parts\en-US\SPN\c.ipt" }
            .Select(ReadOnlyFile).ToArray();
        string other = ReadOnlyFile(@"p1\Help\Other.chm");

        Assert.Equal("", Output(ManageAttribute.Main, Path.Combine(dir, "p1"), Path.Combine(dir, "p2")));
        Assert.All(installed, path => Assert.False(IsReadOnly(path), path));
        Assert.True(IsReadOnly(other));
    }

    [Fact]
    public void ManageAttributeSkipsAnEmptyRootAndStopsARootAtAMissingFolder()
    {
        string tutorial = ReadOnlyFile(@"p2\Tutorial Files\Mobile Top.ipt");
        string[] lines = Output(ManageAttribute.Main, "", Path.Combine(dir, "p2")).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Contains("Design Data", Assert.Single(lines));
        Assert.True(IsReadOnly(tutorial));
    }

    [Fact]
    public void RegEditWritesADwordAndNothingForAValueThatIsNoNumber()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Autodesk\Inventor\RegistryVersion14.0\System\Preferences\Part"))
        {
            Assert.Equal("", Output(RegEdit.Main, "TestDword", "7"));
            Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("TestDword"));
            Assert.Equal(7, key.GetValue("TestDword"));
            key.DeleteValue("TestDword");

            Assert.Contains("format", Output(RegEdit.Main, "TestDword", "seven"));
            Assert.Null(key.GetValue("TestDword"));
        }
    }

    [Fact]
    public void MoldDesignRegInfoRegistersAndUnregistersTheAddIn()
    {
        // This assembly sits in tests/bin/<Configuration>/net48.
        DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        string exe = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "MoldDesignRegInfo", "bin", output.Parent.Name, "net48", "MoldDesignRegInfo.exe");
        string clsid = @"Software\Classes\CLSID\{46C2C1F1-725B-4d36-8A2C-F29B8C42E335}";

        Registry.CurrentUser.DeleteSubKeyTree(clsid, false);
        // A copy without MoldAddin.dll beside it may report neither step as done.
        string copy = Path.Combine(dir, "MoldDesignRegInfo.exe");
        File.Copy(exe, copy);
        File.Copy(Path.Combine(Path.GetDirectoryName(exe), "AddInRegistration.dll"), Path.Combine(dir, "AddInRegistration.dll"));
        Run(copy, "-REGSERVER", false);
        Assert.Null(Registry.CurrentUser.OpenSubKey(clsid));

        Assert.Contains("DllRegisterServer", Run(exe, "-REGSERVER"));
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(clsid))
        {
            Assert.Equal("RegisterMoldDesign", key.GetValue(""));
            Assert.Equal(exe, key.GetValue("ExecutablePath"));
        }
        Run(copy, "-UNREGSERVER", false);
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(clsid))
            Assert.NotNull(key);
        Assert.Contains("DllUnregisterServer", Run(exe, "-UNREGSERVER"));
        Assert.Null(Registry.CurrentUser.OpenSubKey(clsid));
    }

    private static string Run(string exe, string argument, bool succeeds = true)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + argument) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(succeeds, process.ExitCode == 0);
            return output;
        }
    }
}
