// Stand-in for a Yamaha single-axis robot controller (a device; the machine has two, the label
// applicator axis and the tape positioner axis), for YamahaControllerDriver and GardeLin.
// It is a plain stand-in, not the controller: it owns the device end of a serial line (a pty of a
// socat pair), reads the driver's "@"-prefixed command lines (ending in CR LF) and answers each
// with one line ending in CR LF:
//   @ORG                               OK (the position becomes 0)
//   @MOVD POS,SPEED                    OK (the position becomes POS)
//   @SRVO 0|1, @ALMRST, @XINC, @XDEC   OK
//   @?POS                              the current position, e.g. 12.35
//   anything else                      NG
// Start: mono YamahaControllerStandIn.exe DEVICE-PTY [DEVICE-PTY ...]
// (one controller per pty, each with its own position; it runs until its pty pairs are gone or
// it is stopped). Each line received and answered is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace YamahaControllerStandIn
{
    public class YamahaStandIn : IDisposable
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly FileStream _in, _out;
        private readonly string _device;

        /// <summary>The reader thread; it ends when the pty pair is gone.</summary>
        public readonly Thread Reader;
        /// <summary>Lines received, without CR LF (lock it to read).</summary>
        public readonly List<string> Received = new List<string>();
        public double Position;
        public bool Print;

        public YamahaStandIn(string device)
        {
            _device = device;
            _in = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _out = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Reader = new Thread(ReadLoop) { IsBackground = true };
            Reader.Start();
        }

        private void ReadLoop()
        {
            StringBuilder line = new StringBuilder();
            byte[] buffer = new byte[256];
            try
            {
                int n;
                while ((n = _in.Read(buffer, 0, buffer.Length)) > 0)
                    for (int i = 0; i < n; i++)
                    {
                        if (buffer[i] != '\n') { line.Append((char)buffer[i]); continue; }
                        string command = line.ToString().TrimEnd('\r');
                        line.Length = 0;
                        lock (Received) Received.Add(command);
                        string reply = Answer(command);
                        if (Print) Console.WriteLine("{0}: {1} -> {2}", _device, command.Replace("\x03", "^C"), reply);
                        Send(reply);
                    }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>The reply to one command line.</summary>
        public string Answer(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 2);
            double position;
            switch (words[0])
            {
                case "@ORG":
                    Position = 0;
                    return "OK";
                case "@MOVD":
                    if (words.Length < 2 || !double.TryParse(words[1].Split(',')[0], NumberStyles.Float, Inv, out position))
                        return "NG";
                    Position = position;
                    return "OK";
                case "@SRVO":
                case "@ALMRST":
                case "@XINC":
                case "@XDEC":
                    return "OK";
                case "@?POS":
                    return Position.ToString(Inv);
                default:
                    return "NG";
            }
        }

        /// <summary>Sends one line (CR LF is added) to the driver.</summary>
        public void Send(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text + "\r\n");
            lock (_out)
            {
                _out.Write(bytes, 0, bytes.Length);
                _out.Flush();
            }
        }

        public void Dispose()
        {
            _in.Dispose();
            _out.Dispose();
        }

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono YamahaControllerStandIn.exe DEVICE-PTY [DEVICE-PTY ...]");
                return 2;
            }
            List<YamahaStandIn> standIns = new List<YamahaStandIn>();
            foreach (string device in args)
            {
                standIns.Add(new YamahaStandIn(device) { Print = true });
                Console.WriteLine("Yamaha controller stand-in on " + device);
            }
            foreach (YamahaStandIn standIn in standIns)
                standIn.Reader.Join();
            return 0;
        }
    }
}
