/*
 * Runs each GetRanges window test against the cameras read from TestCameras.txt, looking at the
 * window's private fields by reflection. Each test builds and shows its own window, drives it
 * through button clicks and focus changes while pumping messages, and checks controls, the dll
 * calls and any message box text. The dll keeps its camera list, open handles and selected
 * interface in static fields, so the tests share that state and must run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lumenera.USB;
using Xunit;

// Forms want one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GetRanges.Tests
{
    /// <summary>
    /// Each test drives a real GetRanges window, shown and active, on the stand-in camera
    /// library playing the cameras of TestCameras.txt.
    /// </summary>
    public class GetRangesTests : IDisposable
    {
        readonly GetRanges form;

        /// <summary>
        /// Runs before any test touches dll, so the first Selected() call reads this file; the list
        /// is then cached in dll for the rest of the run.
        /// </summary>
        static GetRangesTests()
        {
            Environment.SetEnvironmentVariable("STUB_CAMERAS",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestCameras.txt"));
        }

        public GetRangesTests()
        {
            // xUnit makes a new instance for each test, so every test gets a fresh window.
            form = new GetRanges();
            // The camera box would take the focus first and list the cameras before the
            // window is active; the tests list them themselves.
            form.ActiveControl = Get<Button>("ConnectionBtn");
            form.Show();
            form.Activate();
            // Click and ListCameras also wait for this, because the window's handlers need it to
            // be the active form.
            Wait(() => Form.ActiveForm == form);
        }

        public void Dispose()
        {
            form.Dispose();
            // The USB button is checked at start, so the next window starts on USB too.
            dll.LucamSelectExternInterface(dll.LucamExternalInterface.USB20);
        }

        static void Wait(Func<bool> done)
        {
            // Polls up to 300 times with a 10 ms sleep, about three seconds, pumping messages each
            // time; it returns quietly on timeout and leaves the failure to the next assert.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        T Get<T>(string field)
        {
            // GetField returns null for a name that does not exist, so a misspelled field shows up
            // as a NullReferenceException here.
            return (T)typeof(GetRanges).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Click(string button)
        {
            Wait(() => Form.ActiveForm == form);
            Get<Button>(button).PerformClick();
        }

        TextBox Box(string name)
        {
            // Searches child controls too, since the value boxes sit inside tab pages; a name that
            // is not found throws on the index.
            return (TextBox)form.Controls.Find(name, true)[0];
        }

        /// <summary> Clicks into the camera box, which lists the cameras. </summary>
        ComboBox ListCameras()
        {
            ComboBox cameras = Get<ComboBox>("CameraSelectionCB");
            Wait(() => Form.ActiveForm == form);
            // Moving the focus away and back makes the box gain focus again even if it already had
            // it, so the cameras are listed anew, for example after an interface switch.
            Get<Button>("ConnectionBtn").Focus();
            cameras.Focus();
            Application.DoEvents();
            return cameras;
        }

        void Connect(int index)
        {
            // The index is 0-based, so Connect(1) picks the second listed camera.
            ListCameras().SelectedIndex = index;
            Click("ConnectionBtn");
        }

        /// <summary> Runs the action, closing the message box it shows; returns its text. </summary>
        static string Dialog(Action action)
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it still fires inside the message
            // loop of the modal box while action is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
                        // Takes the first modal form as the message box; if none appears, shown
                        // stays null and the test's assert fails.
                        shown = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                        open.Close();
                        break;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed even when action throws, so no timer is left to close boxes in later
                // tests.
                timer.Dispose();
            }
            return shown;
        }

        [Fact]
        public void Start_OpensWindowWithButtonsDisabled()
        {
            Assert.Equal("Get Property Ranges C# .NET", form.Text);
            Assert.Equal(16, form.Icon.Width);
            foreach (string button in new[] { "GetRangesBtn", "UpdateBtn", "ReportSaveBtn", "AboutBtn" })
            {
                Assert.False(Get<Button>(button).Enabled, button);
            }
        }

        [Fact]
        public void Interface_SwitchesCamerasAndClearsText()
        {
            ComboBox cameras = ListCameras();
            cameras.SelectedIndex = 0;
            Get<RadioButton>("gigeRB").Checked = true;
            // Switching the interface is expected to clear the box's text; the counts are the GigE
            // and USB cameras of the test list.
            Assert.Equal("", cameras.Text);
            Assert.Equal(1, dll.LucamNumCameras());
            Get<RadioButton>("usb2RB").Checked = true;
            Assert.Equal(2, dll.LucamNumCameras());
        }

        [Fact]
        public void ListCameras_ShowsIdAndSerialOrIP()
        {
            Assert.Equal(new object[] { "0x49A --> S/N: 10234", "0x4A1 --> S/N: 10235" }, ListCameras().Items.Cast<object>());
            Get<RadioButton>("gigeRB").Checked = true;
            Assert.Equal(new object[] { "0x1A1 --> S/N: 0A.00.00.05.00.00" }, ListCameras().Items.Cast<object>());
        }

        [Fact]
        public void ListCameras_EmptyListSaysNoCamera()
        {
            ComboBox cameras = Get<ComboBox>("CameraSelectionCB");
            // The list was never filled here, so calling the protected OnDropDown directly opens
            // an empty list, which is expected to give the error box.
            string shown = Dialog(() => typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(cameras, new object[] { EventArgs.Empty }));
            Assert.Equal("ERROR: No Camera Connected", shown);
        }

        [Fact]
        public void Connect_OpensListedCameraAndDisconnectClosesIt()
        {
            Connect(1);
            Button connection = Get<Button>("ConnectionBtn");
            Assert.Equal("&Disconnect", connection.Text);
            Assert.True(Get<Button>("GetRangesBtn").Enabled);
            Assert.Equal("20", Box("EXPOSURE_Value_LBL").Text);

            // Kept so the check below can show the handle was closed: CameraClose removes it from
            // openCameras and handles are never reused, so LucamGetProperty fails on it.
            IntPtr hcam = Get<IntPtr>("hcam");
            Click("ConnectionBtn");
            Assert.Equal("&Connect", connection.Text);
            Assert.False(Get<Button>("GetRangesBtn").Enabled);
            Assert.False(Get<TabControl>("properties_TC").Visible);
            Assert.Equal(127, form.Height);
            float value;
            dll.LucamPropertyFlag flag;
            Assert.False(dll.LucamGetProperty(hcam, dll.LucamProperty.EXPOSURE, out value, out flag));
        }

        [Fact]
        public void Connect_WithoutSelectionSaysNoCameraSelected()
        {
            Assert.Equal("No Camera Selected", Dialog(() => Click("ConnectionBtn")));
            Assert.Equal("&Connect", Get<Button>("ConnectionBtn").Text);
        }

        [Fact]
        public void GetRanges_FillsFivePagesFromCamera()
        {
            Connect(0);
            TabControl pages = Get<TabControl>("properties_TC");
            Assert.Equal(new[] { "Common Properties", "Video Properties", "Snapshot Properties", "General P.1", "General P.2" },
                pages.TabPages.Cast<TabPage>().Select(p => p.Text));
            // The expected order is current, min, default, max, as the boxes are read.
            Assert.Equal(new[] { "10", "0.1", "10", "500" }, new[] { Box("EXPOSURE_Value_LBL").Text, Box("EXPOSURE_Min_LBL").Text,
                Box("EXPOSURE_Default_LBL").Text, Box("EXPOSURE_Max_LBL").Text });
            Assert.True(Box("EXPOSURE_Value_LBL").Enabled);

            // Read-only: its value shows, but the box is disabled and it has no range.
            Assert.Equal("31", Box("TEMPERATURE_Value_LBL").Text);
            Assert.False(Box("TEMPERATURE_Value_LBL").Enabled);
            Assert.Equal("----", Box("TEMPERATURE_Max_LBL").Text);

            // Lacking: "----" and disabled.
            Assert.Equal("----", Box("BRIGHTNESS_Value_LBL").Text);
            Assert.False(Box("BRIGHTNESS_Value_LBL").Enabled);
        }

        [Fact]
        public void Update_WritesBoxesAndRefusesOutOfRange()
        {
            Connect(1);
            IntPtr hcam = Get<IntPtr>("hcam");
            Box("BRIGHTNESS_Value_LBL").Text = "7";
            Click("UpdateBtn");
            Assert.Equal(7.0f, api.GetProperty(hcam, dll.LucamProperty.BRIGHTNESS));
            Assert.Equal("7", Box("BRIGHTNESS_Value_LBL").Text);

            Box("BRIGHTNESS_Value_LBL").Text = "50";
            // Error #4 is ErrorOutOfRange from LucamSetProperty, which refuses before storing the
            // value, so the camera keeps 7.
            Assert.Equal("Error #4, Cannot write BRIGHTNESS to camera", Dialog(() => Click("UpdateBtn")));
            Assert.Equal(7.0f, api.GetProperty(hcam, dll.LucamProperty.BRIGHTNESS));

            // Text that is not a number is refused, and the boxes after it are still written.
            Box("EXPOSURE_Value_LBL").Text = "abc";
            Box("BRIGHTNESS_Value_LBL").Text = "3";
            // With two bad-free boxes written and one refused, only one message box is expected,
            // and EXPOSURE keeps its earlier value of 20.
            Assert.Equal("Cannot write EXPOSURE to camera, \"abc\" is not a number", Dialog(() => Click("UpdateBtn")));
            Assert.Equal(20.0f, api.GetProperty(hcam, dll.LucamProperty.EXPOSURE));
            Assert.Equal(3.0f, api.GetProperty(hcam, dll.LucamProperty.BRIGHTNESS));
            // The wait cursor is expected to be back after a refused write.
            Assert.Equal(Cursors.Default, form.Cursor);
        }

        [Fact]
        public void SaveReport_HoldsOneRowPerProperty()
        {
            Connect(0);
            Assert.True(Get<Button>("ReportSaveBtn").Enabled);
            // The trailing newline is trimmed first so the split gives no empty last row.
            string[] rows = Get<string>("reportBuffer").TrimEnd('\n').Split('\n');
            Assert.Equal("Property, Current, Min, Default, Max", rows[0]);
            // One header row plus one row for each property on the five pages.
            Assert.Equal(1 + 62, rows.Length);
            Assert.Contains("EXPOSURE,10,0.1,10,500", rows);
            Assert.Contains("TEMPERATURE,31,----,----,----", rows);
            Assert.Contains("BRIGHTNESS,----,----,----,----", rows);
        }

        [Fact]
        public void About_ShowsConnectedCamera()
        {
            Connect(1);
            Click("AboutBtn");
            // Found by the Name that AboutForm's InitializeComponent sets.
            AboutForm about = (AboutForm)Application.OpenForms["AboutForm"];
            string text = about.Controls["CameraLbl"].Text;
            about.Close();
            // Connect(1) picks list index 1, while the About window shows the 1-based number,
            // hence Camera #2.
            Assert.Equal("Camera #2\nId: 0x4A1\nS/N: 10235", text);
        }
    }
}
