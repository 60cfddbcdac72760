// Example: builds a label from code, draws it into label.png and prints it on the printer at the
// address given.  mono LabelExample.exe 127.0.0.2
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using QLabelSDK;

namespace LabelExample
{
    public static class Program
    {
        /// <summary>
        /// Returns 0 when the label was sent and 1 when it was not; args[0] must hold an IPv4
        /// address, or indexing or parsing throws.
        /// </summary>
        public static int Main(string[] args)
        {
            List<GraphicShape> label = new List<GraphicShape>
            {
                new QRectangle("R10,10,389,289,3,3"),
                new Line(20, 150, 370, 3),
                new Line(200, 20, 3, 120),
                new QRCode(30, 30) { Data = "QLabel example" },
                new MaxiCode(240, 30),
                new QLabelSDK.Image("Y30,170,LOGO"),
            };
            // The 400 by 300 white canvas is drawn and saved before any printing, so label.png is
            // written even when the printer cannot be reached.
            using (Bitmap picture = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    foreach (GraphicShape item in label)
                        item.Draw(g);
                }
                picture.Save("label.png", ImageFormat.Png);
            }
            Console.WriteLine("drew label.png");

            PrintJob job = new PrintJob { NetworkIPAddress = IPAddress.Parse(args[0]).Address };
            // With no table Print sends one label over port 9100.
            bool printed = job.Print(label);
            Console.WriteLine(printed ? "printed on " + args[0] : "the printer at " + args[0] + " was not reached");
            return printed ? 0 : 1;
        }
    }
}
