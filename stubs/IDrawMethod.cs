// Stand-in for the host main program's plug-in interface, which no registry serves: the host
// loads a draw method through it, asks DrawMethod() for the part names it serves and calls the
// function with the part's text and numeric parameters.
using System;
using System.Collections.Generic;
namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] allNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> function) DrawMethod();
    }
}
