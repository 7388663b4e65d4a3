// Stand-in for Pocket Outlook messaging (Microsoft.WindowsMobile.PocketOutlook), which is the
// device's own. No compose form opens: DisplayComposeForm writes one line to standard output
// naming the recipients and the body it was asked to show (line breaks written as \n).
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Recipient
    {
        public Recipient(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    public class SmsMessage
    {
        private readonly List<Recipient> to = new List<Recipient>();

        public List<Recipient> To
        {
            get { return to; }
        }

        public string Body { get; set; }
    }

    public static class MessagingApplication
    {
        public static void DisplayComposeForm(SmsMessage message)
        {
            List<string> addresses = message.To.ConvertAll(r => r.Address);
            Console.WriteLine("SMS to " + string.Join(", ", addresses) + ": " + (message.Body ?? "").Replace("\n", "\\n"));
        }
    }
}
