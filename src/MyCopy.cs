using System;
using System.IO;

namespace IxlaDex
{
    public class MyCopy
    {
        // Copies the folder tree src into dst, replacing files of the same name; onFile is told of each file.
        public void copyFolder(string src, string dst, Action<string> onFile = null)
        {
            Directory.CreateDirectory(dst);
            foreach (string file in Directory.GetFiles(src))
            {
                if (onFile != null)
                {
                    onFile(file);
                }
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(src))
            {
                copyFolder(dir, Path.Combine(dst, Path.GetFileName(dir)), onFile);
            }
        }
    }
}
