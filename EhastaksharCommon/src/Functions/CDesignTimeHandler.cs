/*
 * Keeps one lazily created instance. When the current process is the IDE, it attaches to a running
 * Visual Studio automation object and returns the folder of the first project in the open
 * solution. Outside the IDE, the result is always an empty string. Any exception is logged through
 * CCommon, and the method then returns the path found so far, which is normally empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EnvDTE;
using System.IO;
using System.Diagnostics;

namespace EhastaksharCommon.Functions
{
   internal class CDesignTimeHandler
    {
       private static CDesignTimeHandler m_objDesignHandler;

       private CDesignTimeHandler() { }

       /// <summary>
       /// Gets an instance of the CDesignTimeHandler class.
       /// </summary>
       /// <returns>An instance of the class.</returns>
       public static CDesignTimeHandler GetInstance()
       {
           // The constructor is private, so this first-call creation is the only way an instance
           // comes into being; later calls return the same object.
           if (m_objDesignHandler == null)
           {
               m_objDesignHandler = new CDesignTimeHandler();
           }
           return m_objDesignHandler;
       }

       /// <summary>
       /// Gets the current project path of the active solution in the IDE
       /// </summary>
       /// <returns>Current project path</returns>
       public string GetCurrentProjectPath()
       {
           if (IsInDesignMode())
           {
               string sProjectPath = "";
               try
               {
                   // Marshal.GetActiveObject throws when no object with this ProgID is running,
                   // which lands in the catch and yields an empty path.
                   DTE dte = (DTE)Marshal.GetActiveObject("VisualStudio.DTE.8.0");
                   if (dte == null)
                   {
                       return "";
                   }

                   Solution solution = dte.Solution;

                   // The loop breaks after the first project, so with several projects the result
                   // depends on their order in the solution, and with none it stays empty.
                   foreach (Project project in solution.Projects)
                   {
                        sProjectPath= Path.GetDirectoryName(project.FileName);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(),"EhastaksharCommon",  "", "", ex.ToString(), ex);
                }
               return sProjectPath;
           }
           return "";
       }

       /// <summary>
       /// Determines whether the component is in design mode.
       /// </summary>
       /// <returns>True: in design mode. False: in run-time.</returns>
       public bool IsInDesignMode()
       {
           // The comparison is exact and case-sensitive on the process name without extension, so
           // only a process named exactly "devenv" counts as design mode.
           if (System.Diagnostics.Process.GetCurrentProcess().ProcessName.Equals("devenv"))
           {
               return true;
           }
           return false;
       }
    }
}
