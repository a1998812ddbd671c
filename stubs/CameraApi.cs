//***************************************************************************
//
// MODULE: CameraApi.cs
//
// PURPOSE: Stand-in for the camera library and its cameras. The library drives a camera device
//          that can't be had here, so this file plays the cameras listed in a text file:
//          cameras.txt beside the program, or the file that the STUB_CAMERAS environment
//          variable names. It holds only the members that GetRanges.cs uses.
//
//***************************************************************************
//
// FILE FORMAT
//
//   camera USB 0x49A 10234                  interface, camera id in hex, serial number
//   EXPOSURE 10 0.1 500 10                  property, current, min, max, default: writable
//   TEMPERATURE 31                          current alone: read-only
//   camera GigE 0x1A1 20577 10.0.0.5.0.0    a GigE camera also gives its six IP bytes
//
// A property line belongs to the camera above it; a property not listed is one that camera
// lacks. Blank lines and '#' comments are skipped; numbers use the invariant culture.
//***************************************************************************
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Lumenera.USB
{
    /// <summary>
    /// The camera library's calls that report success as a bool, and its types. What is
    /// written to a camera stays there while the program runs.
    /// </summary>
    public static class dll
    {
        public enum LucamExternalInterface { USB20 = 1, GigE20 = 2 }

        public enum LucamProperty
        {
            EXPOSURE, BRIGHTNESS, CONTRAST, GAMMA, HUE, SATURATION, GAIN, GAIN_RED, GAIN_GREEN,
            GAIN_BLUE, MAX_WIDTH, MAX_HEIGHT, GLOBAL_GAIN, GAIN_RED2, GAIN_GREEN1, GAIN_GREEN2,
            GAIN_BLUE2, KNEE, KNEE2, VIDEO_TRIGGER, THRESHOLD, THRESHOLD_HIGH, THRESHOLD_LOW,
            BLACKLEVEL, SNAPSHOT_EXPOSURE, SNAPSHOT_GAIN, SNAPSHOT_GAIN_RED2, SNAPSHOT_GAIN_GREEN1,
            SNAPSHOT_GAIN_GREEN2, SNAPSHOT_GAIN_BLUE2, SNAPSHOT_COUNT1, TRIGGER, STROBE_DURATION,
            SNAPSHOT_CLOCK_SPEED_MHZ, SNAPSHOT_KNEE_EXPOSURE, SNAPSHOT_KNEE2_EXPOSURE,
            SNAPSHOT_KNEE3_EXPOSURE, SHARPNESS, IRIS, FOCUS, DEMOSAICING, COLOR_CORRECTION_MATRIX,
            COLOR_FORMAT, ABS_FOCUS, AUTO_EXPOSURE_TARGET, AUTO_EXPOSURE_MAX_EXPOSURE, AUTO_GAIN_MAX,
            TIMESTAMPS_PREF, TEMPERATURE, TEMPERATURE2, LIGHT_FREQUENCY, LUMINANCE, JPEG_QUALITY,
            MEMORY, FAN, SYNC_MODE, LSC_X, LSC_Y, AUTO_IRIS_MAX, LENS_STABILIZATION, FOCAL_LENGTH
        }

        /// <summary> How a property may be changed; the stand-in always answers 0. </summary>
        [Flags]
        public enum LucamPropertyFlag { }

        /// <summary> A camera's id and serial number, as the enumeration reports them. </summary>
        public struct LucamVersion
        {
            public int CameraId;
            public int SerialNumber;
        }

        /// <summary> A GigE camera's gateway or subnet setting; the stand-in leaves it empty. </summary>
        public struct LgcamIPConfiguration { }

        /// <summary> One camera of the list, with its properties: { current } for a read-only
        /// one, { current, min, max, default } for a writable one. </summary>
        internal class Camera
        {
            public LucamExternalInterface Interface;
            public LucamVersion Version;
            public byte[] IP = new byte[6];
            public Dictionary<LucamProperty, float[]> Properties = new Dictionary<LucamProperty, float[]>();
        }

        // The error codes that api.LastError() reports.
        internal const int ErrorNoSuchCamera = 1;
        internal const int ErrorNotSupported = 2;
        internal const int ErrorReadOnly = 3;
        internal const int ErrorOutOfRange = 4;

        internal static int lastError;
        internal static Dictionary<IntPtr, Camera> openCameras = new Dictionary<IntPtr, Camera>();
        static List<Camera> cameras;
        static LucamExternalInterface selected = LucamExternalInterface.USB20;

        //***************************************************************************
        //
        /// <summary> Reads the camera list, from STUB_CAMERAS or cameras.txt beside the program. </summary>
        //
        //***************************************************************************
        static List<Camera> Load()
        {
            string path = Environment.GetEnvironmentVariable("STUB_CAMERAS")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras.txt");
            List<Camera> list = new List<Camera>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "camera")
                {
                    Camera camera = new Camera();
                    camera.Interface = words[1] == "USB" ? LucamExternalInterface.USB20
                        : words[1] == "GigE" ? LucamExternalInterface.GigE20
                        : throw new FormatException("Unknown interface: " + line);
                    camera.Version.CameraId = Convert.ToInt32(words[2], 16);
                    camera.Version.SerialNumber = int.Parse(words[3], CultureInfo.InvariantCulture);
                    if (words.Length > 4)
                    {
                        camera.IP = Array.ConvertAll(words[4].Split('.'), b => byte.Parse(b, CultureInfo.InvariantCulture));
                    }
                    list.Add(camera);
                }
                else
                {
                    float[] values = new float[words.Length - 1];
                    for (int i = 1; i < words.Length; i++)
                    {
                        values[i - 1] = float.Parse(words[i], CultureInfo.InvariantCulture);
                    }
                    list[list.Count - 1].Properties[(LucamProperty)Enum.Parse(typeof(LucamProperty), words[0])] = values;
                }
            }
            return list;
        }

        /// <summary> The cameras of the selected interface, in file order. </summary>
        internal static List<Camera> Selected()
        {
            if (cameras == null)
            {
                cameras = Load();
            }
            return cameras.FindAll(c => c.Interface == selected);
        }

        /// <summary> Camera number N (1-based) of the selected interface, or null. </summary>
        internal static Camera Numbered(int number)
        {
            List<Camera> list = Selected();
            if (number < 1 || number > list.Count)
            {
                Fail(ErrorNoSuchCamera);
                return null;
            }
            return list[number - 1];
        }

        /// <summary> Records the error code and returns false. </summary>
        static bool Fail(int code)
        {
            lastError = code;
            return false;
        }

        /// <summary> The values of a property of an open camera, or null. </summary>
        static float[] Find(IntPtr hCamera, LucamProperty property)
        {
            Camera camera;
            float[] values;
            if (!openCameras.TryGetValue(hCamera, out camera))
            {
                Fail(ErrorNoSuchCamera);
                return null;
            }
            if (!camera.Properties.TryGetValue(property, out values))
            {
                Fail(ErrorNotSupported);
            }
            return values;
        }

        public static bool LucamSelectExternInterface(LucamExternalInterface externInterface)
        {
            selected = externInterface;
            return true;
        }

        public static int LucamNumCameras()
        {
            return Selected().Count;
        }

        public static bool LgcamGetIPConfiguration(int cameraNumber, byte[] cameraIP,
            ref LgcamIPConfiguration gateway, byte[] subnetMask, ref LgcamIPConfiguration subnet)
        {
            Camera camera = Numbered(cameraNumber);
            if (camera == null)
            {
                return false;
            }
            Array.Copy(camera.IP, cameraIP, 6);
            return true;
        }

        public static bool LucamGetProperty(IntPtr hCamera, LucamProperty property, out float value, out LucamPropertyFlag flags)
        {
            float[] values = Find(hCamera, property);
            value = values == null ? 0.0f : values[0];
            flags = 0;
            return values != null;
        }

        public static bool LucamPropertyRange(IntPtr hCamera, LucamProperty property, ref float min,
            ref float max, ref float defaultValue, ref LucamPropertyFlag flags)
        {
            float[] values = Find(hCamera, property);
            flags = 0;
            if (values == null)
            {
                return false;
            }
            if (values.Length < 4)
            {
                return Fail(ErrorReadOnly);
            }
            min = values[1];
            max = values[2];
            defaultValue = values[3];
            return true;
        }

        public static bool LucamSetProperty(IntPtr hCamera, LucamProperty property, float value, LucamPropertyFlag flags)
        {
            float[] values = Find(hCamera, property);
            if (values == null)
            {
                return false;
            }
            if (values.Length < 4)
            {
                return Fail(ErrorReadOnly);
            }
            if (value < values[1] || value > values[2])
            {
                return Fail(ErrorOutOfRange);
            }
            values[0] = value;
            return true;
        }
    }   // class( dll )

    /// <summary>
    /// The camera library's calls that throw where the matching <see cref="dll"/> call fails.
    /// </summary>
    public static class api
    {
        // Handles are never reused, so a closed one stays invalid.
        static int nextHandle = 1;

        public static IntPtr CameraOpen(int cameraNumber)
        {
            dll.Camera camera = dll.Numbered(cameraNumber);
            if (camera == null)
            {
                throw Failed();
            }
            IntPtr handle = new IntPtr(nextHandle++);
            dll.openCameras[handle] = camera;
            return handle;
        }

        public static void CameraClose(IntPtr hCamera)
        {
            if (!dll.openCameras.Remove(hCamera))
            {
                dll.lastError = dll.ErrorNoSuchCamera;
                throw Failed();
            }
        }

        public static dll.LucamVersion[] EnumCameras()
        {
            return dll.Selected().ConvertAll(c => c.Version).ToArray();
        }

        public static float GetProperty(IntPtr hCamera, dll.LucamProperty property)
        {
            float value;
            dll.LucamPropertyFlag flags;
            if (!dll.LucamGetProperty(hCamera, property, out value, out flags))
            {
                throw Failed();
            }
            return value;
        }

        public static void SetProperty(IntPtr hCamera, dll.LucamProperty property, float value)
        {
            if (!dll.LucamSetProperty(hCamera, property, value, 0))
            {
                throw Failed();
            }
        }

        public static int LastError()
        {
            return dll.lastError;
        }

        static Exception Failed()
        {
            return new InvalidOperationException("Camera library error #" + dll.lastError);
        }
    }   // class( api )

}   // namespace Lumenera.USB
