/*
 * Runs the program's entry point on a temporary folder and checks the files afterwards: marked
 * files in the folder or one subfolder down should come back as plain Png, and other files should
 * stay unchanged.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// The PNG signature, then the first chunk's length and IHDR type, then one zero byte: 17
    /// bytes.
    /// </summary>
    static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0 };
    /// <summary>
    /// A 5-byte prefix followed by Png, 22 bytes in all.
    /// </summary>
    static readonly byte[] Marked = new byte[] { 0, 3, 0x5E, 0x5F, 0x5E }.Concat(Png).ToArray();

    // Writes the files under a new temp folder, runs the program on it and reads them back.
    static byte[][] Run(params (string Name, byte[] Data)[] files)
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach (var (name, data) in files)
        {
            string path = Path.Combine(folder, name);
            // Creates the subfolders in names such as "sub/b.png".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }
        // Passes the folder as the single string[] argument to the entry point.
        Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { new[] { folder } });
        return files.Select(f => File.ReadAllBytes(Path.Combine(folder, f.Name))).ToArray();
    }

    [Fact]
    public void RestoresMarkedFilesInFolderAndSubfolder()
    {
        byte[] disguised = Marked.ToArray();
        // Inverts index 21, the last byte, which changes it from 0 to 0xFF.
        disguised[21] = (byte)~disguised[21];
        Assert.All(Run(("a.png", disguised), ("sub/b.png", disguised)), f => Assert.Equal(Png, f));
    }

    [Fact]
    public void LeavesPlainShortAndDeepFilesAsTheyAre()
    {
        // Marked[..21] drops the last byte, leaving 21 bytes.
        var files = new[] { ("plain.png", Png), ("short.png", Marked[..21]), ("sub/deep/c.png", Marked) };
        Assert.Equal(files.Select(f => f.Item2), Run(files));
    }
}
