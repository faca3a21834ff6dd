/*
 * Checks the machine identifiers Util builds from WMI, the local MAC and IP, the IE version read
 * from the registry, and the process launch helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Microsoft.Win32;
using Xunit;

public class MachineTests
{
    [Fact]
    public void WmiValuesComeFromTheFirstInstance()
    {
        string data = Path.GetTempFileName();
        // Each line is "Class.Property=value"; WMI_DATA names the file. The second DiskDrive
        // SerialNumber starts a new instance because the first already has one, so GetHDid must
        // return WD-1 from the first instance.
        File.WriteAllLines(data, new[] { "Win32_Processor.ProcessorId=BFEBFBFF000906EA", "Win32_DiskDrive.Model=A", "Win32_DiskDrive.SerialNumber=WD-1", "Win32_DiskDrive.SerialNumber=WD-2", "Win32_BIOS.SerialNumber=BIOS-7" });
        Environment.SetEnvironmentVariable("WMI_DATA", data);
        Assert.Equal("BFEBFBFF000906EA", Util.GetCpuid());
        Assert.Equal("WD-1", Util.GetHDid());
        Assert.Equal("BIOS-7", Util.GetBIOSInfo());
        string id = Util.GetMachineID();
        // The machine id must be 32 upper-case hex digits.
        Assert.Matches("^[0-9A-F]{32}$", id);
        // Only ProcessorId differs from before, so a changed id shows the processor value feeds
        // into it.
        File.WriteAllLines(data, new[] { "Win32_Processor.ProcessorId=BFEBFBFF000906EB", "Win32_DiskDrive.SerialNumber=WD-1", "Win32_BIOS.SerialNumber=BIOS-7" });
        Assert.NotEqual(id, Util.GetMachineID());
        File.Delete(data);
    }

    [Fact]
    public void MacAndIPAreThisMachines()
    {
        // Interface MACs from /sys/class/net with colons removed and upper-cased; GetMac must
        // match one of them.
        var macs = Directory.GetDirectories("/sys/class/net").Select(d => File.ReadAllText(d + "/address").Trim().Replace(":", "").ToUpper());
        Assert.Contains(Util.GetMac(), macs);
        Assert.True(Util.IsIP(Util.GetIP()));
    }

    [Fact]
    public void IEVersionPrefersSvcVersion()
    {
        // CreateSubKey opens the key or creates it.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
        {
            key.SetValue("Version", "9.11.19041.0");
            Assert.Equal("9.11.19041.0", Util.GetIEVersion());
            // Once svcVersion exists, it must win over Version.
            key.SetValue("svcVersion", "11.1.19041.0");
            Assert.Equal("11.1.19041.0", Util.GetIEVersion());
        }
        Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Internet Explorer");
    }

    [Fact]
    public void RunCmdAndShellExecuteMakeFiles()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        Util.RunCmd("echo made > " + Path.Combine(dir, "cmd.txt"));
        Assert.Equal("made", File.ReadAllText(Path.Combine(dir, "cmd.txt")).Trim());

        // A result above 32 means success; the quoted argument keeps "shell file.txt" as one name.
        Assert.True((long)Util.ShellExecute(IntPtr.Zero, "open", "touch", "\"shell file.txt\"", dir, Util.ShowCommands.SW_HIDE) > 32);
        // The launched process may finish later, so poll up to 50 times at 100 ms, about five
        // seconds.
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "shell file.txt")); i++)
            Thread.Sleep(100);
        Assert.True(File.Exists(Path.Combine(dir, "shell file.txt")));
        // A program that doesn't exist must give 32 or less.
        Assert.True((long)Util.ShellExecute(IntPtr.Zero, "open", Path.Combine(dir, "missing"), "", dir, Util.ShowCommands.SW_HIDE) <= 32);
        Directory.Delete(dir, true);
    }
}
