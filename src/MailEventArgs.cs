/*
 * Event data with a single flag for whether a mail was sent, false by default.
 */
using System;
using Xamarin.Forms;

namespace ToothScout
{
    public class MailEventArgs : EventArgs
    {
        public bool StatusSentMail { get; set; }

        public MailEventArgs()
        {

        }
    }
}
