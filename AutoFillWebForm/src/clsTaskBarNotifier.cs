/*
 * Shows a borderless, topmost popup that slides up at the lower right of the screen's work area
 * and lists portal entries read from XML files. A timer steps a four-state machine that grows and
 * shrinks the window. The background bitmap sets the window's shape, and painting adds a
 * three-frame close button and hover-aware title and text. BindGrid caches a data set, a filtered
 * copy of its portal table and a view; Hide and the delete actions clear them so the next bind
 * rereads the files. A row's Fill It button opens Internet Explorer, fills the loaded page's
 * fields, reports the submission over HTTP and saves the row as submitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

#pragma warning disable 192

namespace AutoFillWebForm
{

        public partial class clsTaskBarNotifier : Form
        {
            #region variables
            /// <summary>
            /// Delegate types for the three click events. OnMouseUp invokes the matching one with
            /// this form as sender and an empty EventArgs.
            /// </summary>
            public delegate void CloseClickHandler(object sender, EventArgs e);
            public delegate void TitleClickHandler(object sender, EventArgs e);
            public delegate void TextClickHandler(object sender, EventArgs e);
            /// <summary>
            /// States stepped by OnTimer. Show moves Hidden to Appearing. Appearing becomes Visible
            /// once the full bitmap height is reached. Visible becomes Disappearing after the stay
            /// time unless the mouse holds it. Disappearing becomes Hidden once the top passes the
            /// work area's bottom.
            /// </summary>
            public enum TaskbarStates
            {
                Hidden = 0,
                Appearing = 1,
                Visible = 2,
                Disappearing = 3
            }
            /// <summary>
            /// Grid that shows the bound rows. Other methods address its columns by index, so the
            /// column order set in InitializeComponent must not change.
            /// </summary>
            private System.Windows.Forms.DataGridView dataGridInfo;
            /// <summary>
            /// Mirrors clsApp.HidePopUp. BindGrid sets it from that setting, and its CheckedChanged
            /// handler writes it back.
            /// </summary>
            private System.Windows.Forms.CheckBox chkHidePopUp;
            private System.Windows.Forms.DataGridViewTextBoxColumn portalid;
            private System.Windows.Forms.DataGridViewTextBoxColumn messageid;
            private System.Windows.Forms.PictureBox picDeleteAll;
            private System.Windows.Forms.PictureBox picUpdateNow;
            private System.Windows.Forms.ToolTip toolTip1;
            private System.Windows.Forms.DataGridViewTextBoxColumn dtDate;
            private System.Windows.Forms.DataGridViewLinkColumn url;
            private System.Windows.Forms.DataGridViewTextBoxColumn dtName;
            private System.Windows.Forms.DataGridViewCheckBoxColumn isSubmitted;
            private System.Windows.Forms.DataGridViewImageColumn chkimg;
            private System.Windows.Forms.DataGridViewImageColumn imgDelete;
            private System.Windows.Forms.DataGridViewButtonColumn fillit;
            /// <summary>
            /// Made visible, centered over the grid, only when BindGrid ends with no rows.
            /// </summary>
            private System.Windows.Forms.Label lblEmptyMsg;
            /// <summary>
            /// Backing delegates for the CloseButtonClick, TitleClick and TextClick events. They
            /// stay null until a handler is added.
            /// </summary>
            private CloseClickHandler _closeButtonClickHandler;
            private TitleClickHandler _titleClickHandler;
            private TextClickHandler _textClickHandler;
            private System.ComponentModel.IContainer components = null;
            /// <summary>
            /// Portal id, message id and form id of the row whose Fill It button was last clicked.
            /// CellClick sets them, and FillPageData looks rows up with them. All three are -1
            /// until the first click.
            /// </summary>
            protected int intportalid = -1;
            protected int intmessageid = -1;
            protected int intform_Id = -1;
            /// <summary>
            /// Set while FillPageData runs, and reset when it exits or when the browser quits.
            /// CellClick ignores Fill It clicks while it is set.
            /// </summary>
            protected bool isProcessing = false;
            protected Point _ptCloseButtonLocation;//Location Of The Close Button
            /// <summary>
            /// Size of one close-button frame, a third of the close bitmap's width, set by
            /// SetCloseBitmap. Both the drawing and the hover hit test use it.
            /// </summary>
            protected Size _sizCloseButtonSize;//Size Of The Close Button
            protected Bitmap _bmpBackground = null;//Popup background image
            protected Bitmap _bmpCloseButton = null;//Close button image
            /// <summary>
            /// Measured areas actually covered by the title and text. CalculateMouseRectangles
            /// computes them in Show, and the hover hit tests use them. They can be smaller than
            /// _rectTitle and _rectText.
            /// </summary>
            protected Rectangle _rectRealTitle;//Real rectangle of the Title in Bounds
            protected Rectangle _rectRealText;//Real rectangle of the Text in Bounds
            /// <summary>
            /// Captured at each Show. The popup's right edge sits 17 pixels left of this area's
            /// right border, and the hide animation ends when the top reaches its bottom.
            /// </summary>
            protected Rectangle _rectWorkArea;//Working Area of the screen -taskbar
            /// <summary>
            /// A single timer whose interval changes with the state: the step time while appearing
            /// or disappearing, and the stay time while visible.
            /// </summary>
            protected Timer _tmrAnimation = new Timer();//Event Timer
            protected string _sTitle;//Title Caption
            protected string _sText;//Text Content
            protected TaskbarStates _eWindowState = TaskbarStates.Hidden;//Current state of the popup
            /// <summary>
            /// Show stores timer intervals in milliseconds here: the per-step time for appearing
            /// and for hiding, and the stay time taken unchanged from nTimeToStay.
            /// </summary>
            protected int _iShowEvents;//Total time to show the window
            protected int _iHideEvents;//Total time to hide the window
            protected int _iVisibleEvents;//Total time to stay visible
            /// <summary>
            /// Pixels the height changes per timer tick. Show derives them from the bitmap height
            /// and the step count.
            /// </summary>
            protected int _iIncrementShow;//Pixels to increment to show the window
            protected int _iIncrementHide;//Pixels to increment to hide the window 
            protected Color _colTextNormal = Color.Black;//Normal color of the text
            protected Color _colTextHover = Color.SlateBlue;//Hover color of the text
            protected Color _colTitleNormal = Color.FromArgb(87, 166, 226);//Normal color of the title
            protected Color _colTitleHover = Color.FromArgb(87, 166, 226);//Hover color of the title
            protected Font _fntTitleNormal = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            protected Font _fntTitleHover = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            protected Font _fntTextNormal = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.Pixel);
            protected Font _fntTextHover = new Font("Tahoma", 11, FontStyle.Underline, GraphicsUnit.Pixel);
            /// <summary>
            /// Read in OnTimer. KeepVisibleOnMouseOver makes the Visible state last while the mouse
            /// is over the popup. ReShowOnMouseOver makes a hiding popup grow again when the mouse
            /// is over it.
            /// </summary>
            protected bool _bKeepVisibleOnMouseOver = true;//Should it Keep showing on MouseOver
            protected bool _bReShowOnMouseOver = false;//Should it Re-Show on MouseOver
            /// <summary>
            /// OnMouseEnter sets this and OnMouseLeave clears it. OnMouseMove sets the other three
            /// hover flags, at most one at a time.
            /// </summary>
            protected bool _bMouseOverPopup = false;//Is the mouse over the popup?
            protected bool _bMouseOverClose = false;//IS the mouse over the close button
            protected bool _bMouseOverText = false;//Is the mouse over the text
            protected bool _bMouseOverTitle = false;//Is the mouse over the title
            /// <summary>
            /// True between OnMouseDown and OnMouseUp. While the mouse is over the close button, it
            /// selects the pressed frame.
            /// </summary>
            protected bool _bMouseDown = false;//Is the left button down
            protected Rectangle _rectTitle;//Area designated for the title
            protected Rectangle _rectText;//Area designated for the text
            protected bool _bCloseButtonClickEnabled = true;//Enables the close button click event
            protected bool _bTitleClickEnabled = false;//Enables the title to behave as a link
            protected bool _bTextClickEnabled = true;//Enables the text to behave as a link
            protected bool _bDrawFocusRect = true;//Draw a focus rectangle around the hovered text
            protected ButtonBorderStyle _eFocusRectStyle = ButtonBorderStyle.Solid;
            protected Color _colFocusRect = Color.DarkGray;
            /// <summary>
            /// BindGrid's caches: the data set from the data file, the portal table copy without
            /// deleted rows, and that copy's default view bound to the grid. A null cache forces a
            /// reload on the next bind.
            /// </summary>
            private System.Data.DataSet ds = null;
            private System.Data.DataView dv = null;
            private System.Data.DataTable gridPortal = null;
            /// <summary>
            /// Deleted-entries data set read during the last reload of gridPortal. Each portal row
            /// in it hides the grid row with the same messageid and portalid.
            /// </summary>
            private System.Data.DataSet dsDeletedPortal = null;
            /// <summary>
            /// Internet Explorer instance opened by the last Fill It click. FillPageData reads its
            /// document.
            /// </summary>
            private SHDocVw.InternetExplorer objWebBrowser = null;
            // The grid's images, loaded once for all rows and repaints.
            private static readonly Image imgCheckImage = Image.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.CheckImg));
            private static readonly Image imgUncheckImage = Image.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.UnCheckImg));
            private static readonly Image imgDeleteImage = Image.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.DeleteImg));
            #endregion
            public clsTaskBarNotifier()
            {
                // InitializeComponent must run first, because the lines below set properties on
                // the controls it creates.
                InitializeComponent();
                FormBorderStyle = FormBorderStyle.None;
                // Set before the handle exists: changed afterwards, the window is rebuilt and
                // put on screen, empty, before anything shows it.
                ShowInTaskbar = false;
                // Showing once and hiding again creates the window handle and raises Load (which
                // binds the grid). Show later relies on the handle for CreateGraphics. It is not
                // shown minimized: a window once minimized comes back minimized when shown again.
                // The state stays Normal so later SetBounds calls size a normal window.
                base.Show();
                base.Hide();
                WindowState = FormWindowState.Normal;
                // TopMost keeps the popup above other windows. The control box and its buttons are
                // turned off to match the borderless style.
                TopMost = true;
                MaximizeBox = false;
                MinimizeBox = false;
                ControlBox = false;
                // Keeps a copy of the form's Text in the control instead of reading it from the
                // window each time.
                SetStyle(ControlStyles.CacheText, true);
                // The timer runs from here on, but OnTimer has no case for Hidden. Its ticks
                // therefore do nothing until Show moves the state on.
                _tmrAnimation.Enabled = true;
                _tmrAnimation.Tick += new EventHandler(OnTimer);
                // Sizes the form to the background bitmap and clips the window to the pixels that
                // are not (255, 0, 255). The same color is made transparent in the close strip,
                // which is placed at (450, 5).
                SetBackgroundBitmap(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.PopUpBackgroundBitmap), Color.FromArgb(255, 0, 255));
                SetCloseBitmap(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.PopUpCloseBitmap), Color.FromArgb(255, 0, 255), new Point(450, 5));
                // Client-pixel areas where DrawText places the title and the text.
                // CalculateMouseRectangles measures inside them on each Show.
                TitleRectangle = new Rectangle(21, 3, 180, 20);
                TextRectangle = new Rectangle(21, 22, 191, 80);
                // These images are loaded from files next to the program. A missing file makes
                // Image.FromFile throw, and the constructor then fails.
                picDeleteAll.Image = Image.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.DeleteAllImg));
                picUpdateNow.Image = Image.FromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.UpdateNowImg));
                clsApp.SetControlLanguage(this.Controls, this);
                // Balloon tooltips appear at once and stay for five seconds. ShowAlways lets them
                // appear while the popup is not the active window, which is the normal case
                // because it shows without activation.
                toolTip1.AutoPopDelay = 5000;
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                toolTip1.ShowAlways = true;
                toolTip1.SetToolTip(picDeleteAll, clsApp.findValue("tpDeleteAll"));
                toolTip1.SetToolTip(picUpdateNow, clsApp.findValue("tpUpdateNow"));
            }
            /// <summary>
            /// Disposes the components container, which owns toolTip1.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            /// <summary>
            /// Builds a 465 by 135 grid at (1, 29) with nine columns at indexes 0 to 8: portalid,
            /// messageid, dtDate, url, dtName, isSubmitted, chkimg, imgDelete, fillit. The first
            /// two and isSubmitted are hidden. A bottom strip holds the checkbox and two 24 by 23
            /// picture buttons. dtDate shows dtArrive in the format dd.MM, so 5 March reads 05.03.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
                this.dataGridInfo = new System.Windows.Forms.DataGridView();
                this.portalid = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.messageid = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.dtDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.url = new System.Windows.Forms.DataGridViewLinkColumn();
                this.dtName = new System.Windows.Forms.DataGridViewTextBoxColumn();
                this.isSubmitted = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                this.chkimg = new System.Windows.Forms.DataGridViewImageColumn();
                this.imgDelete = new System.Windows.Forms.DataGridViewImageColumn();
                this.fillit = new System.Windows.Forms.DataGridViewButtonColumn();
                this.chkHidePopUp = new System.Windows.Forms.CheckBox();
                this.picDeleteAll = new System.Windows.Forms.PictureBox();
                this.picUpdateNow = new System.Windows.Forms.PictureBox();
                this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
                this.lblEmptyMsg = new System.Windows.Forms.Label();
                ((System.ComponentModel.ISupportInitialize)(this.dataGridInfo)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.picDeleteAll)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.picUpdateNow)).BeginInit();
                this.SuspendLayout();
                // 
                // dataGridInfo
                // 
                this.dataGridInfo.AllowUserToAddRows = false;
                this.dataGridInfo.AllowUserToDeleteRows = false;
                this.dataGridInfo.AllowUserToResizeColumns = false;
                this.dataGridInfo.AllowUserToResizeRows = false;
                dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
                this.dataGridInfo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
                this.dataGridInfo.BackgroundColor = System.Drawing.SystemColors.Info;
                this.dataGridInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.dataGridInfo.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
                dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.dataGridInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
                this.dataGridInfo.ColumnHeadersVisible = false;
                this.dataGridInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.portalid,
            this.messageid,
            this.dtDate,
            this.url,
            this.dtName,
            this.isSubmitted,
            this.chkimg,
            this.imgDelete,
            this.fillit});
                this.dataGridInfo.Cursor = System.Windows.Forms.Cursors.Default;
                dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
                dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
                this.dataGridInfo.DefaultCellStyle = dataGridViewCellStyle3;
                this.dataGridInfo.Location = new System.Drawing.Point(1, 29);
                this.dataGridInfo.Name = "dataGridInfo";
                this.dataGridInfo.ReadOnly = true;
                dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.dataGridInfo.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
                this.dataGridInfo.RowHeadersVisible = false;
                dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle5.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
                this.dataGridInfo.RowsDefaultCellStyle = dataGridViewCellStyle5;
                this.dataGridInfo.Size = new System.Drawing.Size(465, 135);
                this.dataGridInfo.TabIndex = 0;
                this.dataGridInfo.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridInfo_CellFormatting);
                this.dataGridInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridInfo_CellClick);
                // 
                // portalid
                // 
                this.portalid.DataPropertyName = "portalid";
                this.portalid.HeaderText = "portalid";
                this.portalid.Name = "portalid";
                this.portalid.ReadOnly = true;
                this.portalid.Visible = false;
                this.portalid.Width = 5;
                // 
                // messageid
                // 
                this.messageid.DataPropertyName = "messageid";
                dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Info;
                this.messageid.DefaultCellStyle = dataGridViewCellStyle6;
                this.messageid.HeaderText = "messageid";
                this.messageid.Name = "messageid";
                this.messageid.ReadOnly = true;
                this.messageid.Visible = false;
                this.messageid.Width = 5;
                // 
                // dtDate
                // 
                this.dtDate.DataPropertyName = "dtArrive";
                dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
                dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle7.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle7.Format = "dd.MM";
                dataGridViewCellStyle7.NullValue = null;
                dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
                this.dtDate.DefaultCellStyle = dataGridViewCellStyle7;
                this.dtDate.HeaderText = "dtDate";
                this.dtDate.Name = "dtDate";
                this.dtDate.ReadOnly = true;
                this.dtDate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                this.dtDate.Width = 45;
                // 
                // url
                // 
                this.url.ActiveLinkColor = System.Drawing.Color.Blue;
                this.url.DataPropertyName = "url";
                dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle8.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Info;
                this.url.DefaultCellStyle = dataGridViewCellStyle8;
                this.url.HeaderText = "url";
                this.url.Name = "url";
                this.url.ReadOnly = true;
                this.url.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                this.url.VisitedLinkColor = System.Drawing.Color.Blue;
                this.url.Width = 110;
                // 
                // dtName
                // 
                this.dtName.DataPropertyName = "name";
                dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle9.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
                this.dtName.DefaultCellStyle = dataGridViewCellStyle9;
                this.dtName.HeaderText = "dtName";
                this.dtName.Name = "dtName";
                this.dtName.ReadOnly = true;
                this.dtName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                this.dtName.Width = 160;
                // 
                // isSubmitted
                // 
                this.isSubmitted.DataPropertyName = "isSubmitted";
                dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle10.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle10.NullValue = false;
                dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
                this.isSubmitted.DefaultCellStyle = dataGridViewCellStyle10;
                this.isSubmitted.HeaderText = "isSubmitted";
                this.isSubmitted.Name = "isSubmitted";
                this.isSubmitted.ReadOnly = true;
                this.isSubmitted.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                this.isSubmitted.Visible = false;
                this.isSubmitted.Width = 5;
                // 
                // chkimg
                // 
                this.chkimg.HeaderText = "chkimg";
                this.chkimg.Name = "chkimg";
                this.chkimg.ReadOnly = true;
                this.chkimg.Width = 18;
                // 
                // imgDelete
                // 
                this.imgDelete.HeaderText = "Delete";
                this.imgDelete.Name = "imgDelete";
                this.imgDelete.ReadOnly = true;
                this.imgDelete.ToolTipText = "Delete";
                this.imgDelete.Width = 55;
                // 
                // fillit
                // 
                dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle11.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
                dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Info;
                dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
                this.fillit.DefaultCellStyle = dataGridViewCellStyle11;
                this.fillit.HeaderText = "fillit";
                this.fillit.Name = "fillit";
                this.fillit.ReadOnly = true;
                this.fillit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
                this.fillit.Text = "Fill It";
                this.fillit.UseColumnTextForButtonValue = true;
                this.fillit.Width = 60;
                // 
                // chkHidePopUp
                // 
                this.chkHidePopUp.AutoSize = true;
                this.chkHidePopUp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.chkHidePopUp.Location = new System.Drawing.Point(10, 175);
                this.chkHidePopUp.Name = "chkHidePopUp";
                this.chkHidePopUp.Size = new System.Drawing.Size(173, 19);
                this.chkHidePopUp.TabIndex = 1;
                this.chkHidePopUp.Text = "Do not display popup today";
                this.chkHidePopUp.UseVisualStyleBackColor = true;
                this.chkHidePopUp.CheckedChanged += new System.EventHandler(this.chkHidePopUp_CheckedChanged);
                // 
                // picDeleteAll
                // 
                this.picDeleteAll.Cursor = System.Windows.Forms.Cursors.Hand;
                this.picDeleteAll.Location = new System.Drawing.Point(385, 175);
                this.picDeleteAll.Name = "picDeleteAll";
                this.picDeleteAll.Size = new System.Drawing.Size(24, 23);
                this.picDeleteAll.TabIndex = 4;
                this.picDeleteAll.TabStop = false;
                this.picDeleteAll.Click += new System.EventHandler(this.picDeleteAll_Click);
                this.picDeleteAll.MouseHover += new System.EventHandler(this.picDeleteAll_MouseHover);
                // 
                // picUpdateNow
                // 
                this.picUpdateNow.Cursor = System.Windows.Forms.Cursors.Hand;
                this.picUpdateNow.Location = new System.Drawing.Point(426, 175);
                this.picUpdateNow.Name = "picUpdateNow";
                this.picUpdateNow.Size = new System.Drawing.Size(24, 23);
                this.picUpdateNow.TabIndex = 5;
                this.picUpdateNow.TabStop = false;
                this.picUpdateNow.Click += new System.EventHandler(this.picUpdateNow_Click);
                this.picUpdateNow.MouseHover += new System.EventHandler(this.picUpdateNow_MouseHover);
                // 
                // toolTip1
                // 
                this.toolTip1.IsBalloon = true;
                // 
                // lblEmptyMsg
                // 
                this.lblEmptyMsg.AutoSize = true;
                this.lblEmptyMsg.Font = new System.Drawing.Font("Segoe UI", 12.25F);
                this.lblEmptyMsg.Location = new System.Drawing.Point(124, 72);
                this.lblEmptyMsg.Name = "lblEmptyMsg";
                this.lblEmptyMsg.Size = new System.Drawing.Size(55, 23);
                this.lblEmptyMsg.TabIndex = 6;
                this.lblEmptyMsg.Text = "label1";
                this.lblEmptyMsg.Visible = false;
                // 
                // clsTaskBarNotifier
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                // The popup keeps its bitmap's size, so its controls are not scaled to the font.
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                this.BackColor = System.Drawing.SystemColors.Info;
                this.ClientSize = new System.Drawing.Size(471, 198);
                this.ControlBox = false;
                this.Controls.Add(this.lblEmptyMsg);
                this.Controls.Add(this.picUpdateNow);
                this.Controls.Add(this.picDeleteAll);
                this.Controls.Add(this.chkHidePopUp);
                this.Controls.Add(this.dataGridInfo);
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "clsTaskBarNotifier";
                this.Text = "clsTaskBarNotifier";
                this.TopMost = true;
                this.Load += new System.EventHandler(this.clsTaskBarNotifier_Load);
                ((System.ComponentModel.ISupportInitialize)(this.dataGridInfo)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.picDeleteAll)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.picUpdateNow)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            /// <summary>
            /// The popup is shown without activation; Form.Show would otherwise activate it.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
            #region Events
            /// <summary>
            /// Called when the close button is clicked.
            /// </summary>
            public event CloseClickHandler CloseButtonClick
            {
                // The custom accessors keep handlers in the private delegate, so only this class
                // can raise the event. OnMouseUp does so after hiding the popup.
                add
                {
                    _closeButtonClickHandler += value;
                }
                remove
                {
                    _closeButtonClickHandler -= value;
                }
            }

            /// <summary>
            /// Called when the caption of the popup is clicked.
            /// </summary>
            public event TitleClickHandler TitleClick
            {
                // Same pattern as CloseButtonClick. OnMouseUp raises it only while
                // TitleClickEnabled is true and the mouse is over the measured title area.
                add
                {
                    _titleClickHandler += value;
                }
                remove
                {
                    _titleClickHandler -= value;
                }
            }

            /// <summary>
            /// Called when the content text part of the popup is clicked.
            /// </summary>
            public event TextClickHandler TextClick
            {
                // OnMouseUp raises it only while TextClickEnabled is true and the mouse is over
                // the measured text area.
                add
                {
                    _textClickHandler += value;
                }
                remove
                {
                    _textClickHandler -= value;
                }
            }
        
            #endregion
            #region defaults
            /// <summary>
            /// Id of the portal whose form is filled in.
            /// </summary>
            public int IntPortalID
            {
                get
                {
                    return intportalid;
                }
                set
                {
                    intportalid = value;
                }
            }
            /// <summary>
            /// Submitted Message Id.
            /// </summary>
            public int IntMsgID
            {
                get
                {
                    return intmessageid;
                }
                set
                {
                    intmessageid = value;
                }
            }
            /// <summary>
            /// Getting Form id of sites info from XML.
            /// </summary>
            public int IntFormID
            {
                get
                {
                    return intform_Id;
                }
                set
                {
                    intform_Id = value;
                }
            }

            #endregion
            #region properties
            /// <summary>
			/// Get the current state of the TaskbarNotifier.
			/// </summary>
			public TaskbarStates TaskBarState
			{
				get
				{
					return _eWindowState;
				}
			}
			/// <summary>
			/// Caption string of the popup window.
			/// </summary>
			public string TitleText
			{
				get
				{
					return _sTitle;
				}
				set
				{
					// Refresh repaints at once. The hover hit area is not remeasured here; that
					// happens in the next Show.
					_sTitle=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// The content text of the popup window.
			/// </summary>
			public string ContentText
			{
				get
				{
					return _sText;
				}
				set
				{
					_sText=value;
					this.Refresh();
				}
			}
			/// <summary>
			/// Normal color of the caption text.
			/// </summary>
			public Color NormalTitleColor
			{
				get
				{
					return _colTitleNormal;
				}
				set
				{
					_colTitleNormal=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Hover color of the caption text.
			/// </summary>
			public Color HoverTitleColor
			{
				get
				{
					return _colTitleHover;
				}
				set
				{
					_colTitleHover=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Normal color of the content text.
			/// </summary>
			public Color NormalContentColor
			{
				get
				{
					return _colTextNormal;
				}
				set
				{
					_colTextNormal=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Hover color of the content text.
			/// </summary>
			public Color HoverContentColor
			{
				get
				{
					return _colTextHover;
				}
				set
				{
					_colTextHover=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Normal font of the caption.
			/// </summary>
			public Font NormalTitleFont
			{
				get
				{
					return _fntTitleNormal;
				}
				set
				{
					// CalculateMouseRectangles measures with the hover fonts, not this one, so the
					// title's hit area does not follow changes to this font.
					_fntTitleNormal=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Hover font of the caption.
			/// </summary>
			public Font HoverTitleFont
			{
				get
				{
					return _fntTitleHover;
				}
				set
				{
					// The next Show measures the title's hit area with this font. The popup also
					// draws the title with it while the title is hovered.
					_fntTitleHover=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Normal font of the content text.
			/// </summary>
			public Font NormalContentFont
			{
				get
				{
					return _fntTextNormal;
				}
				set
				{
					_fntTextNormal=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Hover font of the content text.
			/// </summary>
			public Font HoverContentFont
			{
				get
				{
					return _fntTextHover;
				}
				set
				{
					_fntTextHover=value;
                    this.Refresh();
				}
			}
			/// <summary>
			/// Gets/Sets the access of the Close button to the event.
			/// </summary>
			[DefaultValue(true)]
			public bool CloseButtonClickEnabled
			{
				get
				{
					return _bCloseButtonClickEnabled;
				}
				set
				{
					// OnMouseMove also checks this flag. When it is false, the button shows no
					// hover frame and cannot be clicked, though it is still drawn.
					_bCloseButtonClickEnabled=value;
				}
			}
			/// <summary>
			/// Gets/Sets the access of the caption text to the event.
			/// </summary>
			[DefaultValue(false)]
			public bool TitleClickEnabled
			{
				get
				{
					return _bTitleClickEnabled;
				}
				set
				{
					// When false, OnMouseMove never marks the title as hovered. The title then
					// keeps its normal look and raises no TitleClick.
					_bTitleClickEnabled=value;
				}
			}
			/// <summary>
			/// Gets/Sets the access of the content text to the event.
			/// </summary>
			[DefaultValue(true)]
			public bool TextClickEnabled
			{
				get
				{
					return _bTextClickEnabled;
				}
				set
				{
					// When false, the text gets no hover look, focus rectangle or hand cursor, and
					// raises no TextClick.
					_bTextClickEnabled=value;
				}
			}
			/// <summary>
			/// Defines the area for the caption text.
			/// </summary>
			public Rectangle TitleRectangle
			{
				get
				{
					return _rectTitle;
				}
				set
				{
					// Changing this does not move the hit area until Show calls
					// CalculateMouseRectangles again.
					_rectTitle=value;
				}
			}
			/// <summary>
			/// Defines the area for the content text.
			/// </summary>
			public Rectangle TextRectangle
			{
				get
				{
					return _rectText;
				}
				set
				{
					// Drawing uses the new area at the next repaint, but the hit area waits for
					// the next Show.
					_rectText=value;
				}
			}
			/// <summary>
			/// Gets/Sets the appearance of rectangle, when the mouse is over the content text.
			/// </summary>
			[DefaultValue(true)]
			public bool DrawTextFocusRect
			{
				get
				{
					return _bDrawFocusRect;
				}
				set
				{
					// Checked both in DrawText and in DrawFocusRectangle. Either way, the
					// rectangle is drawn only while the text is hovered.
					_bDrawFocusRect=value;
				}
			}
			/// <summary>
			/// Gets/Sets the borderstyle of the rectangle.
			/// </summary>
			[DefaultValue(ButtonBorderStyle.Dotted)]
			public ButtonBorderStyle TextFocusRectStyle
			{
				get
				{
					return _eFocusRectStyle;
				}
				set
				{
					// Passed for all four sides to ControlPaint.DrawBorder.
					_eFocusRectStyle=value;
				}
			}
			/// <summary>
			/// Gets/Sets the color of the rectangle.
			/// </summary>
			public Color TextFocusRectColor
			{
				get
				{
					return _colFocusRect;
				}
				set
				{
					_colFocusRect=value;
				}
			}
			/// <summary>
			/// The popup should be kept visible if the mouse is over it?
			/// </summary>
			[DefaultValue(true)]
			public bool KeepVisibleOnMouseOver
			{
				get
				{
					return _bKeepVisibleOnMouseOver;
				}
				set
				{
					// Read in OnTimer when the stay time runs out.
					_bKeepVisibleOnMouseOver=value;
				}
			}
			/// <summary>
			/// When mouse is over the popup,reset the timer.
			/// </summary>
			[DefaultValue(false)]
			public bool ReShowOnMouseOver
			{
				get
				{
					return _bReShowOnMouseOver;
				}
				set
				{
					// Read on each Disappearing tick. When it applies, the state changes without
					// resetting the timer, so the popup grows back at the hide interval.
					_bReShowOnMouseOver=value;
				}
			}
			#endregion
			#region methods
			/// <summary>
			/// Displays the specified text and title through animation.
			/// </summary>
			/// <param name="strTitle">the caption text.</param>
			/// <param name="strContent">the content text.</param>
			/// <param name="nTimeToShow">the time the popup takes from start till it is fully visible.</param>
			/// <param name="nTimeToStay">the time the popup stays visible.</param>
			/// <param name="nTimeToHide">the time the popup takes from the fully visible state to the fully hided state.</param>
            public void Show(string strTitle, string strContent, int nTimeToShow, int nTimeToStay, int nTimeToHide, bool isFromContext)
			{
                // Language and grid are refreshed first, so the row count decides which branch
                // runs below. BindGrid reuses cached data unless Hide or a delete cleared it.
                clsApp.SetControlLanguage(this.Controls, this);
                BindGrid();
                // Screen.GetWorkingArea returns the work area, without the taskbar, of the screen
                // holding most of the given rectangle, here the previous work area.
                _rectWorkArea = Screen.GetWorkingArea(_rectWorkArea);
				_sTitle=strTitle;
				_sText=strContent;
				_iVisibleEvents=nTimeToStay;
				// Needs the window handle and measures the new title and text, so it must come
				// after they are stored.
				CalculateMouseRectangles();
				int nStepCount=0;
				// Splits the show time into steps of at least 10 ms and at most one pixel each.
				// With a 500 ms show and a 200-pixel bitmap: steps = min(50, 200) = 50, interval
				// 500 / 50 = 10 ms, increment 200 / 50 = 4 pixels. Capping the steps at the height
				// keeps the increment at least 1. A truncated increment only makes growth take
				// more ticks, and OnTimer sets the exact height at the end.
				if (nTimeToShow > 10)
				{
					nStepCount=Math.Min(nTimeToShow/10, _bmpBackground.Height);
					_iShowEvents=nTimeToShow/nStepCount;
					_iIncrementShow=_bmpBackground.Height/nStepCount;
				}
				else
				{
					// For 10 ms or less, a single 10 ms step shows the whole height at once.
					_iShowEvents=10;
					_iIncrementShow=_bmpBackground.Height;
				}
				// Hide timing follows the same rule as the show timing above.
				if (nTimeToHide > 10)
				{
					nStepCount=Math.Min(nTimeToHide/10, _bmpBackground.Height);
					_iHideEvents=nTimeToHide/nStepCount;
					_iIncrementHide=_bmpBackground.Height/nStepCount;
				}
				else
				{
					_iHideEvents=10;
					_iIncrementHide=_bmpBackground.Height;
				}
                // With rows, the current state decides what happens. A hidden popup starts
                // appearing, and an appearing one keeps going. A visible one restarts its stay
                // time. A disappearing one jumps back to full size and stays again.
                if (dataGridInfo.Rows.Count > 0)
                {
                    switch (_eWindowState)
                    {
                        case TaskbarStates.Hidden:
                            _eWindowState=TaskbarStates.Appearing;
                            // Starts as a zero-height strip at the work area's bottom, with its
                            // right edge 17 pixels in from the right border. OnTimer then grows it
                            // upward.
                            this.SetBounds(_rectWorkArea.Right-_bmpBackground.Width-17, _rectWorkArea.Bottom-1, _bmpBackground.Width, 0);
                            _tmrAnimation.Interval=_iShowEvents;
                            _tmrAnimation.Start();
                            // Shown without activation: the popup appears without taking focus
                            // from the active window.
                            base.Show();
                            break;
                        case TaskbarStates.Appearing:
                            this.Refresh();
                            break;
                        case TaskbarStates.Visible:
                            _tmrAnimation.Stop();
                            _tmrAnimation.Interval=_iVisibleEvents;
                            _tmrAnimation.Start();
                            this.Refresh();
                            break;
                        case TaskbarStates.Disappearing:
                            _tmrAnimation.Stop();
                            _eWindowState=TaskbarStates.Visible;
                            //rectWorkArea.Right is the right border of the desktop window
                            this.SetBounds(_rectWorkArea.Right-_bmpBackground.Width-17, _rectWorkArea.Bottom-_bmpBackground.Height-1, _bmpBackground.Width, _bmpBackground.Height);
                            _tmrAnimation.Interval=_iVisibleEvents;
                            _tmrAnimation.Start();
                            this.Refresh();
                            break;
                    }
                }
                else
                {
                        // Without rows the popup still appears and shows the empty-message label.
                        // This branch restarts the appear animation from zero height whatever the
                        // current state.
                        _eWindowState = TaskbarStates.Appearing;
                        //rectWorkArea.Right is the right border of the desktop window
                        //rectWorkArea.Bottom is the bottom of the desktop window
                        this.SetBounds(_rectWorkArea.Right - _bmpBackground.Width - 17, _rectWorkArea.Bottom - 1, _bmpBackground.Width, 0);
                        _tmrAnimation.Interval = _iShowEvents;
                        _tmrAnimation.Start();
                        base.Show();
                }
			}
            /// <summary>
            /// Hides the Window.
            /// </summary>
            public void Hide()
            {
                // Resets the animation and the data caches, so the next Show or bind rereads the
                // files. This is a new method, not an override, so it runs only when called
                // through this class. A call through a Form or Control reference runs Control.Hide
                // and skips the reset.
                _tmrAnimation.Stop();
                _eWindowState = TaskbarStates.Hidden;
                ds = null;
                gridPortal = null;
                dv = null;
                base.Hide();
            }
			/// <summary>
			/// Sets the background of the popup,using an image.
			/// </summary>
			/// <param name="strFilename">the filename of the image stored on the harddisk.</param>
			/// <param name="transparencyColor">a color indicating which color in the picture represents a transparent area.All pixels in this color will be transparent.</param>
			public void SetBackgroundBitmap(string strFilename, Color transparencyColor)
			{
				// Each call replaces the bitmap and resizes the window to it. The region keeps
				// only the pixels that differ from the key color, so key-colored areas are cut out
				// of the window.
				_bmpBackground=new Bitmap(strFilename);
				this.Width=_bmpBackground.Width;
				this.Height=_bmpBackground.Height;
				this.Region=BitmapToRegion(_bmpBackground, transparencyColor);
			}
			/// <summary>
			/// Sets the background of the popup,using an image.
			/// </summary>
			/// <param name="image">an instance of an object representing the image.</param>
			/// <param name="transparencyColor">a color indicating which color in the picture represents a transparent area.All pixels in this color will be transparent.</param>
			public void SetBackgroundBitmap(Image image, Color transparencyColor)
			{
				_bmpBackground=new Bitmap(image);
				this.Width=_bmpBackground.Width;
				this.Height=_bmpBackground.Height;
				this.Region=BitmapToRegion(_bmpBackground, transparencyColor);
			}
			/// <summary>
			/// Sets the close button image of the popup.
			/// </summary>
			/// <param name="strFilename">the filename of the image stored on the harddisk.</param>
			/// <param name="transparencyColor">a color indicating which color in the picture represents a transparent area.All pixels in this color will be transparent.</param>
			/// <param name="position">the position of the button relative to the popup.</param>
			public void SetCloseBitmap(string strFilename, Color transparencyColor, Point position)
			{
				// The strip holds three frames side by side: normal, hovered and pressed, each a
				// third of the width. A 60-pixel-wide strip therefore gives 20-pixel frames.
				// MakeTransparent affects only how the strip is drawn, not the hit test.
				_bmpCloseButton=new Bitmap(strFilename);
				_bmpCloseButton.MakeTransparent(transparencyColor);
				_sizCloseButtonSize=new Size(_bmpCloseButton.Width/3, _bmpCloseButton.Height);
				_ptCloseButtonLocation=position;
			}
			/// <summary>
			/// Sets the close button image of the popup.
			/// </summary>
			/// <param name="image">an instance of an object representing the image.</param>
			/// <param name="transparencyColor">a color indicating which color in the picture represents a transparent area.All pixels in this color will be transparent.</param>
			/// <param name="position">the position of the button relative to the popup.</param>
			public void SetCloseBitmap(Image image, Color transparencyColor, Point position)
			{
				_bmpCloseButton=new Bitmap(image);
				_bmpCloseButton.MakeTransparent(transparencyColor);
				_sizCloseButtonSize=new Size(_bmpCloseButton.Width/3, _bmpCloseButton.Height);
				_ptCloseButtonLocation=position;
			}
			#endregion
			#region drawing
			/// <summary>
			/// Draws the close button.
			/// </summary>
			/// <param name="grfx">the target area.</param>
			protected void DrawCloseButton(Graphics grfx)
			{
				if (_bmpCloseButton==null)
					return;
				// Picks the frame from the hover and button state: source x is 0 when not hovered,
				// one frame width when hovered, and two widths when hovered and pressed. With
				// 20-pixel frames, the pressed frame starts at x = 40.
				Rectangle rectTargetPartImage=new Rectangle(_ptCloseButtonLocation, _sizCloseButtonSize);
				Rectangle rectSourcePartImage=new Rectangle();
				if (_bMouseOverClose)
				{
					if (_bMouseDown)
					{
						rectSourcePartImage=new Rectangle(new Point(_sizCloseButtonSize.Width*2,0),_sizCloseButtonSize);
					}
					else
					{
						rectSourcePartImage=new Rectangle(new Point(_sizCloseButtonSize.Width,0),_sizCloseButtonSize);
					}
				}
				else
				{
					rectSourcePartImage=new Rectangle(new Point(0,0),_sizCloseButtonSize);
				}
				grfx.DrawImage(_bmpCloseButton,rectTargetPartImage,rectSourcePartImage,GraphicsUnit.Pixel);
			}
			/// <summary>
			/// Draws the content text as well as the title text.
			/// </summary>
			/// <param name="grfx">the target area.</param>
			protected void DrawText(Graphics grfx)
			{
				StringFormat drawformat;
				// The title is left-aligned, centered vertically, kept to one line and cut with an
				// ellipsis at the title rectangle's edge.
				if (_sTitle!=null && _sTitle.Length>0)
				{
					drawformat=new StringFormat();
					drawformat.Alignment=StringAlignment.Near;
					drawformat.LineAlignment=StringAlignment.Center;
					drawformat.FormatFlags=StringFormatFlags.NoWrap;
					drawformat.Trimming=StringTrimming.EllipsisCharacter;
					if (_bMouseOverTitle)
					{
						using (SolidBrush brush = new SolidBrush(_colTitleHover)) grfx.DrawString(_sTitle, _fntTitleHover, brush, _rectTitle, drawformat);
					}
					else
					{
						using (SolidBrush brush = new SolidBrush(_colTitleNormal)) grfx.DrawString(_sTitle, _fntTitleNormal, brush, _rectTitle, drawformat);
					}
					drawformat.Dispose();
				}
				// The text is centered both ways, wraps within the text rectangle and is cut at a
				// word with an ellipsis if it does not fit.
				if (_sText!=null && _sText.Length>0)
				{
					drawformat=new StringFormat();
					drawformat.Alignment=StringAlignment.Center;
					drawformat.LineAlignment=StringAlignment.Center;
					drawformat.FormatFlags=StringFormatFlags.MeasureTrailingSpaces;
					drawformat.Trimming=StringTrimming.EllipsisWord;
					if (_bMouseOverText)
					{
						using (SolidBrush brush = new SolidBrush(_colTextHover)) grfx.DrawString(_sText, _fntTextHover, brush, _rectText, drawformat);
						if (_bDrawFocusRect)
						{
							DrawFocusRectangle(grfx);
						}
					}
					else
					{
						using (SolidBrush brush = new SolidBrush(_colTextNormal)) grfx.DrawString(_sText, _fntTextNormal, brush, _rectText, drawformat);
					}
					drawformat.Dispose();
				}
			}
			/// <summary>
			/// Draws the text focus rectangle.
			/// </summary>
			/// <param name="grfx">the target area.</param>
			protected void DrawFocusRectangle(Graphics grfx)
			{
				// Draws a one-pixel border in the same color and style on all four sides of the
				// measured text area, not of the whole text rectangle.
				int borderwidth=1;
				if (_bDrawFocusRect)
				{
					ControlPaint.DrawBorder(grfx, _rectRealText, _colFocusRect, borderwidth, _eFocusRectStyle, _colFocusRect, borderwidth, _eFocusRectStyle, _colFocusRect, borderwidth, _eFocusRectStyle, _colFocusRect, borderwidth, _eFocusRectStyle);
				}
			}
			/// <summary>
			/// Calculates the real rectangle of the text and stores them in _rectRealTitle and _rectRealText.
			/// </summary>
			protected void CalculateMouseRectangles()
			{
				// Measures with the hover fonts and a centered format at each area's width, so the
				// hit areas match the text as drawn while hovered.
				Graphics grfx=this.CreateGraphics();
				StringFormat drawformat=new StringFormat();
				drawformat.Alignment=StringAlignment.Center;
				drawformat.LineAlignment=StringAlignment.Center;
				drawformat.FormatFlags=StringFormatFlags.MeasureTrailingSpaces;
				SizeF sizTitle=grfx.MeasureString(_sTitle, _fntTitleHover, _rectTitle.Width, drawformat);
				SizeF sizText=grfx.MeasureString(_sText, _fntTextHover, _rectText.Width, drawformat);
				grfx.Dispose();
				// A title taller than its area takes the whole area. Otherwise the hit area is the
				// measured size at the area's top-left, matching the left-aligned drawing.
				// Inflate(0, 2) then adds 2 pixels above and below.
				if (sizTitle.Height>_rectTitle.Height)
				{
					_rectRealTitle=new Rectangle(_rectTitle.Left, _rectTitle.Top, _rectTitle.Width, _rectTitle.Height);
				}
				else
				{
					_rectRealTitle=new Rectangle(_rectTitle.Left, _rectTitle.Top, (int)sizTitle.Width, (int)sizTitle.Height);
				}
				_rectRealTitle.Inflate(0, 2);
				// The text hit area is centered in the text rectangle. With area (21, 22, 191, 80)
				// and a measured size of 151 by 26: x = (191 - 151) / 2 + 21 = 41 and y = (80 -
				// 26) / 2 + 22 = 49. That gives (41, 49, 151, 26), which becomes (41, 47, 151, 30)
				// after inflating. Text taller than the area keeps the area's top and height.
				if (sizText.Height>_rectText.Height)
				{
					_rectRealText=new Rectangle((int)(_rectText.Width-sizText.Width)/2+_rectText.Left, _rectText.Top, (int)sizText.Width, _rectText.Height);
				}
				else
				{
					_rectRealText=new Rectangle((int)(_rectText.Width-sizText.Width)/2+_rectText.Left, (int)(_rectText.Height-sizText.Height)/2+_rectText.Top, (int)sizText.Width, (int)sizText.Height);
				}
				_rectRealText.Inflate(0, 2);
			}
            #endregion
            #region utils
            /// <summary>
            /// Creates a region based upon an image.
            /// </summary>
            /// <param name="bitmap">the bitmap.</param>
            /// <param name="transparencyColor">the color to be the transparent.</param>
            /// <returns>a region containing any non-transparent pixel of the bitmap.</returns>
            protected Region BitmapToRegion(Bitmap bitmap, Color transparencyColor)
            {
                // A null bitmap throws ArgumentNullException before any scanning.
                if (bitmap == null)
                {
                    throw new ArgumentNullException("Bitmap", "Bitmap cannot be Nothing!");
                }
                int RegionHeight = bitmap.Height;
                int RegionWidth = bitmap.Width;
                GraphicsPath grPath = new GraphicsPath();
                int X = 0;
                int Y = 0;
                // Scans each row for runs of pixels that differ from the key color and adds a
                // one-pixel-high rectangle per run. The union of all runs becomes the region.
                for (Y = 0; Y <= RegionHeight - 1; Y++)
                {
                    for (X = 0; X <= RegionWidth - 1; X++)
                    {
                        // Compared with Color.Equals. The constructor's key comes from
                        // Color.FromArgb, like the colors GetPixel returns, so equal ARGB values
                        // match.
                        if (!bitmap.GetPixel(X, Y).Equals(transparencyColor))
                        {
                            int X0 = X;
                            // Extends the run to the next key-colored pixel or the row's end. Take
                            // a five-pixel row: key, opaque, opaque, key, opaque. The first run
                            // starts at 1 and stops at 3, adding (1, y, 2, 1). The outer loop then
                            // steps past the key pixel at 3, and the second run adds (4, y, 1, 1).
                            for (X = X + 1; X < RegionWidth && !bitmap.GetPixel(X, Y).Equals(transparencyColor); X++) ;
                            grPath.AddRectangle(new Rectangle(X0, Y, X - X0, 1));
                        }
                    }
                }
                Region region = new Region(grPath);
                grPath.Dispose();
                return region;
            }

            #endregion
            /// <summary>
            /// Timer event trigger, shows and hides the popup window.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            protected void OnTimer(object sender, EventArgs e)
            {
                // Each tick advances the state machine. Hidden has no case, so ticks before Show
                // or after Hide do nothing.
                switch (_eWindowState)
                {
                    case TaskbarStates.Appearing:
                        // Each tick raises the top and adds the same amount to the height, so the
                        // bottom edge stays put while the popup grows upward. If the last step
                        // overshoots, the next tick sets the height to the bitmap's.
                        if (this.Height < _bmpBackground.Height)
                        {
                            this.SetBounds(this.Left, this.Top - _iIncrementShow, this.Width, this.Height + _iIncrementShow);
                        }
                        else
                        {
                            // Once the full height is reached, the timer is reloaded with the stay
                            // time before the state turns Visible.
                            _tmrAnimation.Stop();
                            this.Height=_bmpBackground.Height;
                            _tmrAnimation.Interval=_iVisibleEvents;
                            _eWindowState=TaskbarStates.Visible;
                            _tmrAnimation.Start();
                        }
                        break;
                    case TaskbarStates.Visible:
                        // The stay time is over, and the next interval is the hide step. If the
                        // mouse keeps the popup up, the state stays Visible, and the check repeats
                        // after one hide step rather than a full stay time.
                        _tmrAnimation.Stop();
                        _tmrAnimation.Interval=_iHideEvents;
                        // True unless KeepVisibleOnMouseOver is set and the mouse is over the
                        // popup.
                        if ((_bKeepVisibleOnMouseOver && !_bMouseOverPopup) || !_bKeepVisibleOnMouseOver)
                        {
                            _eWindowState=TaskbarStates.Disappearing;
                        }
                        _tmrAnimation.Start();
                        break;
                    case TaskbarStates.Disappearing:
                        if (_bReShowOnMouseOver && _bMouseOverPopup)
                        {
                            _eWindowState=TaskbarStates.Appearing;
                        }
                        else
                        {
                            // Moves the top down and shrinks the height by the same amount, so the
                            // bottom stays fixed. Once the top reaches the work area's bottom,
                            // Hide resets the state and the caches.
                            if (this.Top < _rectWorkArea.Bottom)
                            {
                                this.SetBounds(this.Left, this.Top + _iIncrementHide, this.Width, this.Height - _iIncrementHide);
                            }
                            else
                            {
                                Hide();
                            }
                        }
                        break;
                }
            }

            /// <summary>
            /// The mouse pointer has entered the popup.
            /// </summary>
            /// <param name="e">the parameter is not used.</param>
            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                // Only this flag changes here; OnTimer reads it to decide whether to keep or
                // re-show the popup.
                _bMouseOverPopup=true;
                this.Refresh();
            }

            /// <summary>
            /// The mouse pointer has left the popup.
            /// </summary>
            /// <param name="e">the parameter is not used.</param>
            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                // Leaving the popup clears every hover flag, so no area stays highlighted or
                // clickable.
                _bMouseOverPopup=false;
                _bMouseOverClose=false;
                _bMouseOverTitle=false;
                _bMouseOverText=false;
                this.Refresh();
            }

            /// <summary>
            /// Handles the behaviour of the popup when the mouse is moved.
            /// Trigger mouse enter,mouse leave events internally.
            /// </summary>
            /// <param name="e">the detailed argument.</param>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                bool bRefresh=false;
                // When areas overlap, the close button wins over the text, and the text over the
                // title. The bounds are exclusive, so the button's edge pixels do not count. The
                // close area is the fixed frame rectangle; the text and title areas are the
                // measured ones.
                if (e.X>_ptCloseButtonLocation.X && e.X<_ptCloseButtonLocation.X+_sizCloseButtonSize.Width && e.Y>_ptCloseButtonLocation.Y && e.Y<_ptCloseButtonLocation.Y+_sizCloseButtonSize.Height && _bCloseButtonClickEnabled)
                {
                    // Flags, cursor and repaint change only on entering a new area, so moving
                    // within one area causes no repaint.
                    if (!_bMouseOverClose)
                    {
                        _bMouseOverClose=true;
                        _bMouseOverTitle=false;
                        _bMouseOverText=false;
                        this.Cursor=Cursors.Hand;
                        bRefresh=true;
                    }
                }
                else if (_rectRealText.Contains(new Point(e.X, e.Y)) && _bTextClickEnabled)
                {
                    if (!_bMouseOverText)
                    {
                        _bMouseOverClose=false;
                        _bMouseOverTitle=false;
                        _bMouseOverText=true;
                        this.Cursor=Cursors.Hand;
                        bRefresh=true;
                    }
                }
                else if (_rectRealTitle.Contains(new Point(e.X, e.Y)) && _bTitleClickEnabled)
                {
                    if (!_bMouseOverTitle)
                    {
                        _bMouseOverClose=false;
                        _bMouseOverTitle=true;
                        _bMouseOverText=false;
                        this.Cursor=Cursors.Hand;
                        bRefresh=true;
                    }
                }
                else
                {
                    // Outside every area, the popup repaints only if something was highlighted,
                    // and the default cursor comes back.
                    if (_bMouseOverClose || _bMouseOverTitle || _bMouseOverText)
                        bRefresh=true;
                    _bMouseOverClose=false;
                    _bMouseOverTitle=false;
                    _bMouseOverText=false;
                    this.Cursor=Cursors.Default;
                }
                if (bRefresh)
                    this.Refresh();
            }
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                // Only the close button has a pressed look, so a repaint is needed only when the
                // mouse is over it.
                _bMouseDown=true;
                if (_bMouseOverClose)
                    this.Refresh();
            }
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                _bMouseDown=false;
                // The click goes to whichever area the last mouse move marked. For the close
                // button, Hide runs first and resets the animation and caches; CloseButtonClick is
                // raised after that.
                if (_bMouseOverClose)
                {
                    Hide();
                    if (_bCloseButtonClickEnabled)
                    {
                        if (_closeButtonClickHandler != null)
                        {
                            _closeButtonClickHandler(this, new EventArgs());
                        }
                    }
                }
                else if (_bMouseOverTitle)
                {
                    if (_bTitleClickEnabled)
                    {
                        if (_titleClickHandler != null)
                        {
                            _titleClickHandler(this, new EventArgs());
                        }
                    }
                }
                else if (_bMouseOverText)
                {
                    if (_bTextClickEnabled)
                    {
                        if (_textClickHandler != null)
                        {
                            _textClickHandler(this, new EventArgs());
                        }
                    }
                }
            }
            /// <summary>
            /// Does the drawing of the popup.
            /// </summary>
            /// <param name="e">the paint event argument.</param>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                // All painting happens here rather than in OnPaint. The background, close button
                // and text are composed in an off-screen bitmap the size of the background, then
                // copied with one DrawImage so the window never shows half-drawn layers. Child
                // controls paint over the result.
                Graphics grfx=e.Graphics;
                grfx.PageUnit=GraphicsUnit.Pixel;
                Graphics grfxWindow=null;
                Bitmap bmp=null;
                bmp=new Bitmap(_bmpBackground.Width, _bmpBackground.Height);
                grfxWindow=Graphics.FromImage(bmp);
                if (_bmpBackground!=null)
                {
                    grfxWindow.DrawImage(_bmpBackground, 0, 0, _bmpBackground.Width, _bmpBackground.Height);
                }
                DrawCloseButton(grfxWindow);
                DrawText(grfxWindow);
                grfx.DrawImage(bmp, 0, 0);
                grfxWindow.Dispose();
                bmp.Dispose();
            }

            /// <summary>
            /// Binds the grid when the form loads and hides the popup if it is empty.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void clsTaskBarNotifier_Load(object sender, EventArgs e)
            {
                // Runs on the form's first show, which the constructor triggers. An empty grid
                // hides the popup through this class's Hide, which also clears the data caches.
                BindGrid();
                if (dataGridInfo.Rows.Count == 0)
                {
                    Hide();
                }
                clsApp.SetControlLanguage(this.Controls, this);
                clsMemoryManagement.FlushMemory();
            }
            #region Task Code
            /// <summary>
            /// Fills the grid from the cached data, loading each cache only when it is null: ds
            /// from the data file, gridPortal from ds minus deleted entries, and dv as gridPortal's
            /// view. To pick up file changes, callers set all three to null first, as Hide and the
            /// delete handlers do.
            /// </summary>
            private void BindGrid()//load dataGridInfo
            {
                // Setting Checked raises CheckedChanged only when the value changes. That handler
                // writes the same value back and, when it is true, calls Hide, which nulls the
                // caches before they are reloaded below.
                chkHidePopUp.Checked = clsApp.HidePopUp;
                if (ds == null)
                {
                    ds = (DataSet)clsApp.ReadXmlFile(false, true, true);//read xml
                    // An empty file leaves ds null and returns before binding. The grid keeps its
                    // previous source, and gridPortal is not built, which picDeleteAll_Click
                    // checks.
                    if (ds.Tables.Count == 0)//if xml is empty then return
                    {
                        ds = null;
                        return;
                    }
                    //To Check if the xml has these cols
                    bool isDataChanged = false;
                    // A file without the tracking columns gets them here, so later code can read
                    // and write dtArrive, dtSubmit and isSubmitted.
                    if (!ds.Tables["portal"].Columns.Contains("dtArrive"))
                    {
                        ds.Tables["portal"].Columns.Add("dtArrive", typeof(System.DateTime));
                        isDataChanged = true;
                    }
                    if (!ds.Tables["portal"].Columns.Contains("dtSubmit"))
                    {
                        ds.Tables["portal"].Columns.Add("dtSubmit", typeof(System.DateTime));
                        isDataChanged = true;
                    }
                    if (!ds.Tables["portal"].Columns.Contains("isSubmitted"))
                    {
                        ds.Tables["portal"].Columns.Add("isSubmitted", typeof(bool));
                        isDataChanged = true;
                    }
                    foreach (System.Data.DataRow chkrow in ds.Tables["portal"].Rows)
                    {
                        // A row with no dtArrive is treated as new: it is stamped with the current
                        // time and marked not submitted. A file that needs none of these changes
                        // is not rewritten.
                        if (chkrow["dtArrive"] == DBNull.Value)
                        {
                            chkrow["dtArrive"] = DateTime.Now;
                            chkrow["dtSubmit"] = DBNull.Value;
                            chkrow["isSubmitted"] = false;
                            isDataChanged = true;
                        }
                    }
                    if (isDataChanged)
                    {
                        clsApp.WriteXmlFile(false, true, ds, null, true);
                    }
                    // The file is always read again, so ds holds exactly what the file now
                    // contains.
                    ds = (DataSet)clsApp.ReadXmlFile(false, true, true);
                }
                if (gridPortal == null)
                {
                    // Works on a copy, so rows removed or renamed for display leave ds, which is
                    // saved back to the file, untouched.
                    gridPortal = ds.Tables["portal"].Copy();
                    dsDeletedPortal = (DataSet)clsApp.ReadDeletedXmlFile(false, true, true);
                    // Only rows with messageid above 0 are checked against the deleted file,
                    // comparing messageid and portalid as strings. Removing rows inside the loop
                    // is allowed because the loop walks the array Select returned, not the rows
                    // collection.
                    DataRow[] drr = gridPortal.Select("messageid > 0");
                    foreach (DataRow dr in drr)
                    {
                        foreach (DataRow drdel in dsDeletedPortal.Tables["portal"].Rows)
                        {
                            if ((dr["messageid"].ToString() == drdel["messageid"].ToString()) && (dr["portalid"].ToString() == drdel["portalid"].ToString()))
                            {
                                gridPortal.Rows.Remove(dr);
                                break;
                            }
                        }
                    }
                    gridPortal.AcceptChanges();
                    if (gridPortal.Rows.Count > 0)
                    {
                        if (ds.Tables["field"].Rows.Count > 0)
                        {
                            foreach (DataRow dr in gridPortal.Rows)
                            {
                                // The grid's name column shows the text of the field named 'titel'
                                // in the first form whose portal_Id matches the row's. Without
                                // such a field, the row keeps its own name.
                                DataRow[] drForms = ds.Tables["form"].Select("portal_Id = " + dr["portal_Id"] + "");
                                if (drForms.Length > 0)
                                {
                                    DataRow[] drTitles = ds.Tables["field"].Select("form_ID = " + drForms[0]["form_Id"] + " and name = 'titel'");
                                    if (drTitles.Length > 0)
                                    {
                                        dr["name"] = drTitles[0]["field_text"];
                                        gridPortal.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }
                if (dv == null)
                {
                    dv = gridPortal.DefaultView;
                }
                if (ds.Tables.Count != 0)
                {
                    // The button text comes from clsApp.findValue when that returns text.
                    // Otherwise the 'Fill It' text set in InitializeComponent stays.
                    if (clsApp.findValue("btnFillIt") != string.Empty)
                    {
                        fillit.Text = clsApp.findValue("btnFillIt");
                    }
                    // With automatic columns off, only the nine built columns appear, each fed
                    // from the view by its DataPropertyName.
                    dataGridInfo.AutoGenerateColumns = false;
                    dataGridInfo.DataSource = dv;
                }
                // The label is centered over the grid after its text is set. With the 465-pixel
                // grid and a 200-pixel label, Left = 232 - 100 = 132.
                if (dataGridInfo.Rows.Count > 0)
                {
                    lblEmptyMsg.Text = string.Empty;
                    lblEmptyMsg.Visible = false;
                }
                else
                {
                    lblEmptyMsg.Text = clsApp.findValue("lblEmptyMessage");
                    lblEmptyMsg.Left = (dataGridInfo.Width / 2) - (lblEmptyMsg.Width / 2);
                    lblEmptyMsg.Visible = true;
                }
                clsMemoryManagement.FlushMemory();
            }
            private void objWebBrowser_OnQuit()
            {

                // Closing the browser window allows Fill It clicks again, even if FillPageData
                // never ran.
                isProcessing = false;
            }
            private void objWebBrowser_DocumentComplete(object pDisp, ref object URL)//The DocumentComplete Event is fired when the document being navigated to becomes visible and enters the navigation stack.
            {
                // FillPageData runs on every DocumentComplete event the browser raises.
                FillPageData();
            }
            private void FillPageData()
            {
                isProcessing = true;
                if (objWebBrowser != null)
                {
                    System.Data.DataTable tblItems = new DataTable();
                    System.Data.DataTable tblPortal = new DataTable();
                    System.Data.DataTable tblForm = new DataTable();
                    System.Data.DataTable tblField = new DataTable();
                    try
                    {

                        // The searches run on copies of the four tables, so ds is not changed
                        // until the report succeeds. Select(...)[0] throws
                        // IndexOutOfRangeException when no row matches, and the general catch
                        // below logs it.
                        tblItems = ds.Tables["items"].Copy();
                        tblPortal = ds.Tables["portal"].Copy();
                        tblForm = ds.Tables["form"].Copy();
                        tblField = ds.Tables["field"].Copy();
                        DataRow drow = tblPortal.Select("portalid=" + this.IntPortalID + " AND messageid=" + this.IntMsgID + "")[0];
                        DataRow drowf = tblForm.Select("form_Id=" + this.IntFormID + "")[0];

                        mshtml.HTMLDocument document;
                        document = (mshtml.HTMLDocument)objWebBrowser.Document;
                        mshtml.IHTMLElement getel;
                        // For each field of the form, the page element whose id equals the field
                        // name gets the field text as its value. This happens only if the element
                        // is a text or password input, has a type attribute of textarea, or is a
                        // select element. Missing elements and other kinds are skipped.
                        DataRow[] drrtext = tblField.Select("form_id=" + Convert.ToInt32(drowf["form_id"]) + "");
                        foreach (DataRow drrow in drrtext)
                        {
                            getel = document.getElementById(Convert.ToString(drrow["name"]));
                            if (getel != null && (Convert.ToString(getel.getAttribute("type", 0)) == "text" || Convert.ToString(getel.getAttribute("type", 0)) == "password"))
                            {
                                getel.setAttribute("value", drrow["field_text"].ToString(), 0);
                            }
                            else if (getel != null && Convert.ToString(getel.getAttribute("type", 0)) == "textarea")
                            {
                                getel.setAttribute("value", drrow["field_text"].ToString(), 0);
                            }
                            else if (getel != null && (Convert.ToString(getel.tagName).ToLower() == "select"))
                            {
                                getel.setAttribute("value", drrow["field_text"].ToString(), 0);
                            }
                        }
                        // The report uses the grid's current row, which clicking Fill It made
                        // current, and the first userid in the items table. For message 7, user 42
                        // and portal 3, the query is ?mid=7&uid=42&pid=3. The GET to
                        // clsApp.SubmitUrl sends the process's default credentials, and only the
                        // response's arrival matters; its body is never read.
                        DataRow drowpl = ds.Tables["portal"].Select("portalid=" + Convert.ToInt32(dataGridInfo.CurrentRow.Cells[0].Value) + " AND messageid=" + Convert.ToInt32(dataGridInfo.CurrentRow.Cells[1].Value) + "")[0];
                        string strq = "?mid=" + Convert.ToString(drowpl["messageid"]) + "" + "&uid=" + Convert.ToString(tblItems.Rows[0]["userid"]) + "&pid=" + Convert.ToString(drowpl["portalid"]);
                        System.Net.HttpWebRequest hw;
                        hw = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(clsApp.SubmitUrl + strq);
                        hw.Credentials = System.Net.CredentialCache.DefaultCredentials;
                        System.Net.WebResponse wr;
                        wr = hw.GetResponse();
                        wr.Close();
                        // The flag and time are set both in ds, which is saved, and in gridPortal,
                        // which the grid shows, so neither needs a reload.
                        drowpl["isSubmitted"] = true;
                        drowpl["dtSubmit"] = DateTime.Now;
                        ds.AcceptChanges();
                        DataRow drs = gridPortal.Select("portalid=" + Convert.ToInt32(dataGridInfo.CurrentRow.Cells[0].Value) + " and messageid=" + Convert.ToInt32(dataGridInfo.CurrentRow.Cells[1].Value) + "")[0];
                        drs["isSubmitted"] = true;
                        drs["dtSubmit"] = DateTime.Now;
                        gridPortal.AcceptChanges();
                        clsApp.WriteXmlFile(false, true, ds, null, true);
                    }
                    catch (System.Net.WebException)
                    {
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                    catch (Exception ex)
                    {
                        // Web and invalid-operation errors are dropped without logging, and the
                        // row then stays unsubmitted. Any other exception is logged here.
                        clsApp.LogError(ex);
                    }
                    finally//In all circumstances
                    {
                        // Rebinds from the caches, which were updated in place, and clears the
                        // flag whatever happened.
                        BindGrid();
                        isProcessing = false;
                        tblField.Dispose();
                        tblForm.Dispose();
                        tblPortal.Dispose();
                        tblItems.Dispose();
                    }
                }
                clsMemoryManagement.FlushMemory();
            }
            #endregion

            #region Controls Code
            private void chkHidePopUp_CheckedChanged(object sender, EventArgs e)
            {
                // The setting is stored in clsApp, and checking the box also hides the popup at
                // once.
                clsApp.HidePopUp = chkHidePopUp.Checked;
                if (clsApp.HidePopUp)
                {
                    Hide();
                }
            }
            private void dataGridInfo_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
                if (e.ColumnIndex == 6)//Added a chkimg col to show the arrow symbol to indicate if the form has been submitted or not.
                {
                    // Cell 5 is the hidden isSubmitted column. Its value, as lower-case text equal
                    // to 'true', selects the check image; anything else, including DBNull, selects
                    // the other image.
                    DataGridViewCheckBoxCell ch1 = (DataGridViewCheckBoxCell)dataGridInfo.Rows[e.RowIndex].Cells[5];
                    if (ch1.Value.ToString().ToLower() == "true")
                        e.Value = imgCheckImage;
                    else
                        e.Value = imgUncheckImage;
                }
                if (e.ColumnIndex == 7)
                {
                    // Column 7 always shows the shared delete image with a tooltip from
                    // clsApp.findValue.
                    DataGridViewImageCell ch1=(DataGridViewImageCell)dataGridInfo.Rows[e.RowIndex].Cells[7];
                        ch1.ToolTipText = clsApp.findValue("tpDelete");
                        e.Value = imgDeleteImage;
                }

            }
            private void dataGridInfo_CellClick(object sender, DataGridViewCellEventArgs e)
            {
                // The indexes follow the columns as in CellFormatting: 3 is url, 7 is imgDelete
                // and 8 is fillit; cells 0 and 1 hold the row's portalid and messageid.
                object objMissing = null;
                // The row's ids locate its portal row and, through portal_Id, its form. A new
                // visible Internet Explorer window opens the form's url. Page filling happens
                // later, in the DocumentComplete handler.
                if (e.ColumnIndex == 8 && !isProcessing)
                {
                    IntPortalID = Convert.ToInt32(dataGridInfo.Rows[e.RowIndex].Cells[0].Value);
                    IntMsgID = Convert.ToInt32(dataGridInfo.Rows[e.RowIndex].Cells[1].Value);
                    DataRow drowp = ds.Tables["portal"].Select("portalid=" + IntPortalID + " AND messageid=" + IntMsgID + "")[0];
                    DataRow drowf = ds.Tables["form"].Select("portal_Id=" + drowp["portal_Id"] + "")[0];
                    IntFormID = Convert.ToInt32(drowf["form_Id"]);
                    objWebBrowser = new SHDocVw.InternetExplorer();
                    objWebBrowser.DocumentComplete += new SHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(objWebBrowser_DocumentComplete);
                    objWebBrowser.OnQuit += new SHDocVw.DWebBrowserEvents2_OnQuitEventHandler(objWebBrowser_OnQuit);
                    objWebBrowser.Visible = true;
                    objWebBrowser.Navigate(Convert.ToString(drowf["url"]), ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                }
                else if (e.ColumnIndex == 7)
                {
                    // The row is recorded in the deleted-entries file with its ids, arrival time
                    // and submitted flag as strings. The caches are then cleared, so BindGrid
                    // rereads both files and drops the row. The data file itself keeps it.
                    DataRow dr = gridPortal.Select("portalid=" + Convert.ToInt32(dataGridInfo.Rows[e.RowIndex].Cells[0].Value) + " and messageid=" + Convert.ToInt32(dataGridInfo.Rows[e.RowIndex].Cells[1].Value) + "")[0];
                    DataSet dsDeleted = (DataSet)clsApp.ReadDeletedXmlFile(false, true, true);
                    DataRow dwr = dsDeleted.Tables["portal"].NewRow();
                    dwr["messageid"] = dr["messageid"].ToString();
                    dwr["dtArrive"] = dr["dtArrive"].ToString();
                    dwr["isSubmitted"] = dr["isSubmitted"].ToString();
                    dwr["portalid"] = dr["portalid"].ToString();
                    dsDeleted.Tables["portal"].Rows.Add(dwr);
                    dsDeleted.AcceptChanges();
                    clsApp.WriteDeletedXmlFile(false, true, dsDeleted, null, true);
                    ds = null;
                    gridPortal = null;
                    dv = null;
                    BindGrid();
                }
                else if (e.ColumnIndex == 3)
                {
                    // The url column opens its address in a separate browser window, which no
                    // handler fills.
                    SHDocVw.InternetExplorer objPortalBrowser = new SHDocVw.InternetExplorer();
                    objPortalBrowser.Visible = true;
                    objPortalBrowser.Navigate(Convert.ToString(dataGridInfo.Rows[e.RowIndex].Cells[3].Value), ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                }
            }
            private void picUpdateNow_Click(object sender, EventArgs e)
            {
                // The popup is hidden before clsApp.WriteShowPopupFile is called.
                Hide();
                clsApp.WriteShowPopupFile();
            }
            private void picDeleteAll_Click(object sender, EventArgs e)
            {
                // A data file without tables leaves BindGrid with no table, so nothing to delete.
                if (gridPortal == null) return;
                // The confirmation dialog is skipped when clsApp.HideDeletePopUp is set, and both
                // branches then do the same work.
                if (!clsApp.HideDeletePopUp)
                {
                    frmDeleteMessages objdelete = new frmDeleteMessages();
                    objdelete.StartPosition = FormStartPosition.CenterParent;
                    DialogResult dlg = objdelete.ShowDialog(this);
                    if (dlg == DialogResult.OK)
                    {
                        // Every row still in the grid is appended to the deleted-entries file. The
                        // data file is rewritten from ds but keeps these rows. Clearing the caches
                        // makes BindGrid reread both files, leaving an empty grid and the empty
                        // message.
                        DataRow[] drr = gridPortal.Select();
                        ds.AcceptChanges();
                        clsApp.WriteXmlFile(false, true, ds, null, true);
                        DataSet dsDeleted = (DataSet)clsApp.ReadDeletedXmlFile(false, true, true);
                        DataRow dwr = null;
                        foreach (DataRow dr in drr)
                        {
                            dwr = dsDeleted.Tables["portal"].NewRow();
                            dwr["messageid"] = dr["messageid"].ToString();
                            dwr["dtArrive"] = dr["dtArrive"].ToString();
                            dwr["isSubmitted"] = dr["isSubmitted"].ToString();
                            dwr["portalid"] = dr["portalid"].ToString();
                            dsDeleted.Tables["portal"].Rows.Add(dwr);
                        }
                        dsDeleted.AcceptChanges();
                        clsApp.WriteDeletedXmlFile(false, true, dsDeleted, null, true);
                        ds = null;
                        gridPortal = null;
                        dv = null;
                        BindGrid();
                    }
                }
                else
                {
                    // The same deletion as the confirmed branch, without asking.
                    DataRow[] drr = gridPortal.Select();
                    ds.AcceptChanges();
                    clsApp.WriteXmlFile(false, true, ds, null, true);
                    DataSet dsDeleted = (DataSet)clsApp.ReadDeletedXmlFile(false, true, true);
                    DataRow dwr = null;
                    foreach (DataRow dr in drr)
                    {
                        dwr = dsDeleted.Tables["portal"].NewRow();
                        dwr["messageid"] = dr["messageid"].ToString();
                        dwr["dtArrive"] = dr["dtArrive"].ToString();
                        dwr["isSubmitted"] = dr["isSubmitted"].ToString();
                        dwr["portalid"] = dr["portalid"].ToString();
                        dsDeleted.Tables["portal"].Rows.Add(dwr);
                    }
                    dsDeleted.AcceptChanges();
                    clsApp.WriteDeletedXmlFile(false, true, dsDeleted, null, true);
                    ds = null;
                    gridPortal = null;
                    dv = null;
                    BindGrid();
                }
            }
            private void picUpdateNow_MouseHover(object sender, EventArgs e)
            {
                // The constructor already attaches these texts to toolTip1. This call shows one
                // only while toolTip1 is not active.
                if (!toolTip1.Active)
                    toolTip1.Show(clsApp.findValue("tpUpdateNow"), picUpdateNow);
            }
            private void picDeleteAll_MouseHover(object sender, EventArgs e)
            {
                if (!toolTip1.Active)
                    toolTip1.Show(clsApp.findValue("tpDeleteAll"), picDeleteAll);
            }

            #endregion
        }
}
#pragma warning restore 192
