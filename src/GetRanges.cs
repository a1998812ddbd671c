using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Lumenera.USB;

//***************************************************************************
//
// MODULE: GetRanges.cs
//
// PURPOSE: Demonstrates how to collect and report the range of a camera's properties.
//
//***************************************************************************
//
// THEORY OF OPERATION
//
// 1. Select the Camera to connect to
// 2. Press the "Connnect" button to do so, this will also query all the camera property ranges
// 3. Optionally, press the "Update" button to write the value in the textbox to the camera
// 4. All the properties of the camera are now reported in the Tab ControlBox
//***************************************************************************

namespace GetRanges
{
    /// <summary>
    /// The main window: picks an interface and a camera, shows each property's current, min,
    /// default and max values on tab pages, and writes edited values back. hcam is zero whenever no
    /// camera is open.
    /// </summary>
    public class GetRanges : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox InterfaceGB;
        private System.Windows.Forms.RadioButton gigeRB;
        private System.Windows.Forms.RadioButton usb2RB;
        private System.Windows.Forms.Button ConnectionBtn;
        private System.Windows.Forms.ComboBox CameraSelectionCB;

        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button GetRangesBtn;
        private System.Windows.Forms.Button UpdateBtn;
        private System.Windows.Forms.Button ReportSaveBtn;
        private System.Windows.Forms.Button AboutBtn;
        private System.Windows.Forms.TabControl properties_TC;

        private String reportBuffer;


        IntPtr hcam = IntPtr.Zero;

        CameraPropertyPages[] MytabPages;
        CameraPropertiesRanges[] CommonProperties;
        CameraPropertiesRanges[] VideoProperties;
        CameraPropertiesRanges[] StillProperties;
        CameraPropertiesRanges[] GeneralProperties;
        CameraPropertiesRanges[] General2Properties;

        int maxPageHeight;

        // Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetRanges));
            this.InterfaceGB = new System.Windows.Forms.GroupBox();
            this.gigeRB = new System.Windows.Forms.RadioButton();
            this.ConnectionBtn = new System.Windows.Forms.Button();
            this.CameraSelectionCB = new System.Windows.Forms.ComboBox();
            this.usb2RB = new System.Windows.Forms.RadioButton();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.GetRangesBtn = new System.Windows.Forms.Button();
            this.UpdateBtn = new System.Windows.Forms.Button();
            this.ReportSaveBtn = new System.Windows.Forms.Button();
            this.AboutBtn = new System.Windows.Forms.Button();
            this.properties_TC = new System.Windows.Forms.TabControl();
            this.InterfaceGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // InterfaceGB
            // 
            this.InterfaceGB.Controls.Add(this.gigeRB);
            this.InterfaceGB.Controls.Add(this.ConnectionBtn);
            this.InterfaceGB.Controls.Add(this.CameraSelectionCB);
            this.InterfaceGB.Controls.Add(this.usb2RB);
            this.InterfaceGB.Location = new System.Drawing.Point(12, 12);
            this.InterfaceGB.Name = "InterfaceGB";
            this.InterfaceGB.Padding = new System.Windows.Forms.Padding(5);
            this.InterfaceGB.Size = new System.Drawing.Size(535, 45);
            this.InterfaceGB.TabIndex = 0;
            this.InterfaceGB.TabStop = false;
            this.InterfaceGB.Text = "Camera Connection";
            // 
            // gigeRB
            // 
            this.gigeRB.AutoSize = true;
            this.gigeRB.Location = new System.Drawing.Point(8, 17);
            this.gigeRB.Name = "gigeRB";
            this.gigeRB.Size = new System.Drawing.Size(164, 17);
            this.gigeRB.TabIndex = 2;
            this.gigeRB.Text = "&Gigabit Ethernet (GigE Vision)";
            this.gigeRB.UseVisualStyleBackColor = true;
            this.gigeRB.CheckedChanged += new System.EventHandler(this.interface_CheckedChanged);
            // 
            // ConnectionBtn
            // 
            this.ConnectionBtn.Location = new System.Drawing.Point(452, 14);
            this.ConnectionBtn.Name = "ConnectionBtn";
            this.ConnectionBtn.Size = new System.Drawing.Size(75, 23);
            this.ConnectionBtn.TabIndex = 2;
            this.ConnectionBtn.Text = "&Connect";
            this.ConnectionBtn.UseVisualStyleBackColor = true;
            this.ConnectionBtn.Click += new System.EventHandler(this.connectionBtn_Click);
            // 
            // CameraSelectionCB
            // 
            this.CameraSelectionCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CameraSelectionCB.FormattingEnabled = true;
            this.CameraSelectionCB.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.CameraSelectionCB.Location = new System.Drawing.Point(290, 16);
            this.CameraSelectionCB.Name = "CameraSelectionCB";
            this.CameraSelectionCB.Size = new System.Drawing.Size(156, 21);
            this.CameraSelectionCB.TabIndex = 1;
            this.CameraSelectionCB.SelectedIndexChanged += new System.EventHandler(this.CameraSelectionCB_SelectedIndexChanged);
            this.CameraSelectionCB.Enter += new System.EventHandler(this.CameraSelectionCB_Enter);
            this.CameraSelectionCB.DropDown += new System.EventHandler(this.CameraSelectionCB_DropDown);
            // 
            // usb2RB
            // 
            this.usb2RB.AutoSize = true;
            this.usb2RB.Checked = true;
            this.usb2RB.Location = new System.Drawing.Point(209, 17);
            this.usb2RB.Name = "usb2RB";
            this.usb2RB.Size = new System.Drawing.Size(47, 17);
            this.usb2RB.TabIndex = 1;
            this.usb2RB.TabStop = true;
            this.usb2RB.Text = "&USB";
            this.usb2RB.UseVisualStyleBackColor = true;
            this.usb2RB.CheckedChanged += new System.EventHandler(this.interface_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(586, 1083);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(87, 13);
            this.label28.TabIndex = 114;
            this.label28.Text = "Knee 2 exposure";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(579, 1101);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(101, 13);
            this.label29.TabIndex = 115;
            this.label29.Text = "Knee1 still exposure";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(579, 1065);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(85, 13);
            this.label30.TabIndex = 116;
            this.label30.Text = "Knee1 Exposure";
            // 
            // GetRangesBtn
            // 
            this.GetRangesBtn.Location = new System.Drawing.Point(221, 63);
            this.GetRangesBtn.Name = "GetRangesBtn";
            this.GetRangesBtn.Size = new System.Drawing.Size(75, 23);
            this.GetRangesBtn.TabIndex = 1;
            this.GetRangesBtn.Text = "Get &Ranges";
            this.GetRangesBtn.UseVisualStyleBackColor = true;
            this.GetRangesBtn.Click += new System.EventHandler(this.GetRangesBtn_Click);
            // 
            // UpdateBtn
            // 
            this.UpdateBtn.AccessibleDescription = "Update Camera with Text box balue";
            this.UpdateBtn.AccessibleName = "Reflect text box changes to camera";
            this.UpdateBtn.Location = new System.Drawing.Point(302, 63);
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.Size = new System.Drawing.Size(75, 23);
            this.UpdateBtn.TabIndex = 2;
            this.UpdateBtn.Text = "U&pdate";
            this.UpdateBtn.UseVisualStyleBackColor = true;
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            // 
            // ReportSaveBtn
            // 
            this.ReportSaveBtn.Location = new System.Drawing.Point(383, 63);
            this.ReportSaveBtn.Name = "ReportSaveBtn";
            this.ReportSaveBtn.Size = new System.Drawing.Size(75, 23);
            this.ReportSaveBtn.TabIndex = 4;
            this.ReportSaveBtn.Text = "Sa&ve Report";
            this.ReportSaveBtn.UseVisualStyleBackColor = true;
            this.ReportSaveBtn.Click += new System.EventHandler(this.ReportSaveBtn_Click);
            // 
            // AboutBtn
            // 
            this.AboutBtn.Location = new System.Drawing.Point(464, 63);
            this.AboutBtn.Name = "AboutBtn";
            this.AboutBtn.Size = new System.Drawing.Size(75, 23);
            this.AboutBtn.TabIndex = 5;
            this.AboutBtn.Text = "Abou&t";
            this.AboutBtn.UseVisualStyleBackColor = true;
            this.AboutBtn.Click += new System.EventHandler(this.AboutBtn_Click);
            // 
            // properties_TC
            // 
            this.properties_TC.Location = new System.Drawing.Point(12, 92);
            this.properties_TC.Name = "properties_TC";
            this.properties_TC.SelectedIndex = 0;
            this.properties_TC.Size = new System.Drawing.Size(408, 82);
            this.properties_TC.TabIndex = 3;
            // 
            // GetRanges
            // 
            this.AcceptButton = this.UpdateBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 90);
            this.Controls.Add(this.InterfaceGB);
            this.Controls.Add(this.AboutBtn);
            this.Controls.Add(this.ReportSaveBtn);
            this.Controls.Add(this.UpdateBtn);
            this.Controls.Add(this.GetRangesBtn);
            this.Controls.Add(this.properties_TC);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetRanges";
            this.Text = "Get Property Ranges C# .NET";
            this.Load += new System.EventHandler(this.GetRanges_Load);
            this.InterfaceGB.ResumeLayout(false);
            this.InterfaceGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public GetRanges()
        {
            InitializeComponent();
        }   // GetRanges()

        //***************************************************************************
        //
        /// <summary>  ///    Event handler for the "USB 2.0" and "GigE" radio buttons.
        ///    Select USB 2.0 or Gigabit Ethernet interface. </summary>
        //***************************************************************************
        private void interface_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs for both radio buttons, when they are checked and when they are
            // unchecked. It therefore acts on whichever button is checked now. If the API refuses
            // the change, it returns early and leaves that radio button checked.
            if (usb2RB.Checked)
            {
                if (!dll.LucamSelectExternInterface(dll.LucamExternalInterface.USB20))
                {
                    MessageBox.Show("ERROR: Cannot Change to USB 2.0 Interface.");
                    return;
                }

                // Reset the property tab according to the selection
                gigeRB.Checked = false;
                // Only the displayed text is cleared here. The list items are rebuilt the next
                // time the box gets focus.
                this.CameraSelectionCB.ResetText();
            }
            if (gigeRB.Checked)
            {
                if (!dll.LucamSelectExternInterface(dll.LucamExternalInterface.GigE20))
                {
                    MessageBox.Show("ERROR: Cannot Change to GiGe 2.0 Interface.");
                    return;
                }

                // Reset the property tab according to the selection
                usb2RB.Checked = false;
                this.CameraSelectionCB.ResetText();
            }
        }

        private void CameraSelectionCB_DropDown(object sender, EventArgs e)
        {
            // The items are filled by the Enter handler, which runs before the list drops down. An
            // empty list here means no camera was enumerated.
            if (this.CameraSelectionCB.Items.Count <= 0)
            {
                MessageBox.Show("ERROR: No Camera Connected",
                    "Camera Connection", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                    MessageBoxDefaultButton.Button1);
            }
        }

        private void connectionBtn_Click(object sender, EventArgs e)
        {
            // The connected state is read from the button text. It must match the text set at
            // connect and disconnect exactly, including the '&' mnemonic.
            if (this.ConnectionBtn.Text == "&Connect")
            {
                try
                {
                    // Camera numbers passed to the API start at 1, so list entry 0 opens camera 1.
                    // With nothing selected, SelectedIndex is -1 and 0 is passed. Any exception
                    // from this block is reported as "No Camera Selected".
                    hcam = api.CameraOpen(this.CameraSelectionCB.SelectedIndex + 1);

                    this.ConnectionBtn.Text = "&Disconnect";
                    this.GetRangesBtn.Enabled = true;
                    this.AboutBtn.Enabled = true;
                    CameraSelectionCB.Enabled = false;
                    properties_TC.Visible = true;
                    // Height is the tab control's bottom edge plus the top margin and 35 px for
                    // the title bar and border.
                    this.Size = new Size(564, properties_TC.Location.Y + properties_TC.Height + InterfaceGB.Location.Y + 35);

                    // The handler is called directly with a null EventArgs. It does not read
                    // sender or e.
                    GetRangesBtn_Click(this, null);
                }
                catch
                {
                    MessageBox.Show("No Camera Selected",
                        "Get Ranges", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                try
                {
                    api.CameraClose(hcam);
                    // Clearing the handle makes the other handlers refuse to act until the next
                    // connect.
                    hcam = IntPtr.Zero;
                    this.ConnectionBtn.Text = "&Connect";
                    this.GetRangesBtn.Enabled = false;
                    this.UpdateBtn.Enabled = false;
                    this.AboutBtn.Enabled = false;
                    this.ReportSaveBtn.Enabled = false;
                    this.InterfaceGB.Enabled = true;
                    this.CameraSelectionCB.Enabled = true;
                    properties_TC.Visible = false;
                    // Collapsed size showing only the connection group and the buttons.
                    this.Size = new Size(564, 127);

                }
                catch
                {
                    MessageBox.Show("Error while trying to close Camera",
                        "Get Ranges", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1);
                }
            }
        }

        //***************************************************************************
        //
        /// <summary>  ///
        /// <para>
        /// Load event handler for GetRanges form.  Builds the tables of camera properties.
        /// Disables <see cref="GetRangesBtn"/> and <see cref="UpdateBtn"/> to
        /// prevent operation before camera is opened.
        /// </para>
        /// </summary>
        //
        //***************************************************************************
        private void GetRanges_Load(object sender, EventArgs e)
        {
            // The buttons stay disabled until a camera is connected.
            GetRangesBtn.Enabled = false;
            UpdateBtn.Enabled = false;
            AboutBtn.Enabled = false;
            ReportSaveBtn.Enabled = false;
            properties_TC.Visible = false;

            // Appends the Lumenera common-files folder to this process's PATH, so native libraries
            // loaded by name can also be found there. The system environment is not changed.
            string s_path = (string.Concat(Environment.GetEnvironmentVariable("path"), @";C:\Program Files\Common Files\Lumenera"));
            Environment.SetEnvironmentVariable("PATH", s_path);
            s_path = Environment.GetEnvironmentVariable("PATH");  // Used to verify can be removed for release

            //Array of Common Properties
            this.CommonProperties = new CameraPropertiesRanges[]{
            new CameraPropertiesRanges( dll.LucamProperty.EXPOSURE, "Exposure" ),
            new CameraPropertiesRanges( dll.LucamProperty.BRIGHTNESS, "Brightness" ),
            new CameraPropertiesRanges( dll.LucamProperty.CONTRAST, "Contrast" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAMMA, "Gamma" ),
            new CameraPropertiesRanges( dll.LucamProperty.HUE, "Hue" ),
            new CameraPropertiesRanges( dll.LucamProperty.SATURATION, "Saturation" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN, "Digital Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_RED, "Digital Red Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_GREEN, "Digital Green Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_BLUE, "Digital Blue Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.MAX_WIDTH, "Max Width" ),
            new CameraPropertiesRanges( dll.LucamProperty.MAX_HEIGHT, "Max Height" )};

            //Array of Video Properties
            this.VideoProperties = new CameraPropertiesRanges[]{
            new CameraPropertiesRanges( dll.LucamProperty.GLOBAL_GAIN, "Global Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_RED2, "Red Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_GREEN1, "Green1 Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_GREEN2, "Green2 Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.GAIN_BLUE2, "Blue Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.KNEE, "Video Knee" ),
            new CameraPropertiesRanges( dll.LucamProperty.KNEE, "Knee1 Level" ),
            new CameraPropertiesRanges( dll.LucamProperty.KNEE2, "Knee2 Level" ),
            new CameraPropertiesRanges( dll.LucamProperty.VIDEO_TRIGGER, "Video Trigger" ),
            new CameraPropertiesRanges( dll.LucamProperty.THRESHOLD, "Threshold" ),
            new CameraPropertiesRanges( dll.LucamProperty.THRESHOLD_HIGH, "Threshold High" ),
            new CameraPropertiesRanges( dll.LucamProperty.THRESHOLD_LOW, "Threshold Low" ),
            new CameraPropertiesRanges( dll.LucamProperty.BLACKLEVEL, "Black Level" )};

            //Arrays of Snapshot Properties
            this.StillProperties = new CameraPropertiesRanges[]{
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_EXPOSURE, "Snapshot Exposure" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_GAIN, "Snapshot Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_GAIN_RED2, "Snapshot Red Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_GAIN_GREEN1, "Snapshot Green1 Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_GAIN_GREEN2, "Snapshot Green2 Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_GAIN_BLUE2, "Snapshot Blue Gain" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_COUNT1, "Snapshot Count" ),
            new CameraPropertiesRanges( dll.LucamProperty.TRIGGER, "Trigger" ),
            new CameraPropertiesRanges( dll.LucamProperty.STROBE_DURATION, "Strobe Duration" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_CLOCK_SPEED_MHZ, "Snapshot Clock Speed" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_KNEE_EXPOSURE, "Snapshot Knee1 Exposure" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_KNEE2_EXPOSURE, "Snapshot Knee2 Exposure" ),
            new CameraPropertiesRanges( dll.LucamProperty.SNAPSHOT_KNEE3_EXPOSURE, "Snapshot Knee3 Exposure Gain" )
        };
            //Arrays of General Properties p 1
            this.GeneralProperties = new CameraPropertiesRanges[]{
            new CameraPropertiesRanges( dll.LucamProperty.SHARPNESS, "Sharpness" ),
            new CameraPropertiesRanges( dll.LucamProperty.IRIS, "Iris" ),
            new CameraPropertiesRanges( dll.LucamProperty.FOCUS, "Focus" ),
            new CameraPropertiesRanges( dll.LucamProperty.DEMOSAICING, "Demosaicing" ),
            new CameraPropertiesRanges( dll.LucamProperty.COLOR_CORRECTION_MATRIX, "Color Correction Matrix" ),
            new CameraPropertiesRanges( dll.LucamProperty.COLOR_FORMAT, "Color Format" ),
            new CameraPropertiesRanges( dll.LucamProperty.ABS_FOCUS, "ABS Focus" ),
            new CameraPropertiesRanges( dll.LucamProperty.AUTO_EXPOSURE_TARGET, "Auto Exposure target" ),
            new CameraPropertiesRanges( dll.LucamProperty.AUTO_EXPOSURE_MAX_EXPOSURE, "Auto Exposure Max" ),
            new CameraPropertiesRanges( dll.LucamProperty.AUTO_GAIN_MAX, "Auto Gain Max" ),
            new CameraPropertiesRanges( dll.LucamProperty.TIMESTAMPS_PREF, "Time Stamps" ),
            new CameraPropertiesRanges( dll.LucamProperty.TEMPERATURE, "Temperature" ),
            new CameraPropertiesRanges( dll.LucamProperty.TEMPERATURE2, "Temperature 2" )
            };

            this.General2Properties = new CameraPropertiesRanges[]{
            new CameraPropertiesRanges( dll.LucamProperty.LIGHT_FREQUENCY, "Light Frequency" ),
            new CameraPropertiesRanges( dll.LucamProperty.LUMINANCE, "Luminance" ),
            new CameraPropertiesRanges( dll.LucamProperty.JPEG_QUALITY, "JPEG Quality" ),
            new CameraPropertiesRanges( dll.LucamProperty.MEMORY, "Memory" ),
            new CameraPropertiesRanges( dll.LucamProperty.FAN, "Fan" ),
            new CameraPropertiesRanges( dll.LucamProperty.SYNC_MODE, "Sync mode" ),
            new CameraPropertiesRanges( dll.LucamProperty.LSC_X, "LSC_X" ),
            new CameraPropertiesRanges( dll.LucamProperty.LSC_Y, "LSC_Y" ),
            new CameraPropertiesRanges( dll.LucamProperty.AUTO_IRIS_MAX, "Auto Iris Max" ),
            new CameraPropertiesRanges( dll.LucamProperty.LENS_STABILIZATION, "Lens Stabilisation" ),
            new CameraPropertiesRanges( dll.LucamProperty.FOCAL_LENGTH, "Focal Length" )
            };

            // Starts from the Common table and keeps the largest entry count among all five
            // tables.
            maxPageHeight = CommonProperties.Length;
            if (maxPageHeight < VideoProperties.Length)
            {
                maxPageHeight = VideoProperties.Length;
            }
            if (maxPageHeight < StillProperties.Length)
            {
                maxPageHeight = StillProperties.Length;
            }
            if (maxPageHeight < GeneralProperties.Length)
            {
                maxPageHeight = GeneralProperties.Length;
            }
            if (maxPageHeight < General2Properties.Length)
            {
                maxPageHeight = General2Properties.Length;
            }

            // Page height comes from the longest table plus one header row, at 25 px per row, plus
            // 30 px. The Video, Snapshot and General P.1 tables have 13 entries each: (13 + 1) *
            // 25 + 30 = 380.
            maxPageHeight = ((maxPageHeight + 1) * 25) + 30;
            // Only the height is final here. fillRanges sets the width to fit the columns.
            this.properties_TC.Size = new Size(InterfaceGB.Width, maxPageHeight);
            this.Padding = new Padding(0);
            // Create an array containing refrences to all the tabpages created
            this.MytabPages = new CameraPropertyPages[]
            {
                new CameraPropertyPages( "Common Properties", this.CommonProperties ),
                new CameraPropertyPages( "Video Properties", this.VideoProperties ),
                new CameraPropertyPages( "Snapshot Properties", this.StillProperties ),
                new CameraPropertyPages( "General P.1", this.GeneralProperties ),
                new CameraPropertyPages( "General P.2", this.General2Properties )
            };

        }   // GetRanges_Load()

        //***************************************************************************
        //
        /// <summary>
        /// <para>
        /// Reads the current value and the range of a camera property.
        /// </para>
        /// <para>
        /// - Modifies the camera setting briefly to determine whether it can be changed;
        /// this <b>may</b> cause camera functionality to change temporarily.
        /// </para>
        /// </summary>
        /// <param name="camera">
        /// The camera whose properties and settings are being modified.
        /// </param>
        /// <param name="propUP">
        /// A camera property being queried and modified.
        /// </param>
        /// <param name="value">
        /// The value of the camera property specified by <b>propUP</b>.
        /// </param>
        /// <param name="valueMin">
        /// The minimum acceptable value for the camera property specified by <b>propUP</b>.
        /// </param>
        /// <param name="valueMax">
        /// The maximum acceptable value for the camera property specified by <b>propUP</b>.
        /// </param>
        /// <param name="valueDefault">
        /// The default value for the camera property specified by <b>propUP</b>.
        /// </param>
        /// <param name="temp">
        /// A string containing the name, range, and default value of the camera property
        /// specified by <b>propUP</b>.
        /// </param>
        /// <returns>
        /// <para>
        /// <b>true</b> will be returned if the camera property specified by <b>propUP</b> can be
        /// modified (<i>i.e. its originaly value can be successfully changed</i>).
        /// </para>
        /// <para>
        /// <b>false</b> will be returned if the camera property specified by <b>propUP</b>
        /// <i>cannot</i> be modified (<i>i.e. its originally value <u>cannot</u> be changed</i>).
        /// </para>
        /// </returns>
        //***************************************************************************
        private bool GetProperty(IntPtr camera, dll.LucamProperty propUP, out float value,
            out float valueMin, out float valueMax, out float valueDefault, out string temp)
        {
            // All out parameters are assigned before any API call, so every return path leaves
            // them defined.
            bool retVal = false;

            // The current value of the camera property being queried.
            float temp1 = 0.0f;
            // The minimum acceptable value for the camera property being queried.
            float min = 0.0f;
            // The maximum acceptable value for the camera property being queried.
            float max = 0.0f;
            // The default value of the camera property being queried.
            float defaultVal = 0.0f;
            // Flags that define how/when the camera property being queried can be modified.
            dll.LucamPropertyFlag flag = 0;

            // Always initialize variables!
            value = 0.0f;
            valueDefault = 0.0f;
            valueMax = 0.0f;
            valueMin = 0.0f;

            // If the read fails, the probes and range query are skipped, and false is returned
            // with all values at zero.
            if (dll.LucamGetProperty(hcam, propUP, out temp1, out flag))
            {
                // Writability is probed by writing the read value plus 0.5 and then minus 0.5; if
                // either write succeeds, the property counts as changeable. Each successful probe
                // writes the original value back with the same flag, so the camera holds a changed
                // setting only briefly.
                if (dll.LucamSetProperty(camera, propUP, temp1 + 0.5f, flag))
                {
                    retVal = true;
                    dll.LucamSetProperty(camera, propUP, temp1, flag);
                }
                if (dll.LucamSetProperty(camera, propUP, temp1 - 0.5f, flag))
                {
                    retVal = true;
                    dll.LucamSetProperty(camera, propUP, temp1, flag);
                }

                value = temp1;
                // When the range query fails, min, max and default are reported as zero.
                if (dll.LucamPropertyRange(camera, propUP, ref min, ref max, ref defaultVal, ref flag))
                {
                    valueDefault = defaultVal;
                    valueMax = max;
                    valueMin = min;
                }
                else       // in case the LucamPropertyRange fails
                {
                    valueDefault = 0.0f;
                    valueMax = 0.0f;
                    valueMin = 0.0f;
                }
            }
            else
            {
                temp1 = 0.0f;   // Error trying to get the value so, value is forced to zero
                value = 0.0f;
            }
            // The summary text uses the local min, max and default, and the current culture's
            // number format.
            temp = propUP.ToString() + ": " + temp1.ToString() + "\t" + "Min: " + min.ToString()
                    + "\t" + "Max: " + max.ToString() + "\t" + "Default: " + defaultVal.ToString();


            return retVal;

        }   // GetProperty()

        //***************************************************************************
        //
        /// <summary>
        /// Writes the value from the specified <see cref="TextBox">tempTb</see>
        /// to the specified property of a camera.
        /// </summary>
        //***************************************************************************
        private void SetProperty(IntPtr camera, dll.LucamProperty propUP, ref TextBox tempTb)
        {
            float value = 0.0f;
            dll.LucamPropertyFlag flag = 0;

            if (camera != IntPtr.Zero)
            {
                // A disabled box marks a property that could not be read, so it is not written.
                if (tempTb.Enabled)
                {
                    // float.TryParse parses with the current culture. Text that is not a number,
                    // or a value outside the float range, is reported and not written.
                    if (!float.TryParse(tempTb.Text, out value))
                    {
                        MessageBox.Show("Cannot Write the " + propUP.ToString() + " property, \"" + tempTb.Text + "\" is not a number");
                    }
                    else if (!dll.LucamSetProperty(camera, propUP, value, flag))
                    {
                        MessageBox.Show("Cannot Write the " + propUP.ToString() + " property");
                    }
                }
            }
            else
            {
                MessageBox.Show("The camera handle is not valid.");
            }

        }   // SetProperty()

        //***************************************************************************
        //
        /// <summary>  /// 
        ///  Displays the camera properties, values, and ranges for the specified camera.
        /// </summary>
        //  **************************************************************************
        private void fillRanges(ref CameraPropertiesRanges[] table, TabPage page)
        {
            //
            // The x and y coordinates for the upper left corner of each cell in the display table,
            // plus the x and y coordinates for the origin cell and the single labels.
            //
            Point labelPt, valuePt, minPt, maxPt, defaultPt;

            int valueBoxWidth = 75;
            int valueBoxHeight = 25;               // Width & height of all cells except the single labels.
            int labelWidth = 200;

            Boolean retVal = false;
            Boolean propRangeRetVal = false;
            dll.LucamPropertyFlag flag = 0;         // Flags that define how/when the camera property being queried can be modified.

//
// Allow for an equal distance between all the cells in both directions.  The spacing allowance is added to each subsequent
// x and y coordinate pair, making each cell's upper left corner "labelWidth" pixels to the right of and "valueBoxHeight" pixels
// below the previous cell.  No special provision was made for offsetting the top cells in the table, since the single labels
// in those cells help them stand out.
//

            // set up our grid locations

            labelPt = new Point(5, 5);
            // Column x positions use a 5 px gap (labelPt.X) between cells: value at 5 + 200 + 5 =
            // 210, min at 290, default at 370, max at 450.
            valuePt = new Point(labelPt.X + labelWidth + (labelPt.X), 5);
            minPt = new Point(valuePt.X + valueBoxWidth + (labelPt.X), 5);
            defaultPt = new Point(minPt.X + valueBoxWidth + (labelPt.X), 5);
            maxPt = new Point(defaultPt.X + valueBoxWidth + (labelPt.X), 5);

            // Width is the max column plus its box and two gaps: 450 + 75 + 10 = 535, the same as
            // InterfaceGB's width.
            properties_TC.Width = maxPt.X + valueBoxWidth + (labelPt.X * 2);

            Label label = new Label();
            label.Width = labelWidth;
            label.Text = "Property";
            label.Name = label.Text;
            label.Location = labelPt;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(label);
            label.Visible = true;

            label = new Label();
            label.Width = valueBoxWidth;
            label.Text = "Current";
            label.Name = label.Text;
            label.Location = valuePt;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(label);
            label.Visible = true;

            label = new Label();
            label.Width = valueBoxWidth;
            label.Text = "Min";
            label.Name = label.Text;
            label.Location = minPt;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(label);
            label.Visible = true;

            label = new Label();
            label.Width = valueBoxWidth;
            label.Text = "Default";
            label.Name = label.Text;
            label.Location = defaultPt;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(label);
            label.Visible = true;

            label = new Label();
            label.Width = valueBoxWidth;
            label.Text = "Max";
            label.Name = label.Text;
            label.Location = maxPt;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Underline);
            page.Controls.Add(label);
            label.Visible = true;


            // Get all the current properties values

            TextBox temp;
            for (int i = 0; i < table.Length; i++)
            {
                // The results are written straight into the table entries. Because the array is
                // the one MytabPages holds, the values stay available after this call.
                retVal = dll.LucamGetProperty(hcam, table[i].Property, out table[i].Value, out flag);
                propRangeRetVal = dll.LucamPropertyRange(hcam, table[i].Property, ref table[i].min,
                    ref table[i].max, ref table[i].DefaultValue, ref flag);


                // A propertey cell
                label = new Label();
                label.Width = labelWidth;
                label.Text = table[i].Name;
                label.Name = String.Format("{0}_Name_LBL", table[i].Property.ToString());
                // Rows start one row below the header: row 0 at y = 0 * 25 + 5 + 25 = 30, row 1 at
                // y = 55.
                label.Location = new Point(labelPt.X, (i * valueBoxHeight) + (labelPt.Y + valueBoxHeight));
                page.Controls.Add(label);
                label.Visible = true;

                // Save the property name to the buffer
                reportBuffer = reportBuffer + table[i].Property.ToString() + ",";

                // A current value cell
                temp = new TextBox();
                temp.Width = valueBoxWidth;
                temp.Text = table[i].Value.ToString();
                temp.Name = String.Format("{0}_Value_LBL", table[i].Property.ToString());
                temp.Location = new Point(valuePt.X, (i * valueBoxHeight) + (valuePt.Y + valueBoxHeight));
                page.Controls.Add(temp);
                // If the current value cannot be read, the box shows "----" and is disabled. The
                // Update button skips disabled boxes, so no write is attempted for that property.
                if (!retVal)
                {
                    temp.Enabled = false;
                    temp.TabStop = false;
                    temp.Text = "----";
                }

                // Just to make sure that the property is correctly set
                // in the camera even if we don't change the vakue for instance
                try
                {
                    // The value just read is written back. If this throws, the box is disabled, so
                    // Update will not try to write this property.
                    api.SetProperty(hcam, table[i].Property, table[i].Value);
                }
                catch
                {
                    temp.Enabled = false;
                }

                // Save the property value to the buffer
                reportBuffer = reportBuffer + temp.Text + ",";

                // A min value cell
                temp = new TextBox();
                temp.Width = valueBoxWidth;
                temp.Text = table[i].min.ToString();
                temp.Name = String.Format("{0}_Min_LBL", table[i].Property.ToString());
                temp.Location = new Point(minPt.X, (i * valueBoxHeight) + (minPt.Y + valueBoxHeight));
                page.Controls.Add(temp);
                temp.TabStop = false;
                temp.Enabled = false;
                // Min, default and max boxes are always read-only. "----" marks a failed range
                // query.
                if (!propRangeRetVal)
                {
                    temp.Text = "----";
                }

                // Save the min value to the buffer
                reportBuffer = reportBuffer + temp.Text + ",";

                // A default value cell
                temp = new TextBox();
                temp.Width = valueBoxWidth;
                temp.Text = table[i].DefaultValue.ToString();
                temp.Name = String.Format("{0}_Default_LBL", table[i].Property.ToString());
                temp.Location = new Point(defaultPt.X, (i * valueBoxHeight) + (defaultPt.Y + valueBoxHeight));
                page.Controls.Add(temp);
                temp.TabStop = false;
                temp.Enabled = false;
                if (!propRangeRetVal)
                {
                    temp.Text = "----";
                }

                // Save the default value to the buffer
                reportBuffer = reportBuffer + temp.Text + ",";

                // A max value cell
                temp = new TextBox();
                temp.Width = valueBoxWidth;
                temp.Text = table[i].max.ToString();
                temp.Name = String.Format("{0}_Max_LBL", table[i].Property.ToString());
                temp.Location = new Point(maxPt.X, (i * valueBoxHeight) + (maxPt.Y + valueBoxHeight));
                page.Controls.Add(temp);
                temp.TabStop = false;
                temp.Enabled = false;
                if (!propRangeRetVal)
                {
                    temp.Text = "----";
                }

                // save the max value to the buffer
                reportBuffer = reportBuffer + temp.Text + "\n";
            }

        }   // fillRanges()

        //***************************************************************************
        //
        /// <summary>    Event handler for "Get Ranges" button.
        ///
        /// <para>Gets all property values from a camera.</para>
        /// </summary>
        //***************************************************************************
        private void GetRangesBtn_Click(object sender, EventArgs e)
        {
            // clear out any labels, text boxes, etc. created by a previous use of this method.

            // Clear the label to recreate a buffer
            reportBuffer = "Property, Current, Min, Default, Max\n";

            // The report buffer is reset before this check, so a refused call leaves only the
            // header in it.
            if (hcam == IntPtr.Zero)
            {
                MessageBox.Show("The Camera handle is not valid.  Did you connect to the camera?");
                return;
            }

            // Set the cursor to an hour glass
            ActiveForm.Cursor = Cursors.WaitCursor;

            // Reset all the Tab pages and tabcontrol. The pages of a previous use are disposed,
            // which frees their controls and removes them from the tab control.
            while (properties_TC.TabPages.Count > 0)
            {
                properties_TC.TabPages[0].Dispose();
            }
            properties_TC.TabPages.Clear();
            // The width is reset here, and fillRanges then widens the control to fit the columns.
            properties_TC.Width = InterfaceGB.Width;
            // The tab control is placed 35 px below the connection group: y = 12 + 45 + 35 = 92.
            properties_TC.Location = new Point(InterfaceGB.Location.X, InterfaceGB.Location.Y + InterfaceGB.Height + 35);

            // Loop through the array containing the tabpage to add each array of property one at a time
            TabPage page;
            foreach (CameraPropertyPages pageContent in MytabPages)
            {
                page = new TabPage(pageContent.Name);
                properties_TC.TabPages.Add(page);
                CameraPropertiesRanges[] temp = pageContent.Arrays;
                // temp refers to the same array the page holds, so values filled here are the ones
                // Update reads.
                this.fillRanges(ref temp, page);
            }

            // The form is made wide enough for the tab control plus its margin on both sides: 535
            // + 2 * 12 + 5 = 564. This matches the fixed width used when connecting and
            // disconnecting.
            this.Width = properties_TC.Width + properties_TC.Location.X * 2 + 5;

            this.UpdateBtn.Enabled = true;
            this.ReportSaveBtn.Enabled = true;

            // Restore the regular cursor
            ActiveForm.Cursor = Cursors.Default;
        }   // GetRangesBtn_Click()

        //***************************************************************************
        //
        /// <summary>    Event handler for "Update" button.
        ///
        /// <para>Writes values from "Current" text boxes to a camera's properties.</para>
        /// </summary>
        //***************************************************************************
        private void UpdateBtn_Click(object sender, EventArgs e)
        {

            float temp;
            string tempName;
            Control[] tempControl;
            TextBox tempTextbox;
            dll.LucamPropertyFlag flag = 0;

            if (hcam == IntPtr.Zero)
            {
                MessageBox.Show("The Camera handle is not valid.  Did you connect to the camera?");
                return;
            }

            // Set the cursor to an hour glass
            ActiveForm.Cursor = Cursors.WaitCursor;

            foreach (CameraPropertyPages pageContent in MytabPages)
            {

                foreach (CameraPropertiesRanges tempArray in pageContent.Arrays)
                {
                    // This name must match the one fillRanges gives each Current box
                    // ("{0}_Value_LBL" with the property name). The lookup finds boxes only by
                    // that string.
                    tempName = String.Format("{0}_Value_LBL", tempArray.Property.ToString());
                    // The search is recursive (true), so it reaches text boxes on every tab page,
                    // not only on the visible one.
                    tempControl = this.Controls.Find(tempName, true);
                    // The first match is used. A box exists for every table entry only after Get
                    // Ranges has built the pages.
                    tempTextbox = (TextBox)tempControl[0];

                    if (tempTextbox.Enabled)
                    {
                        // The same parsing rules apply as in SetProperty: current culture, and
                        // non-numeric or out-of-range text is reported and not written.
                        if (!float.TryParse(tempTextbox.Text, out temp))
                        {
                            MessageBox.Show(String.Format("Cannot write {0} to camera, \"{1}\" is not a number",
                                tempArray.Property.ToString(), tempTextbox.Text));
                        }
                        // Writes use a zero flag.
                        else if (!dll.LucamSetProperty(hcam, tempArray.Property, temp, flag))
                        {
                            MessageBox.Show(String.Format("Error #{0}, Cannot write {1} to camera",
                                api.LastError(), tempArray.Property.ToString()));
                        }
                        else
                        {
                            // Read back the actual property set in the camera and display it
                            temp = api.GetProperty(hcam, tempArray.Property);
                            tempTextbox.Text = temp.ToString();
                        }
                    }
                }
            }

            // Restore the regular cursor
            ActiveForm.Cursor = Cursors.Default;
        }

        //***************************************************************************
        //
        /// <summary>    Event handler for "About" button.
        ///
        /// <para>Displays the information about this example</para>
        /// </summary>
        //***************************************************************************
        private void AboutBtn_Click(object sender, EventArgs e)
        {
            if (hcam == IntPtr.Zero)
            {
                MessageBox.Show("The camera don't seems to be connected and cannot open the About Form");
                return;
            }

            // Open the about form
            AboutForm TheAboutDlg = new AboutForm();
            TheAboutDlg.cameraHandle = hcam;
            // The About form gets the same 1-based camera number that CameraOpen received.
            TheAboutDlg.cameraIndex = this.CameraSelectionCB.SelectedIndex + 1;
            // Make visible
            TheAboutDlg.Show();

        }   // AboutBtn_Click()

        //***************************************************************************
        //
        /// <summary>
        ///   Saves a report file with all the information collected for the connected
        ///   camera
        /// </summary>
        //
        //***************************************************************************
        private void ReportSaveBtn_Click(object sender, EventArgs e)
        {
            if (hcam == IntPtr.Zero)
            {
                MessageBox.Show("The camera don't seems to be connected and cannot open the About Form");
                return;
            }

            // Create a save dialog box with a default filter and default filename
            SaveFileDialog dlg = new SaveFileDialog();

            // Set the default name for the report file
            dlg.FileName = "ReportLog.csv";
            // Default directory for saving
            dlg.InitialDirectory = "My Documents";
            dlg.SupportMultiDottedExtensions = true;
            dlg.Filter = "All Files (*.*)|*.*|CSV Files (*.csv)|*.csv";
            dlg.AddExtension = true;

            // See if a file has been chosen and write the report to it
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;
                // OpenFile creates the chosen file, replacing the contents of an existing one.
                myStream = dlg.OpenFile();
                StreamWriter write = new StreamWriter(myStream);
                // The buffer holds only the rows from the most recent Get Ranges.
                write.Write(reportBuffer);
                // Closing the writer flushes it and closes the underlying file stream.
                write.Close();
            }

        }

        //***************************************************************************
        //
        /// <summary>
        /// Enumerates the cameras connected to the PC and lists them.
        /// <para>This is the enter event handler for the <see cref="CameraSelectionCB"/>
        /// combo box.</para></summary>
        //
        //***************************************************************************
        private void CameraSelectionCB_Enter(object sender, EventArgs e)
        {
            int NumCams = 0;
            string camName;
            dll.LucamVersion[] camsInfo;

            string tempStr = string.Empty;
            CameraSelectionCB.Items.Clear();

            // Set the cursor to an hour glass
            ActiveForm.Cursor = Cursors.WaitCursor;

            // The list is rebuilt every time the combo box gets focus, so it reflects the
            // interface currently selected.
            NumCams = dll.LucamNumCameras();

            if (NumCams > 0)
            {
                camsInfo = api.EnumCameras();
                this.CameraSelectionCB.Items.Clear();
                for (int i = 0; i < NumCams; i++)
                {
                    if (gigeRB.Checked)
                    {
                        byte[] cameraIP = new byte[6];
                        byte[] mask = new byte[6];
                        dll.LgcamIPConfiguration gatewayIP = default(dll.LgcamIPConfiguration);
                        dll.LgcamIPConfiguration subnetMask = default(dll.LgcamIPConfiguration);
                        // GigE camera numbers are 1-based, like the numbers passed to CameraOpen.
                        dll.LgcamGetIPConfiguration(i + 1, cameraIP, ref gatewayIP, mask, ref subnetMask);
                        // The six bytes are shown as two-digit hex joined by dots. For example,
                        // bytes 10, 0, 0, 5, 0, 0 produce "0A.00.00.05.00.00".
                        tempStr = string.Format("{0:X2}.{1:X2}.{2:X2}.{3:X2}.{4:X2}.{5:X2}", cameraIP[0], cameraIP[1], cameraIP[2],
                            cameraIP[3], cameraIP[4], cameraIP[5]);
                    }
                    else
                    {
                        tempStr = camsInfo[i].SerialNumber.ToString();
                    }
                    // CameraId is shown in hex, e.g. 1178 becomes "0x49A". The position of each
                    // item in the list is the camera number minus one, so the list order must
                    // follow the enumeration order.
                    camName = string.Format("0x{0:X} --> S/N: ", camsInfo[i].CameraId);
                    camName += tempStr;
                    this.CameraSelectionCB.Items.Add(camName);
                }
            }

            // Restore the regular cursor
            if (ActiveForm != null)
                ActiveForm.Cursor = Cursors.Default;

        }   // CameraSelectionCB_Enter()

        //********************************************
        //
        /// <summary> Event handler for "textBox1" text box. </summary>
        //
        //********************************************
        private void textBox1_BorderStyleChanged(object sender, EventArgs e)
        {

        }   // textBox1_BorderStyleChanged()

        //***********************
        //
        /// <summary> Event handler for "CameraSelectionCB" combo box. </summary>
        //
        //***********************
        private void CameraSelectionCB_SelectedIndexChanged(object sender, EventArgs e)
        {

        }   // CameraSelectionCB_SelectedIndexChanged()

    }   // class( GetRanges )

}   // namespace GetRanges
