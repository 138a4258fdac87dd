using System;

namespace ToothScout
{
    public interface IMail
    {
        event EventHandler<MailEventArgs> MailSent;
        bool MailAvailable();
        /// <summary>The picture, when not null, goes with the mail as a file.</summary>
        void Mail(string recipient, string subject, string text, byte[] picture);
    }
}
