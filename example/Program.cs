// Does the host main program's part: loads the draw method through IDrawMethod, calls its
// function with the parameters given as key=value arguments, and prints the drawing it leaves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calveren.Plugin;
using MainFormWithIterface;
namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The draw method is constructed directly; DrawMethod() gives the part names it serves
            // and the delegate that does the drawing.
            IDrawMethod method = new DrawMethod_LBT_4LB_ZT_CT_N.DrawMethod_LBT_4LB_ZT_CT_N();
            var (allNames, function) = method.DrawMethod();
            Console.WriteLine("serves: " + string.Join(", ", allNames));

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // Splitting with a limit of 2 keeps any further '=' in the value, so "name=a=b"
                // gives key "name" and value "a=b".
                var pair = arg.Split(new[] { '=' }, 2);
                // Values that parse as invariant-culture floats go to the numeric map, so "z=10"
                // or "CTH1=1e2" become doubles while "color=#FF8000" stays text; a repeated key
                // keeps its last value.
                if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    d[pair[0]] = number;
                }
                else
                {
                    s[pair[0]] = pair[1];
                }
            }
            // On an exception the message goes to standard error and the exit code is 1; objects
            // drawn before the throw stay in Drawing.Objects but are not printed.
            try
            {
                function(s, d, new List<ulong>());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }

            // Objects is a SortedDictionary keyed by ids that rise by one per added object, so
            // objects print in creation order.
            foreach (var obj in Drawing.Objects)
            {
                Console.WriteLine($"object {obj.Key}, colour {(obj.Value.Color == null ? "none" : string.Join(",", obj.Value.Color))}");
                Console.WriteLine("  xdata: " + string.Join("; ", obj.Value.XData.Select(kv => kv.Key + "=" + kv.Value)));
                foreach (var outline in obj.Value.Outlines)
                {
                    // The "0.###" format rounds to at most three decimals, so 1959.9999999 prints
                    // as 1960.
                    Console.WriteLine("  outline: " + string.Join(" ", outline.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.###},{1:0.###},{2:0.###})", p.x, p.y, p.z))));
                }
            }
            return 0;
        }
    }
}
