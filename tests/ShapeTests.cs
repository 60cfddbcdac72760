/*
 * Checks that line and rectangle shapes parse their command, write it back, move and hit-test
 * their handles, and that the private FastIndexOf finds a pattern only where all of it fits.
 */
using System.Drawing;
using System.Reflection;
using QLabelSDK;
using Xunit;

namespace Tests
{
    public class ShapeTests
    {
        [Fact]
        public void LineFromCommandGivesTheCommandBackAndItsHandlesWork()
        {
            Line line = new Line("Lo,10,20,109,22");
            Assert.Equal("Lo,10,20,109,22", line.MyToString());
            Assert.Equal(LineShape.HLine, line.lineShape);
            Assert.Equal(2, line.HandleCount);

            line.MoveHandleTo(new PointF(2, 20), 1);
            Assert.Equal("Lo,2,20,109,22", line.MyToString());
            // The end handle sits on the far edge: dragged to where it is, the line keeps its length.
            line.MoveHandleTo(line.GetHandle(2), 2);
            Assert.Equal("Lo,2,20,109,22", line.MyToString());
            // The end handle lies one past the last coordinate, so dragging it to x 120 makes the
            // end 119. With offsets 10.4 and 0.6 each value is rounded: 12.4 to 12, 20.6 to 21,
            // 129.4 to 129, 22.6 to 23.
            line.MoveHandleTo(new PointF(120, 20), 2);
            Assert.Equal("Lo,2,20,119,22", line.MyToString());
            Assert.Equal("Lo,12,21,129,23", line.MyToString(10.4f, 0.6f));

            line.Selected = true;
            // With the shape selected, HitTest gives the handle number near a handle, 0 on the
            // body and -1 off it.
            Assert.Equal(1, line.HitTest(new PointF(3, 21)));
            Assert.Equal(0, line.HitTest(new PointF(60, 21)));
            Assert.Equal(-1, line.HitTest(new PointF(60, 40)));
        }

        [Fact]
        public void RectangleFromCommandGivesTheCommandBackAndItsHandlesWork()
        {
            QRectangle rect = new QRectangle("R10,10,49,49,2,3");
            Assert.Equal("R10,10,49,49,2,3", rect.MyToString());

            // Handle 1 dragged past the bottom-right corner leaves a negative size that Normalize flips.
            rect.MoveHandleTo(new PointF(60, 70), 1);
            Assert.Equal(-10, rect.Width);
            rect.Normalize();
            // Normalize swaps the edges: X and Y become 50, the far edges 59 and 69, and handle 5
            // then sits at the corner (60, 70).
            Assert.Equal("R50,50,59,69,2,3", rect.MyToString());

            rect.Selected = true;
            Assert.Equal(5, rect.HitTest(new PointF(60, 70)));
            Assert.Equal(0, rect.HitTest(new PointF(55, 55)));
            rect.Locked = true;
            // A locked shape ignores Move, so X stays 50.
            rect.Move(5, 5);
            Assert.Equal(50, rect.X);
        }

        [Fact]
        public void FastIndexOfGivesMinusOneWhenOnlyTheLastCharacterStartsThePattern()
        {
            MethodInfo fastIndexOf = typeof(GraphicShape).GetMethod("FastIndexOf", BindingFlags.NonPublic | BindingFlags.Static);
            // In "aca" only the last 'a' matches the start of "ab", and the pattern would run past
            // the end, so there is no match.
            Assert.Equal(-1, fastIndexOf.Invoke(null, new object[] { "aca", "ab" }));
            Assert.Equal(2, fastIndexOf.Invoke(null, new object[] { "acab", "ab" }));
        }
    }
}
