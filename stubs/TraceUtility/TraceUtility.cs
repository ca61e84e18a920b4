// Stand-in for the trace utility: the developer's desktop program that the runtime's TIRTRCE
// (bravavia.gen.abrt/trace) reports every statement of a running action block to, at the
// web.config settings TraceHost:TracePort when Tracing is true. This one listens on 127.0.0.1,
// asks for each block's statements (its PAD text) and view descriptions, prints each statement it
// is told of with the values of the block's attributes, and answers every break with "go on".
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TraceUtility
{
    public class TraceUtility
    {
        // Message types of TIRTRCE's protocol.
        const byte BreakMsg = 9;
        const byte BreakAckMsg = 10;
        const byte RequestPadTextMsg = 11;
        const byte RequestPadViewMsg = 12;
        const byte GetMultipleViewDataMsg = 15;
        // What the break answers: go on with the statement.
        const byte Continue = 0;

        readonly Stream stream;
        readonly TextWriter output;
        // The PAD views of each block on the call stack, innermost last.
        readonly ArrayList frames = new ArrayList();

        public TraceUtility(Stream stream, TextWriter output)
        {
            this.stream = stream;
            this.output = output;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 4567;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("trace utility listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(delegate () { new TraceUtility(client.GetStream(), Console.Out).Serve(); }).Start();
            }
        }

        /// <summary>
        /// Answers the breaks of one connection until the runtime closes it.
        /// </summary>
        public void Serve()
        {
            try
            {
                while (ReadByte() == BreakMsg)
                    Break();
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException)
            {
            }
        }

        void Break()
        {
            string block = ReadString();
            ReadString(); // the date and time the block was generated
            string abName = ReadString();
            string eventType = ReadString();
            string statement = ReadString();
            string subStatement = ReadString();
            if (statement == "0000000000")
                frames.Add(new Frame(RequestPadText(), RequestPadViews()));
            Frame frame = (Frame)frames[frames.Count - 1];
            lock (output)
            {
                if (statement == "9999999999")
                    output.WriteLine(abName + " " + eventType + " ends");
                else
                {
                    output.WriteLine(abName + " " + eventType + " statement " + Convert.ToInt32(statement) + "." + subStatement);
                    foreach (string[] line in frame.Text)
                        if (line[0] == Convert.ToInt32(statement).ToString() && line[1] == subStatement)
                            output.WriteLine("  " + line[2].Trim());
                }
                PrintValues(frame);
                output.Flush();
            }
            if (statement == "9999999999")
                frames.RemoveAt(frames.Count - 1);
            stream.Write(new byte[] { BreakAckMsg, Continue }, 0, 2);
        }

        ArrayList RequestPadText()
        {
            stream.WriteByte(RequestPadTextMsg);
            ArrayList lines = new ArrayList();
            int count = Convert.ToInt32(ReadString());
            for (int i = 0; i < count; i++)
                lines.Add(new string[] { ReadString(), ReadString(), ReadString() });
            return lines;
        }

        ArrayList RequestPadViews()
        {
            stream.WriteByte(RequestPadViewMsg);
            ArrayList views = new ArrayList();
            int count = Convert.ToInt32(ReadString());
            for (int i = 0; i < count; i++)
            {
                string[] view = new string[7]; // name, length, precision, cardinality, level, view type, domain
                for (int f = 0; f < view.Length; f++) view[f] = ReadString();
                views.Add(view);
            }
            return views;
        }

        /// <summary>
        /// The values of the block's attributes ('P') and group counts ('G'); an attribute under a
        /// group gives one value an occurrence the group holds. The counts come first, then the
        /// attributes, each in one request.
        /// </summary>
        void PrintValues(Frame frame)
        {
            ArrayList groups = new ArrayList();
            for (int i = 0; i < frame.Views.Count; i++)
                if (((string[])frame.Views[i])[5] == "G") groups.Add(new int[] { i, 0 });
            string[] counts = GetViewData(groups);
            ArrayList attributes = new ArrayList();
            int occurrences = 1, groupLevel = int.MaxValue, group = 0;
            for (int i = 0; i < frame.Views.Count; i++)
            {
                string[] view = (string[])frame.Views[i];
                int level = Convert.ToInt32(view[4]);
                if (level <= groupLevel)
                {
                    occurrences = 1;
                    groupLevel = int.MaxValue;
                }
                if (view[5] == "G")
                {
                    output.WriteLine("  " + view[0].Trim() + " = " + counts[group]);
                    occurrences = Convert.ToInt32(counts[group++]);
                    groupLevel = level;
                }
                else if (view[5] == "P")
                {
                    for (int occurrence = 0; occurrence < occurrences; occurrence++)
                        attributes.Add(new int[] { i, occurrence, occurrences });
                }
            }
            string[] values = GetViewData(attributes);
            for (int a = 0; a < attributes.Count; a++)
            {
                int[] attribute = (int[])attributes[a];
                string name = ((string[])frame.Views[attribute[0]])[0].Trim();
                output.WriteLine("  " + name + (attribute[2] > 1 ? "(" + (attribute[1] + 1) + ")" : "") + " = '" + values[a].TrimEnd() + "'");
            }
        }

        /// <summary>
        /// Values of the innermost block's views, each given as its index and occurrence.
        /// </summary>
        string[] GetViewData(ArrayList requested)
        {
            string[] values = new string[requested.Count];
            if (requested.Count == 0) return values;
            MemoryStream request = new MemoryStream();
            request.WriteByte(GetMultipleViewDataMsg);
            WriteString(request, requested.Count.ToString());
            foreach (int[] view in requested)
            {
                WriteString(request, (frames.Count - 1).ToString());
                WriteString(request, view[0].ToString());
                WriteString(request, view[1].ToString());
            }
            stream.Write(request.ToArray(), 0, (int)request.Length);
            for (int i = 0; i < values.Length; i++) values[i] = ReadString();
            return values;
        }

        class Frame
        {
            public readonly ArrayList Text;
            public readonly ArrayList Views;

            public Frame(ArrayList text, ArrayList views)
            {
                Text = text;
                Views = views;
            }
        }

        // Strings are UTF-8 after their length: one byte below 255, else 255 and a 16 bit length,
        // or 255, -1 and a 32 bit length.
        string ReadString()
        {
            int length = ReadByte();
            if (length == 255)
            {
                length = BitConverter.ToInt16(Read(2), 0);
                if (length == -1) length = BitConverter.ToInt32(Read(4), 0);
                else length &= 0xFFFF;
            }
            return Encoding.UTF8.GetString(Read(length));
        }

        static void WriteString(Stream to, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            to.WriteByte((byte)data.Length);
            to.Write(data, 0, data.Length);
        }

        int ReadByte()
        {
            int b = stream.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return b;
        }

        byte[] Read(int length)
        {
            byte[] data = new byte[length];
            for (int offset = 0; offset < length; )
            {
                int read = stream.Read(data, offset, length - offset);
                if (read <= 0) throw new EndOfStreamException();
                offset += read;
            }
            return data;
        }
    }
}
