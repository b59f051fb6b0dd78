namespace SilverlightViewer_GetStartSamples
{
    using System;
    using System.Windows.Controls;
    using System.Xml.Linq;

    /// <summary>
    /// The sample browser: the samples of SampleList.xml; the chosen one is shown beside the list with its instruction.
    /// </summary>
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            this.InitializeComponent();
            XDocument samples = XDocument.Load("SampleList.xml");
            foreach (XElement sample in samples.Root.Descendants("Sample"))
            {
                this.SampleList.Items.Add(sample.Attribute("ClassName").Value);
            }
        }

        private void SampleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string className = (string)this.SampleList.SelectedItem;
            Type type = this.GetType().Assembly.GetType(typeof(MainPage).Namespace + "." + className);
            UserControl page = (UserControl)Activator.CreateInstance(type);
            App.SetInstruction(page, className);
            this.SampleHost.Content = page;
        }
    }
}
