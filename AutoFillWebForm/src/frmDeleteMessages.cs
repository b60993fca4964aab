/*
 * Asks before removing all messages; both Yes and No first save the "don't show again" choice when
 * it is ticked, then set DialogResult to OK or No and hide the form. Saving writes HideDeletePopup
 * to the preference file and, only when the write succeeds, updates clsApp.HideDeletePopUp.
 */
using System;
using System.Windows.Forms;
using System.Data;
namespace AutoFillWebForm
{
   public partial class frmDeleteMessages : Form
    {
       /// <summary>
       /// Load constructor 
       /// </summary>
       public frmDeleteMessages()
        {
            // Control texts are replaced after InitializeComponent, since the controls must exist
            // first.
            InitializeComponent();
            //SET THE CONTROL NAMES
            clsApp.SetControlLanguage(this.Controls, this);
        }
        
       private void btnYes_Click(object sender, EventArgs e)
        {
           // Runs for either answer, so ticking the box and pressing No still hides later
           // warnings.
           CheckHidePopupPreference();
           this.DialogResult = DialogResult.OK;
           this.Hide();
        }
       private void btnNo_Click(object sender, EventArgs e)
       {
           CheckHidePopupPreference();
           this.DialogResult = DialogResult.No;
           this.Hide();
       }

       /// <summary>
       /// Check Delete Warning mesaage show in pop up before deletion or not
       /// </summary>
       private void CheckHidePopupPreference()
       {
           // Only a ticked box is written; unticking never stores false here.
           if (chkDelWarning.Checked)
           {
               DataSet objDS = clsApp.ReadPreferenceFile();
               DataRow objDR = null;
               
               if (!objDS.Tables[0].Columns.Contains("HideDeletePopup"))
               {
                   objDS.Tables[0].Columns.Add("HideDeletePopup");
               }
               // Needs a preference table with at least one row.
               objDR = objDS.Tables[0].Rows[0];
               objDR["HideDeletePopup"] = chkDelWarning.Checked;

               // If the write fails, an error is shown, the in-memory flag stays unchanged and the
               // answer is still applied.
               if (clsApp.WritePreferenceFile(objDS))
               {
                   clsApp.HideDeletePopUp = chkDelWarning.Checked;
                   objDS.Dispose();
                   this.Close();
               }
               else
               {
                   clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_Error"));
                   objDS.Dispose();
               }

           }
       }
    }
}
