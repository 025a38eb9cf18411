/*
 * Serializable holder for a command string and a filter string, both starting empty.
 */
using System;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class result_command
    {
        string command = "";
        string filter = "";
    }
}
