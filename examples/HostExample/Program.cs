using System;
using System.IO;
using PPProLib_02;

namespace HostExample
{
    /// <summary>
    /// Plays the editor macro's part: creates the add-in (which opens the tool window), hands it
    /// the text and the reference sign, and prints each part name it pops, with KeyMode, until the
    /// list ends. Space, Shift+Space, Enter and Delete in the tool window move through the names.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: HostExample <text file> <reference sign>");
                return;
            }
            PPProMainClass ppPro = new PPProMainClass();
            ppPro.targetText = File.ReadAllText(args[0]);
            ppPro.targetMark = args[1];
            string name;
            // "" with -4 (the search ended), 4 (Space on the last name) or 3 (Shift+Space on the
            // first) keeps the list; "" with -1 (Enter), -2 (Delete) or -3 (focus lost) ends it.
            while ((name = ppPro.poppedName) != "" || ppPro.KeyMode == -4 || ppPro.KeyMode == 4 || ppPro.KeyMode == 3)
            {
                if (name != "" || ppPro.KeyMode != -4)
                {
                    Console.WriteLine(name + "\t" + ppPro.KeyMode);
                }
            }
            Console.WriteLine("end: " + (NameWorkClass.KeyModeType)ppPro.KeyMode);
        }
    }
}
