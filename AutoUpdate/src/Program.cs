/*
 * Shows the hidden update form modally; a first argument of "disp" makes it report when no update
 * is needed.
 */
using System.Windows.Forms;

namespace AutoUpdate
{
    class Program
    {
        static void Main(string[] args)
        {           
            frmUpdate frmUp = new frmUpdate();
            if (args.Length > 0)
            {
                // Only this exact, case-sensitive argument turns the message on.
                if (args[0] == "disp")
                {
                    frmUp.DispMsg = true;
                }
                else
                { frmUp.DispMsg = false; }
            }
            else
                { frmUp.DispMsg = false; }

            frmUp.ShowDialog();
            frmUp.Dispose();          
            Application.Exit();
        }
   }
}
