using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using PelmeLio.Core;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>Scale settings and reading the weight from the indicator.</summary>
    [Collection("ui")]
    public class ScaleTests
    {
        private static TB_Setting Scale(string port, string end, string mode, int start = 0, int length = 0)
        {
            return new TB_Setting
            {
                S1W_comport = port, S1W_buadrate = "9600", S1W_databit = "8", S1W_paritybit = "None", S1W_stopbit = "1",
                S1W_endFormat = end, S1W_modeWeight = mode, S1W_code1 = start, S1W_code2 = length, S1W_timeinterval = 10
            };
        }

        [Fact]
        public void ThisScalesSettingsAreSavedAndItsIndicatorIsReadUntilClosed()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            using (var indicator = new Indicator())
                Ui.Run(() =>
                {
                    using (var dialogs = new Dialogs())
                    {
                        var settings = new TB_Setting();
                        Assert.Single(settings.LoadDataSelect(c, Prog.Get<string>("ScaleName")).Rows);
                        Assert.Equal("COM7", settings.S1W_comport);
                        settings.S1W_comport = indicator.Port;
                        Assert.True(settings.InsertAndUpdate(c));
                        settings.SCALE_ID = "2";
                        Assert.True(settings.InsertAndUpdate(c));
                        Assert.Equal(new[] { "1", "2" }, settings.LoadDataAll(c).Rows.Cast<DataRow>().Select(r => r["SCALE_ID"]));
                        Assert.True(settings.DELETE(c));
                        Assert.Single(settings.LoadDataAll(c).Rows);

                        var scale = new TB_Setting();
                        scale.LoadDataSelect(c, Prog.Get<string>("ScaleName"));
                        Assert.Equal(indicator.Port + "|CR|AUTO", scale.S1W_comport + "|" + scale.S1W_endFormat + "|" + scale.S1W_modeWeight);
                        scale.S1W_timeinterval = 10;
                        Assert.True(scale.OpenPort_weight());
                        // Opening again, to reconnect, first closes the port it had open.
                        SerialPort first = Ui.Get<SerialPort>(scale, "sPort_weight");
                        Assert.True(scale.OpenPort_weight());
                        Assert.False(first.IsOpen);
                        Assert.Equal("0012.55", indicator.Read(scale, "ST,+0012.50kg\r\nST,+0012.55kg\r\n"));
                        Assert.True(scale.ClosePort_weight());
                        Assert.False(scale.Connect_Indicator_OK);
                        Assert.Equal("UPDATE TB_Setting|แก้ไขข้อมูลเรียบร้อย...\nSAVE TB_Setting|บันทึกข้อมูลเรียบร้อย...\nDELETE TB_Setting|ลบข้อมูลเรียบร้อย...",
                            dialogs.Messages);
                    }
                });
        }

        [Fact]
        public void TheSecondFrameIsCutByTerminatorAndModeKeepingANegativeSign()
        {
            using (var indicator = new Indicator())
                Ui.Run(() =>
                {
                    using (var dialogs = new Dialogs())
                    {
                        TB_Setting scale = Scale(indicator.Port, "LF", "AUTO");
                        Assert.True(scale.OpenPort_weight());
                        Assert.Equal("0012.55", indicator.Read(scale, "ST,+0012.50kg\r\nST,+0012.55kg\r\n"));
                        Assert.Equal("-0003.20", indicator.Read(scale, "kg\r\nST,-0003.20kg\r\n"));
                        Assert.Equal("2500.00", indicator.Read(scale, "kg\r\nST,+2500.00kg\r\n"));

                        // Fixed slice of 8 from index 3, the sign column included, frames ended by ETX.
                        scale.S1W_modeWeight = "FIX";
                        scale.S1W_endFormat = "\u0003";
                        scale.S1W_code1 = 3;
                        scale.S1W_code2 = 8;
                        Assert.Equal("0012.55", indicator.Read(scale, "ST, 0012.50kg\u0003ST, 0012.55kg\u0003"));
                        Assert.Equal("-003.20", indicator.Read(scale, "\u0003ST,- 003.20kg\u0003"));
                        // A frame too short for the slice gives nothing.
                        Assert.Equal("", indicator.Read(scale, "\u0003ST,-1\u0003"));
                        Assert.True(scale.ClosePort_weight());
                        Assert.Equal("", dialogs.Messages);
                    }
                });
        }

        [Fact]
        public void APortThatCannotOpenIsReportedAndTextWithoutTerminatorTimesOut()
        {
            using (var indicator = new Indicator())
                Ui.Run(() =>
                {
                    using (var dialogs = new Dialogs())
                    {
                        Assert.False(Scale(indicator.Port + ".missing", "CR", "AUTO").OpenPort_weight());
                        Assert.StartsWith("OpenPort_weight|", dialogs.Messages);

                        TB_Setting scale = Scale(indicator.Port, "CR", "AUTO");
                        Assert.True(scale.OpenPort_weight());
                        for (int i = 0; i < 20; i++)
                            Assert.Equal("", indicator.Read(scale, "ST,+00"));
                        Assert.Equal("------", indicator.Read(scale, "ST,+00"));
                        Assert.True(scale.DataTimeOutSure);
                        Assert.Equal("0012.55", indicator.Read(scale, "12.50kg\rST,+0012.55kg\r"));
                        Assert.False(scale.DataTimeOutSure);
                        // A parsed frame starts the count again.
                        Assert.Equal("", indicator.Read(scale, "ST,+00"));
                        Assert.True(scale.ClosePort_weight());
                    }
                });
        }
    }

    /// <summary>
    /// The indicator's stand-in: a pseudo-terminal pair made by socat. The program opens Port as
    /// its serial port; Read writes text to the far end, waits until the port holds it, and polls
    /// ReadWeight once.
    /// </summary>
    internal sealed class Indicator : IDisposable
    {
        /// <summary>
        /// Mono 6.8 sets DTR and RTS while it opens a port and takes an EINVAL from TIOCMGET as the
        /// mark of a pseudo-terminal, but Linux 5.13 and later answer ENOTTY, so opening a
        /// pseudo-terminal fails with "Inappropriate ioctl for device". This points its native
        /// set_signal at getpid (anything but -1 is success), which is what later Mono does for
        /// pseudo-terminals; real serial ports are not concerned.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr image, string dll, string func, string tdll, string tfunc);

        static Indicator()
        {
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libMonoPosixHelper.so", "getpid");
        }

        private readonly string dir = Path.Combine(Path.GetTempPath(), "indicator" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly FileStream far;
        public string Port => Path.Combine(dir, "scale");

        public Indicator()
        {
            Directory.CreateDirectory(dir);
            string far = Path.Combine(dir, "far");
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={far}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(far)); i++)
                Thread.Sleep(50);
            this.far = new FileStream(far, FileMode.Open, FileAccess.Write);
        }

        /// <summary>Mono's ReadExisting waits for data when none is buffered, so the text must be there first.</summary>
        public string Read(TB_Setting scale, string text)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            far.Write(bytes, 0, bytes.Length);
            far.Flush();
            SerialPort port = Ui.Get<SerialPort>(scale, "sPort_weight");
            for (int i = 0; i < 1000 && port.BytesToRead < bytes.Length; i++)
                Thread.Sleep(5);
            return scale.ReadWeight();
        }

        public void Dispose()
        {
            far.Dispose();
            socat.Kill();
            socat.WaitForExit();
            socat.Dispose();
            Directory.Delete(dir, true);
        }
    }
}
