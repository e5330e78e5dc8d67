/*
 * Draws one prism-shaped solid through the Calveren.Plugin API from a set of named parameters.
 * DrawMethod gives the host a name list and a drawing delegate. The delegate reads dimensions from
 * d, builds the same 28-point plan outline at two depths, lofts a solid between the two outlines
 * and then deletes them. The solid is rotated about Z, moved to (x, y, z), tagged with every
 * parameter as XData, and coloured from s["color"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calveren.Plugin;
using MainFormWithIterface;
namespace DrawMethod_LBT_4LB_ZT_CT_N
{
    //对梯台进行拼接，形成正放梯段
    public class DrawMethod_LBT_4LB_ZT_CT_N :IDrawMethod
    {
        public (string[] allNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> function) DrawMethod()
        {
            // Only one name is registered, so this delegate serves the single LBT_4LB_ZT_CT_N
            // type.
            return (
                new string[] { "LBT_4LB_ZT_CT_N" },
                (s, d, tempIds) =>
                {
                    //参数复原
                    double CTH1 = d["CTH1"];
                    double CTH2 = d["CTH2"];

                    double CTL1 = d["CTL1"];
                    double CTL2 = d["CTL2"];
                    double CTL3 = d["CTL3"];

                    double CTW1 = d["CTW1"];
                    double CTW2 = d["CTW2"];
                    double CTW3 = d["CTW3"];


                    // Parameter a is given in degrees. It is converted to radians here for
                    // Math.Sin and for the yaw below.
                    double angle = d["a"] * Math.PI / 180;


                    // Dividing by sin(a) widens the widths for a slanted cut. At a = 90 they are
                    // unchanged; at a = 30, CTW1 = 200 gives ctw1 = 400. At a = 0 or 180 the
                    // divisor is zero. ctw1 places the origin ctw1 to the right of the outline's
                    // left edge.
                    double ctw1 = CTW1 / Math.Sin(angle);
                    // ctw3 is the width of each notch between neighbouring teeth.
                    double ctw3 = CTW3 / Math.Sin(angle);


                    //将梯台映射到0，0，0处，并且旋转预备放置片段的角度
                    //得到此体积的转换角度
                    double posX = d["x"];
                    double posY = d["y"];
                    double posZ = d["z"];
                    // 北偏角 is added to a radian value without conversion, so it must already be in
                    // radians. At a = 90 the π/2 cancels and the yaw is 北偏角 alone.
                    double yawAngle = d["北偏角"]+angle - Math.PI / 2;

                    //梯台端点数据，从左下角开始



                    var Points1 = new Point[]
                    {
                      new Point(-ctw1,-CTL1,-CTH1),
                      new Point(CTW2-ctw1,-CTL1,-CTH1),
                      new Point(CTW2-ctw1,CTL2-CTL1,-CTH1),
                      new Point(CTW2+ctw3-ctw1,CTL2-CTL1,-CTH1),
                      new Point(CTW2+ctw3-ctw1,-CTL1,-CTH1),

                      new Point(CTW2+CTW2+ctw3-ctw1,-CTL1,-CTH1),
                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2-CTL1,-CTH1),

                      new Point((CTW2+ctw3)*2-ctw1,-CTL1,-CTH1),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,-CTL1,-CTH1),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*3-ctw1,-CTL1,-CTH1),
                      new Point(CTW2+(CTW2+ctw3)*3-ctw1,-CTL1,-CTH1),


                      new Point(CTW2+(CTW2+ctw3)*3-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2+CTL3-CTL1,-CTH1),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2+CTL3-CTL1,-CTH1),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2+CTL3-CTL1,-CTH1),
                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2+CTL3-CTL1,-CTH1),

                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point(CTW2+ctw3-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point(CTW2+ctw3-ctw1,CTL2+CTL3-CTL1,-CTH1),
                      new Point(CTW2-ctw1,CTL2+CTL3-CTL1,-CTH1),
                      new Point(CTW2-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                      new Point(-ctw1,CTL2+CTL3+CTL2-CTL1,-CTH1),
                    };

                    // The outline runs along the near edge over four teeth, each CTW2 wide and
                    // CTL2 deep, with notches ctw3 wide between them. It goes up the right side
                    // and back over four matching teeth on the far edge, with a band CTL3 deep
                    // joining the two rows. With CTW2 = 300 and ctw3 = 100 the width is 4·300 +
                    // 3·100 = 1500. Points2 repeats these 28 points in the same order at
                    // -(CTH1+CTH2), so the solid is CTH2 thick and its top lies CTH1 below the
                    // insertion point.
                    var Points2 = new Point[]
                    {
                      new Point(-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2-ctw1,CTL2-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+ctw3-ctw1,CTL2-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+ctw3-ctw1,-CTL1,-(CTH1+CTH2)),

                      new Point(CTW2+CTW2+ctw3-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2-CTL1,-(CTH1+CTH2)),

                      new Point((CTW2+ctw3)*2-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*3-ctw1,-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+(CTW2+ctw3)*3-ctw1,-CTL1,-(CTH1+CTH2)),


                      new Point(CTW2+(CTW2+ctw3)*3-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*3-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+(CTW2+ctw3)*2-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point((CTW2+ctw3)*2-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),

                      new Point(CTW2+CTW2+ctw3-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+ctw3-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2+ctw3-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2-ctw1,CTL2+CTL3-CTL1,-(CTH1+CTH2)),
                      new Point(CTW2-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                      new Point(-ctw1,CTL2+CTL3+CTL2-CTL1,-(CTH1+CTH2)),
                    };



                    // Negating y mirrors the outline, so the near edge lands at y = +CTL1 and the
                    // shape extends toward negative y.
                    Points1 = Points1.Select(n => new Point(n.x, -n.y, n.z)).ToArray();
                    Points2 = Points2.Select(n => new Point(n.x, -n.y, n.z)).ToArray();

                    // The outline is passed as a reference to its first element plus a count, so
                    // the array must be non-empty.
                    var id1 = Calveren.Plugin.CCreateObject.CreatePline(ref Points1[0], Points1.Length, true);
                    var id2 = Calveren.Plugin.CCreateObject.CreatePline(ref Points2[0], Points2.Length, true);
                    ulong[] ids = new ulong[] { id1, id2 };
                    var loft = Calveren.Plugin.CCreateObject.LoftSolid(ref ids[0], ids.Length);
                    // The outlines are deleted only after LoftSolid has used them.
                    Calveren.Plugin.CCreateObject.ObjectDelete(id1);
                    Calveren.Plugin.CCreateObject.ObjectDelete(id2);
                    // The rotation is done while the solid still sits at its local origin, before
                    // the move.
                    Calveren.Plugin.CCreateObject.ObjectTransform_Z(loft, yawAngle);

                    //平移与旋转体积到固定位置
                    Calveren.Plugin.CCreateObject.ObjectMove(loft, new Point(0, 0, 0), new Point(posX, posY, posZ));

                    //写入参数
                    foreach (var kv in s)
                    {
                        Tools.AddXData(loft, kv.Key, kv.Value);
                    }
                    foreach (var kv in d)
                    {
                        // Numbers are written with double.ToString(), which follows the current
                        // culture. Parameter a keeps its degree value.
                        Tools.AddXData(loft, kv.Key, kv.Value.ToString());
                    }

                    // WebColorConverter accepts colour names or "#RRGGBB". Only R, G and B are
                    // passed on, so alpha is dropped.
                    var color = (System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                    Tools.SetObjectColor(loft, color.R, color.G, color.B);
                }
                );
        }
    }
}
