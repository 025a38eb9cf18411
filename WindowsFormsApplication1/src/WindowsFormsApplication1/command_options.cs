/*
 * Serializable holder of a command, an option and a width. The constructor passes both strings
 * through the RemoveWhitespace extension before storing them.
 */
using System;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class command_options
    {
        public int width;

        public string command = "";
        public string option = "";
        public command_options(string c, string o, int w)
        {
            command = c.RemoveWhitespace();
            option = o.RemoveWhitespace();
            width = w;
        }
    }
}
