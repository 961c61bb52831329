using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Diagnostics;

namespace PageSpeedOptimizer.WinUI.My
{
  [StandardModule]
  [HideModuleName]
  [GeneratedCode("MyTemplate", "10.0.0.0")]
  internal sealed class MyProject
  {
    private static readonly MyApplication m_MyApplication = new MyApplication();

    [HelpKeyword("My.Application")]
    internal static MyApplication Application
    {
      [DebuggerHidden]
      get
      {
        return MyProject.m_MyApplication;
      }
    }
  }
}
