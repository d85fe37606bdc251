/*
 * A keypad-style model for entering a plate number. Key presses build CarPlateNo, clear and
 * backspace edit it, and SendMsg passes it to another running process's main window as a
 * WM_COPYDATA message. Three text values are loaded from appSettings at construction and written
 * back to the exe's config file whenever they change. Each change to CarPlateNo also raises
 * notices for the Can* guards, which Stylet uses to enable or disable the matching actions.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Stylet;

namespace QuickPlate.Pages;

public class ShellViewModel : Screen
{
    /// <summary>
    /// Opened once per instance, and every Ys setter edits and saves this same object.
    /// </summary>
    protected Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

    private string ys1;

    private string ys2;

    private string ys3;

    private string _carPlateNo = string.Empty;

    public string Ys1
    {
        get
        {
            return ys1;
        }
        set
        {
            if (string.Equals(ys1, value, StringComparison.Ordinal))
            {
                return;
            }

            ys1 = value;
            OnPropertyChanged("Ys1");
            // Each real change is saved straight to the config file, and the cached appSettings
            // section is refreshed so later ConfigurationManager.AppSettings reads see the new
            // value.
            config.AppSettings.Settings["ys1"].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    public string Ys2
    {
        get
        {
            return ys2;
        }
        set
        {
            if (string.Equals(ys2, value, StringComparison.Ordinal))
            {
                return;
            }

            ys2 = value;
            OnPropertyChanged("Ys2");
            config.AppSettings.Settings["ys2"].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    public string Ys3
    {
        get
        {
            return ys3;
        }
        set
        {
            if (string.Equals(ys3, value, StringComparison.Ordinal))
            {
                return;
            }

            ys3 = value;
            OnPropertyChanged("Ys3");
            config.AppSettings.Settings["ys3"].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    public ShellViewModel()
    {
        // These assignments go through the setters. A non-null loaded value differs from the null
        // field, so it is raised and saved back. A missing key yields null, and the setter returns
        // early.
        Ys1 = ConfigurationManager.AppSettings["Ys1"];
        Ys2 = ConfigurationManager.AppSettings["Ys2"];
        Ys3 = ConfigurationManager.AppSettings["Ys3"];
    }

    public void InputPlateNo(string key)
    {
        // Keys append in order, so "A" then "1" gives "A1".
        CarPlateNo += key;
    }

    /// <summary>
    /// Stylet pairs this with ClearPlate and disables that action while the plate is empty; the two
    /// guards below work the same way.
    /// </summary>
    public bool CanClearPlate
    {
        get
        {
            if (CarPlateNo.Length > 0)
            {
                return true;
            }

            return false;
        }
    }

    public void ClearPlate()
    {
        CarPlateNo = string.Empty;
    }

    public bool CanBackspacePlate
    {
        get
        {
            if (CarPlateNo.Length > 0)
            {
                return true;
            }

            return false;
        }
    }

    public void BackspacePlate()
    {
        if (CarPlateNo.Length > 0)
        {
            // Drops the last character: "A12".Remove(2, 1) gives "A1".
            CarPlateNo = CarPlateNo.Remove(CarPlateNo.Length - 1, 1);
        }
    }

    public bool CanSendMsg
    {
        get
        {
            if (CarPlateNo.Length > 0)
            {
                return true;
            }

            return false;
        }
    }

    public string CarPlateNo
    {
        get => _carPlateNo;
        set
        {
            if (string.Equals(_carPlateNo, value, StringComparison.Ordinal))
                return;
            _carPlateNo = value;
            // The guards depend on CarPlateNo, so their notices are raised here to refresh whether
            // the actions are enabled.
            OnPropertyChanged("CanClearPlate");
            OnPropertyChanged("CanBackspacePlate");
            OnPropertyChanged("CanSendMsg");
            OnPropertyChanged("CarPlateNo");
        }
    }

    public void SendMsg()
    {
        var message = "Plate," + CarPlateNo + ",M";
        // Only the first matching process gets the message, and when none is running nothing is
        // sent.
        var processes = Process.GetProcessesByName("双髻鲨汽车衡称重软件");
        if (processes.Length != 0)
        {
            var mainWindowHandle = processes[0].MainWindowHandle;
            // The LPStr marshaller sends lpData in the system ANSI code page, so the bytes are
            // counted in it too: code page 0 is that code page once the code-pages provider is
            // registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var bytes = Encoding.GetEncoding(0).GetBytes(message);
            COPYDATASTRUCT copyData;
            copyData.dwData = IntPtr.Zero;
            // The +1 counts the terminating null the marshaller appends: "Plate,A12,M" is 11
            // bytes, so cbData is 12.
            copyData.cbData = bytes.Length + 1;
            copyData.lpData = message;
            // SendMessage is synchronous and returns only after the target window has handled the
            // message.
            SendMessage(mainWindowHandle, WM_COPYDATA, IntPtr.Zero, ref copyData);
        }

        foreach (var process in processes)
        {
            process.Dispose();
        }
    }

    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

    /// <summary>
    /// 74 is 0x4A, the Win32 WM_COPYDATA message id.
    /// </summary>
    private static readonly int WM_COPYDATA = 74;

    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;

        public int cbData;

        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
