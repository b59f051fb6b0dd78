/*
 * Starts msiexec from the Windows system folder to uninstall the product with the fixed code, then
 * exits without waiting for it.
 */
using System;
using System.Diagnostics;

namespace UnInstallAlneRia {
public class Program {
    public static void Main (string[] args) {
        
        string ProductCode = "28404C35-077F-4932-8AE0-E87809D62463";
        string WinSysDir = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
        // The /x switch asks for removal, and the product code goes inside braces.
        ProcessStartInfo psi = new ProcessStartInfo(WinSysDir + @"\msiexec.exe", @"/x {" + ProductCode + "}");
        Process.Start(psi);
        System.Environment.Exit(0);
    }
}
}
