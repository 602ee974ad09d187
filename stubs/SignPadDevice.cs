// STAND-IN: the sign pad (pen display) device, which these machines lack. It only lets the
// program's own code run: Open() always connects, ID is a fixed name while open, EnableMouse()
// succeeds while open, and it never raises DeviceError. The pad's own driver replaces it.
using System;

namespace DaldaZo
{
    public class SignPadDevice
    {
        private bool m_bOpened = false;

#pragma warning disable 0067 // the stand-in has no device that could fail
        public event EventHandler DeviceError;
#pragma warning restore 0067

        public string ID
        {
            get { return m_bOpened ? "SIGNPAD-STANDIN" : string.Empty; }
        }

        public bool Open()
        {
            m_bOpened = true;
            return m_bOpened;
        }

        public void Close()
        {
            m_bOpened = false;
        }

        public bool EnableMouse(bool bEnable)
        {
            return m_bOpened;
        }
    }
}
