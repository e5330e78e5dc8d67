/*
 * Checks the LBT_4LB_ZT_CT_N draw method against the in-memory drawing. Each test builds text and
 * numeric parameters and runs the function through Draw, which returns the one object the call
 * added. The first test then checks the solid's corner points, extended data and colour. The
 * second checks that, without a colour, the call throws and the solid is already tagged but has no
 * colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calveren.Plugin;
using MainFormWithIterface;
using Xunit;
namespace DrawMethod_LBT_4LB_ZT_CT_N.Tests
{
    // One class, so its tests never run at once on the stand-in's one drawing.
    public class DrawMethodTests
    {
        // a = 30 degrees, so the widths CTW1 = 20 and CTW3 = 30 run 40 and 60 along the slant;
        // 北偏角 = 5π/6 makes the turn 5π/6 + π/6 - π/2 = π/2.
        private static Dictionary<string, double> Numbers()
        {
            return new Dictionary<string, double>
            {
                ["CTH1"] = 100, ["CTH2"] = 200, ["CTL1"] = 50, ["CTL2"] = 300, ["CTL3"] = 1000,
                ["CTW1"] = 20, ["CTW2"] = 250, ["CTW3"] = 30, ["a"] = 30,
                ["x"] = 1000, ["y"] = 2000, ["z"] = 10, ["北偏角"] = 5 * Math.PI / 6,
            };
        }

        /// <summary>
        /// The call argument lets a test wrap the invocation, for example in Assert.Throws, and
        /// still collect the result. Single fails unless exactly one new object remains, so any
        /// helper polylines the method draws must be gone by the time it returns.
        /// </summary>
        private static DrawingObject Draw(Dictionary<string, string> s, Dictionary<string, double> d, Action<Action> call)
        {
            IDrawMethod method = new DrawMethod_LBT_4LB_ZT_CT_N();
            var (allNames, function) = method.DrawMethod();
            Assert.Equal(new[] { "LBT_4LB_ZT_CT_N" }, allNames);
            // Drawing.Objects is static, so objects from earlier tests are still there; keys are
            // snapshotted and only newly added ids are compared.
            var before = Drawing.Objects.Keys.ToList();
            call(() => function(s, d, new List<ulong>()));
            return Drawing.Objects.Where(o => !before.Contains(o.Key)).Select(o => o.Value).Single();
        }

        /// <summary>
        /// The precision argument 6 rounds both values to six decimals before comparing, so sine
        /// and cosine error such as 6e-17 in place of 0 still matches.
        /// </summary>
        private static void AssertPoint(double x, double y, double z, Point p)
        {
            Assert.Equal(x, p.x, 6);
            Assert.Equal(y, p.y, 6);
            Assert.Equal(z, p.z, 6);
        }

        [Fact]
        public void DrawsTurnedMovedTaggedAndColouredSolid()
        {
            var s = new Dictionary<string, string> { ["color"] = "#FF8000", ["name"] = "stair" };
            var d = Numbers();
            var solid = Draw(s, d, draw => draw());

            Assert.Equal(2, solid.Outlines.Count);
            var top = solid.Outlines[0];
            var bottom = solid.Outlines[1];
            Assert.Equal(28, top.Length);
            Assert.Equal(28, bottom.Length);
            // First corner (-40, -50, -100), mirrored to (-40, 50), turned to (-50, -40), moved.
            AssertPoint(950, 1960, -90, top[0]);
            // Corner 13 (250 + 310 * 3 - 40, -50, -100), mirrored to (1140, 50), turned to (-50, 1140), moved.
            AssertPoint(950, 3140, -90, top[13]);
            // Each bottom corner has the same x and y as its top corner and lies 200 lower, so the
            // two outlines are parallel copies.
            for (int i = 0; i < 28; i++)
            {
                AssertPoint(top[i].x, top[i].y, top[i].z - 200, bottom[i]);
            }

            Assert.Equal(s.Count + d.Count, solid.XData.Count);
            Assert.All(s, kv => Assert.Equal(kv.Value, solid.XData[kv.Key]));
            // Numeric values are compared as double.ToString() text, which uses the current
            // culture, so 5π/6 is matched in whatever form that culture prints.
            Assert.All(d, kv => Assert.Equal(kv.Value.ToString(), solid.XData[kv.Key]));
            Assert.Equal(new byte[] { 255, 128, 0 }, solid.Color);
        }

        [Fact]
        public void WithoutColorThrowsAfterTheSolidIsTagged()
        {
            var s = new Dictionary<string, string> { ["name"] = "stair" };
            var d = Numbers();
            // The throw is caught inside the wrapper, so Draw still diffs the drawing and returns
            // the solid added before the failure.
            var solid = Draw(s, d, draw => Assert.Throws<KeyNotFoundException>(draw));

            Assert.Equal(s.Count + d.Count, solid.XData.Count);
            Assert.Null(solid.Color);
        }
    }
}
