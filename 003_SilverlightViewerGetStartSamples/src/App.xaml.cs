/*
 * Chooses and builds the root page at startup. By default it is a MainPage, but when the app runs
 * in the browser and the page URL carries a NAME query parameter, the type of that name in this
 * namespace is looked up in the assembly and created instead. GetRequestQueries turns the query
 * string into a dictionary with upper-cased keys. SetInstruction then copies the matching
 * description from SampleList.xml into the page's instruction panel. Unhandled exceptions are
 * marked handled and, when no debugger is attached, raised again as a script error in the hosting
 * page.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System;
    using System.Windows;
    using System.Windows.Browser;
    using System.Diagnostics;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Linq;
    using System.Linq;

    public partial class App : Application
    {
        /// <summary>
        /// Prefix joined with the NAME value to form a full type name; the trailing dot is needed
        /// so that NAME=DrawGraphics resolves to SilverlightViewer_GetStartSamples.DrawGraphics.
        /// </summary>
        private const string nameSpace = "SilverlightViewer_GetStartSamples.";

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            UserControl startPage = new MainPage();

            // Out of browser there is no hosting HTML page, so the query string is not read and
            // MainPage is kept.
            if (!Application.Current.IsRunningOutOfBrowser)
            {
                Dictionary<string, string> allQueryParameters = this.GetRequestQueries();
                if (allQueryParameters.ContainsKey("NAME"))
                {
                    string className = allQueryParameters["NAME"];
                    // Assembly.GetType returns null for an unknown name instead of throwing, so an
                    // unmatched NAME falls back to MainPage.
                    Type type = this.GetType().Assembly.GetType(nameSpace + className);
                    if (type != null)
                    {
                        // The cast requires the named type to be a UserControl with a public
                        // parameterless constructor; any other type throws here.
                        startPage = (UserControl)Activator.CreateInstance(type);

                        SetInstruction(startPage, className);
                    }
                }
            }

            // Fonts are set on whichever page was chosen, so MainPage and the named samples render
            // alike.
            startPage.FontFamily = new FontFamily("Arial");
            startPage.FontSize = 10;
            this.RootVisual = startPage;
        }

        /// <summary>
        /// Pages without a child named Instruction are left untouched; otherwise the first Sample
        /// element whose ClassName attribute equals classShortName supplies the text for the
        /// panel's Description TextBlock.
        /// </summary>
        public static void SetInstruction(UserControl currentPage, string classShortName)
        {
            InstructionPanel instructionPanel = currentPage.FindName("Instruction") as InstructionPanel;

            if (instructionPanel != null)
            {
                // The XML file is read anew on every call.
                XDocument xDoc = XDocument.Load("SampleList.xml");

                IEnumerable<XElement> xSampleList = from xSample in xDoc.Root.Descendants("Sample")
                                                    where xSample.Attribute("ClassName").Value == classShortName
                                                    select xSample;

                // Only the first match is used; with no match or no Description element the
                // panel's text stays as it was.
                if (xSampleList.Count() > 0)
                {
                    XElement xDescription = xSampleList.First().Element("Description");

                    if (xDescription != null)
                    {
                        string description = xDescription.Value;

                        TextBlock descriptionTextBlick = instructionPanel.FindName("Description") as TextBlock;
                        if (descriptionTextBlick != null)
                        {
                            descriptionTextBlick.Text = description;
                        }
                    }
                }
            }
        }

        // 退出应用
        private void Application_Exit(object sender, EventArgs e)
        {
        }

        // 捕获异常
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                // Reporting is queued on the dispatcher, so the script error is raised after this
                // handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { this.ReportErrorToDOM(e); });
            }
        }

        // 显示错误信息
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes the text for a double-quoted script literal: backslashes are doubled
                // first so later escapes are not doubled again, double quotes become single
                // quotes, and CRLF is replaced before lone LF or CR so it yields one \n, not two.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Eval throws the error inside the page's script so the browser reports it; any
                // failure while doing so is ignored by the empty catch.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each &amp;-separated pair must split into exactly two parts on '='; pairs such as "flag"
        /// or "a=b=c" are dropped. Keys are upper-cased, values kept as given, and a repeated key
        /// keeps its last value, e.g. ?name=DrawGraphics&amp;x gives { NAME: DrawGraphics }.
        /// </summary>
        private Dictionary<string, string> GetRequestQueries()
        {
            string queryString = HtmlPage.Document.DocumentUri.Query.Trim('?');
            string[] queries = queryString.Split('&');
            Dictionary<string, string> allQueryParameters = new Dictionary<string, string>();
            foreach (string query in queries)
            {
                string[] parameter = query.Split('=');
                if (parameter.Length == 2)
                {
                    allQueryParameters[parameter[0].ToUpper()] = parameter[1];
                }
            }

            return allQueryParameters;
        }
    }
}
