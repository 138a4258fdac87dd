/*
 * Platform service that dials a number and reports when the dialer returns.
 */
using System;

namespace ToothScout
{
    public interface IPhone
    {
        event EventHandler PhoneCalled;
        bool PhoneAvailable(string number);
        void Call(string number);
    }
}
