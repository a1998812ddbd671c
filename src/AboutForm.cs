using System;
using System.Drawing;
using System.Windows.Forms;

using Lumenera.USB;

//***************************************************************************
//
// MODULE: AboutForm.cs
//
// PURPOSE: Shows the program's name and the connected camera: its number, id and serial number.
//
//***************************************************************************

namespace GetRanges
{
    /// <summary>
    /// The About window. The caller sets cameraHandle and cameraIndex after creating it and
    /// before Show(), so they are read when the window loads.
    /// </summary>
    public class AboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label ProgramLbl;
        private System.Windows.Forms.Label CameraLbl;
        private System.Windows.Forms.Button OkBtn;

        /// <summary> Handle of the connected camera. </summary>
        public IntPtr cameraHandle = IntPtr.Zero;
        /// <summary> The 1-based camera number that CameraOpen got. </summary>
        public int cameraIndex;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ProgramLbl = new System.Windows.Forms.Label();
            this.CameraLbl = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProgramLbl
            // 
            this.ProgramLbl.Location = new System.Drawing.Point(12, 12);
            this.ProgramLbl.Name = "ProgramLbl";
            this.ProgramLbl.Size = new System.Drawing.Size(260, 20);
            this.ProgramLbl.TabIndex = 0;
            this.ProgramLbl.Text = "Get Property Ranges C# .NET";
            // 
            // CameraLbl
            // 
            this.CameraLbl.Location = new System.Drawing.Point(12, 40);
            this.CameraLbl.Name = "CameraLbl";
            this.CameraLbl.Size = new System.Drawing.Size(260, 50);
            this.CameraLbl.TabIndex = 1;
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(197, 96);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 2;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 131);
            this.Controls.Add(this.ProgramLbl);
            this.Controls.Add(this.CameraLbl);
            this.Controls.Add(this.OkBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AboutForm";
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Creates the window and its controls.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();
        }   // AboutForm()

        //***************************************************************************
        //
        /// <summary> Load event handler: shows the number, id and serial number of the camera
        /// that cameraIndex names, as the camera list shows them. </summary>
        //
        //***************************************************************************
        private void AboutForm_Load(object sender, EventArgs e)
        {
            dll.LucamVersion camInfo = api.EnumCameras()[cameraIndex - 1];
            this.CameraLbl.Text = string.Format("Camera #{0}\nId: 0x{1:X}\nS/N: {2}",
                cameraIndex, camInfo.CameraId, camInfo.SerialNumber);
        }   // AboutForm_Load()

        //***************************************************************************
        //
        /// <summary> Event handler for the "OK" button: closes the window. </summary>
        //
        //***************************************************************************
        private void OkBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }   // OkBtn_Click()

    }   // class( AboutForm )

}   // namespace GetRanges
