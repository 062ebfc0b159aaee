using System.IO;
using System.Linq;

namespace FuckNewPng
{
    class Program
    {
        static void Main(string[] args)
        {
            foreach(string file in Directory.EnumerateFiles(args[0]))
            {
                byte[]image=File.ReadAllBytes(file);
                // A length above 21 keeps index 21 in range; other files are left untouched.
                if(image.Length>21&&image[0]==0x0&&image[1]==0x03&&image[2]==0x5E&&image[3]==0x5F&&image[4]==0x5E)
                {
                    // Inverted before the five-byte marker is dropped, so it ends up at offset 16
                    // of the restored file.
                    image[21]=(byte)~image[21];
                    File.WriteAllBytes(file,image.Skip(5).ToArray());
                }
            }
            // Only direct subfolders are scanned; deeper levels are not.
            foreach (string file in Directory.EnumerateDirectories(args[0]).SelectMany(x=>Directory.EnumerateFiles(x)))
            {
                byte[] image = File.ReadAllBytes(file);
                if (image.Length > 21 && image[0] == 0x0 && image[1] == 0x03 && image[2] == 0x5E && image[3] == 0x5F && image[4] == 0x5E)
                {
                    image[21] = (byte)~image[21];
                    File.WriteAllBytes(file, image.Skip(5).ToArray());
                }
            }
        }
    }
}
