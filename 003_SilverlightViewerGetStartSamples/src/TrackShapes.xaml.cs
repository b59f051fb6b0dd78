/*
 * Switches a map between drawing shapes and editing them with two custom tools. The constructor
 * registers them under names that the click handler looks up again. Features move wholesale
 * between the tools: into the modify tool for editing and back to the track tool for drawing.
 */
using System.Windows.Controls;
using System.Windows.Input;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class TrackShapes : UserControl
    {
        public TrackShapes()
        {
            InitializeComponent();

            var trackTool = new HTrackTool(Map1, "TrackTool");
            trackTool.TrackMode = HTrackMode.None;
            Map1.CustomTools.Add(trackTool);

            var modifyTool = new HModifyTool(Map1, "ModifyTool");
            Map1.CustomTools.Add(modifyTool);
        }

        private void Button_Click(object sender, MouseButtonEventArgs e)
        {
            // The switch runs later on the UI dispatcher rather than inside the mouse event
            // itself.
            Dispatcher.BeginInvoke(() =>
            {
                var trackTool = (HTrackTool)Map1.CustomTools["TrackTool"];
                var modifyTool = (HModifyTool)Map1.CustomTools["ModifyTool"];
                string txt = ((Image)sender).Tag.ToString();
                if (txt == "Edit")
                {
                    trackTool.TrackMode = HTrackMode.None;
                    modifyTool.IsDragable = true;
                    modifyTool.IsReshapeable = true;
                    modifyTool.IsResizable = true;
                    modifyTool.IsRotatable = true;
                    foreach (var feature in trackTool.Features) modifyTool.Features.Add(feature);
                    trackTool.Features.Clear();
                }
                else
                {
                    // Any tag other than Edit is read as an HTrackMode name, ignoring case. A Pan
                    // tag is still parsed first and then set to mode None.
                    trackTool.TrackMode = (HTrackMode)System.Enum.Parse(typeof(HTrackMode), txt, true);
                    foreach (var item in modifyTool.Features) trackTool.Features.Add(item);
                    modifyTool.Features.Clear();
                    if (txt == "Pan") trackTool.TrackMode = HTrackMode.None;
                }
                modifyTool.Redraw();
                trackTool.Redraw();
            }); 
        }
    }
}
