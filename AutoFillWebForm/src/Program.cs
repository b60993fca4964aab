/*
 * Entry point on an STA thread; hands all control to clsMain.SubMain.
 */
using System;

namespace AutoFillWebForm
{
    class Program
    {
        [STAThread]
        static void Main()
        {
            clsMain objMain = new clsMain();
            objMain.SubMain();
        }
    }
}
