using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Net;
using QLabelSDK;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class PrintTests
    {
        private readonly PrintJob job = new PrintJob { NetworkIPAddress = IPAddress.Parse("127.0.0.2").Address };

        /// <summary>
        /// The printer's stand-in on 127.0.0.2, MAC 00-11-22-33-44-55, user admin and password 1234, started.
        /// </summary>
        internal static Printer.Printer StartPrinter(System.Action<string> log)
        {
            Printer.Printer printer = new Printer.Printer(IPAddress.Parse("127.0.0.2"), "00-11-22-33-44-55", "admin", "1234", log);
            printer.Start();
            return printer;
        }

        private static void PrintAndExpect(System.Func<bool> print, params string[] expected)
        {
            BlockingCollection<string> received = new BlockingCollection<string>();
            Printer.Printer printer = StartPrinter(received.Add);
            try
            {
                // Each TryTake waits up to five seconds, so a missing command fails instead of
                // hanging; commands beyond the expected ones are not checked.
                Assert.True(print());
                foreach (string command in expected)
                {
                    string line;
                    Assert.True(received.TryTake(out line, 5000), "no more commands after " + command);
                    Assert.Equal(command, line);
                }
            }
            finally
            {
                // Stopping in finally frees the port for the next test even after a failed
                // assertion.
                printer.Stop();
            }
        }

        [Fact]
        public void PrintSendsEachItemsCommandsToThePrinter()
        {
            QLabelSDK.Image bitmap = new QLabelSDK.Image { FileName = ItemTests.WritePicture(20, 10, 8), X = 50, Y = 60 };
            List<GraphicShape> label = new List<GraphicShape>
            {
                new Line("Lo,10,20,109,22"),
                new QRectangle("R10,10,49,49,2,3"),
                new QRCode(100, 100),
                new QLabelSDK.Image("Y30,40,logo"),
                bitmap,
            };
            // The bitmap's command takes X 50 and Y 60 from the image; 20 dots across round up to
            // 3 bytes per row, times 10 rows gives 30 bytes.
            PrintAndExpect(() => job.Print(label),
                "^L", "Lo,10,20,109,22", "R10,10,49,49,2,3", "W100,100,1,1,M,8,5,4,0", "1234", "Y30,40,logo",
                "Q50,60,3,10 (30 bytes, 80 black dots)", "E");
        }

        [Fact]
        public void PrintGivesOneLabelPerRowFilledFromTheRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("Alice");
            table.Rows.Add("Bob");
            List<GraphicShape> label = new List<GraphicShape>
            {
                new QRCode(100, 100) { Data = "Name" },
                new MaxiCode(10, 20) { Data = "Name" },
            };
            // Each table row gets its own ^L to E block, and Data names the column whose value,
            // Alice then Bob, fills each code.
            PrintAndExpect(() => job.Print(label, table),
                "^L", "W100,100,1,1,M,8,5,5,0", "Alice", "M10,20,1,1,2,840,068107317,666,0,Alice", "E",
                "^L", "W100,100,1,1,M,8,5,3,0", "Bob", "M10,20,1,1,2,840,068107317,666,0,Bob", "E");
        }

        [Fact]
        public void PrintIsFalseWhenNoPrinterListens()
        {
            Assert.False(job.Print(new List<GraphicShape> { new Line() }));
        }
    }
}
