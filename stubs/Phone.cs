// Stand-in for the OpenNETCF phone call (OpenNETCF.Phone.Phone.MakeCall), which is the device's
// own. No call is placed: MakeCall writes one line to standard output naming the number.
using System;

namespace OpenNETCF.Phone
{
    public static class Phone
    {
        public static void MakeCall(string destination)
        {
            Console.WriteLine("Call " + destination);
        }
    }
}

namespace OpenNETCF.Phone.OS
{
    // MainForm imports this namespace and uses nothing from it; a namespace needs a type to exist.
    internal static class NamespaceHolder
    {
    }
}
